// Stand-in for the Unity engine's objects and components that the game's scripts call: plain
// classes holding the state, not the real engine (no rendering, physics or sound is done).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    }

    public record struct Quaternion(float x, float y, float z, float w);

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in the engine, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // Marks the object destroyed at once, unlike Unity, which destroys it after the
            // current frame's updates.
            obj.destroyed = true;
            Engine.Log(obj.name + " destroyed");
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The clone is a new empty object with none of the original's components or children,
            // unlike Unity, which copies the whole object; for a T other than GameObject this
            // returns null.
            var clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Log(clone.name + " instantiated");
            return clone as T;
        }
    }

    public class GameObject : Object
    {
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal readonly List<Component> components = new List<Component>();
        bool self = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self != value) Engine.Log(name + (value ? " shown" : " hidden"));
            self = value;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here but on the object's next frame, unlike Unity, which calls
            // it inside AddComponent for an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o && o.tag == tag);

        public void SendMessageUpwards(string methodName, object value = null)
        {
            bool received = false;
            for (var go = this; go != null; go = go.transform.parent?.gameObject)
                foreach (var c in go.components.ToArray())
                {
                    var m = c.GetType().GetMethod(methodName, Methods);
                    if (m == null) continue;
                    m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
                    received = true;
                }
            if (!received) Engine.Log($"SendMessage {methodName} has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform up;
        /// <summary>
        /// A world position that ignores the parent: moving a parent leaves its children in place,
        /// unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set { if (on != value) Engine.Log($"{name}'s {GetType().Name} {(value ? "on" : "off")}"); on = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            var r = new Routine { owner = this, steps = (System.Collections.IEnumerator)Call(methodName) };
            if (r.Step()) Engine.routines.Add(r);
        }

        internal object Call(string method) => GetType().GetMethod(method, GameObject.Methods)?.Invoke(this, null);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: a screen point is a world offset from the camera, looking along +z.
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(new Vector3(transform.position.x + p.x, transform.position.y + p.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public static class Physics
    {
        // The nearest enabled collider of an active object, each a unit box at its object's position.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (var go in Engine.objects)
            {
                var c = go.GetComponent<Collider>();
                if (c == null || !c.enabled || !go.activeInHierarchy) continue;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = go.transform.position[i] - 0.5f, hi = lo + 1;
                    if (d == 0) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest) { nearest = near; hit.collider = c; }
            }
            return hit.collider != null;
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public bool isTrigger;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log(name + " plays its music");
        }

        public void PlayOneShot(AudioClip clip) => Engine.Log(name + " plays " + clip.name);
    }

    public class TextMesh : Component
    {
        string shown;

        public string text
        {
            get => shown;
            set { if (shown != value) Engine.Log($"{name} reads {value}"); shown = value; }
        }
    }

    public class Animation : Behaviour
    {
        string clip;
        public bool IsPlaying(string name) => clip == name;

        public void CrossFade(string animation)
        {
            clip = animation;
            Engine.Log($"{name} plays {animation}");
        }
    }
}
