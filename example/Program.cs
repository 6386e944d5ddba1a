// The engine's part: builds each scene's objects in code (no scene files), runs the frames and
// hands the player's input, read from standard input, to the scripts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Build order: index 0 is "menu", 1 is "levels", then "level1" to "level15" at indexes 2 to
    /// 16, so levelN sits at index N+1 (level3 is 4).
    /// </summary>
    public static readonly string[] Scenes = new[] { "menu", "levels" }.Concat(Enumerable.Range(1, 15).Select(i => "level" + i)).ToArray();

    /// <summary>
    /// Names of GameDialogs object fields that start hidden when Level builds them; drivecar fields
    /// are hidden by a separate prefix check.
    /// </summary>
    static readonly string[] Hidden = ("success failed timesup gameover paused allBG loading fighter shield target joystick btnFire btnCar car"
        + " carUICam carCam btnRobot BtnCarFire btncharacter helijoy").Split(' ');

    /// <summary>
    /// Counter for every object Obj has made in the run, never reset, so each new object gets a
    /// fresh default position.
    /// </summary>
    static int placed;

    public static void Main(string[] args)
    {
        // The platform is set before the first load, so the level selection sees it while starting
        // up.
        if (args.Contains("--android")) Application.platform = RuntimePlatform.Android;
        // The run starts at level selection, not the menu, which builds no objects here.
        Load("levels");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            var arg = w.Length > 1 ? w[1] : "";
            // The implicit bool check skips destroyed objects, and the first live object with that
            // name wins; with one word, arg is empty and usually matches nothing.
            var named = Engine.objects.Find(o => o && o.name == arg);
            bool flag = false;
            switch (w[0])
            {
                // Each case guard that fails falls through to default, e.g. a click on an unknown
                // name or a send with a third word that is not true or false.
                case "click" when named != null && Camera.main != null: Click(named); break;
                case "key" when Enum.TryParse(arg, out KeyCode key): Input.keyUp = key; Step(); break;
                case "send" when Camera.main != null && (w.Length < 3 || bool.TryParse(w[2], out flag)):
                    // "send Btn_Play" passes null; "send Dia_Paused true" passes the parsed bool
                    // to receivers that take one argument.
                    Camera.main.gameObject.SendMessageUpwards(arg, w.Length < 3 ? null : flag);
                    break;
                case "destroy" when named != null: GameObject.Destroy(named); break;
                // Invariant culture makes "1.5" parse the same on any machine locale.
                case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s): Wait(s); break;
                case "scene": Load(arg); break;
                default: Console.WriteLine("unknown command or name: " + line); break;
            }
        }
    }

    // A tap on the screen over the object.
    public static void Click(GameObject target)
    {
        var cam = Camera.main.transform.position;
        // The position is the target's offset from the camera, because ScreenPointToRay adds the
        // camera position back, so the ray starts at the target's x and y.
        Input.mousePosition = new Vector3(target.transform.position.x - cam.x, target.transform.position.y - cam.y, 0);
        // This holds for one frame only, since Engine.Frame clears it after the scripts run.
        Input.mouseButtonDown = true;
        Step();
    }

    public static void Wait(float seconds)
    {
        // Fixed 50 frames per second, rounded: 0.1 s gives 5 frames and 1.9 s gives 95.
        for (int i = 0; i < Math.Round(seconds * 50); i++) Step();
    }

    // One frame, then the scene load that a script asked, if any.
    public static void Step(float dt = 1 / 50f)
    {
        Engine.Frame(dt);
        var next = Engine.requested;
        // Cleared before Load so that a load asked during the new scene's first frame is kept for
        // the next Step, not lost.
        Engine.requested = null;
        // An int request is a build index mapped through Scenes (4 gives "level3"). An
        // out-of-range int becomes its digits and Load reports it as missing; a string is taken as
        // a scene name.
        if (next != null) Load(next is int i && i >= 0 && i < Scenes.Length ? Scenes[i] : next.ToString());
    }

    public static void Load(string name)
    {
        int index = Array.IndexOf(Scenes, name);
        // An unknown name leaves the current scene untouched.
        if (index < 0) { Console.WriteLine("no scene " + name); return; }
        // Engine.Load empties the object list, so the scene's objects must be built after this
        // call, not before.
        Engine.Load(index);
        if (index == 1) Levels();
        else if (index > 1) Level(index - 1);
        Console.WriteLine($"scene {name} loaded");
        // A zero-length frame runs Awake, Start and a first Update without advancing game time,
        // and re-enables printing.
        Step(0);
    }

    static GameObject Obj(string name, bool shown = true, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.SetActive(shown);
        o.transform.parent = parent?.transform;
        placed++;
        // Placed 8 gives (8, 1, 2) with rotation y 0.8; Button and MainCamera overwrite the
        // position afterwards.
        o.transform.position = new Vector3(placed, placed % 7, placed % 3);
        o.transform.rotation = new Quaternion(0, placed % 11 / 10f, 0, 1);
        return o;
    }

    static GameObject MainCamera()
    {
        var cam = Obj("Main Camera");
        // The tag is what Camera.main searches for.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // At z -10 the click ray, cast along +z, passes through buttons placed at z 0.
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static GameObject Button(string name, float x, float y)
    {
        var b = Obj(name);
        // Raycast treats each collider as a unit box at its object's position; buttons at least 2
        // apart never overlap.
        b.AddComponent<BoxCollider>();
        b.transform.position = new Vector3(x, y, 0);
        return b;
    }

    static void Levels()
    {
        MainCamera();
        var sel = Obj("LevelSelection").AddComponent<LevelSelection>();
        sel.gameObject.AddComponent<AudioSource>();
        sel.bsound = new AudioClip { name = "bsound" };
        sel.backBtn = Button("backBtn", 0, -3);
        sel.left = Button("left", 0, 0);
        // Level buttons run from x 2 to 20, so the right arrow at 22 is clear of the last one.
        sel.rite = Button("rite", 22, 0);
        sel.loading = Obj("loading", false);
        sel.levels = Enumerable.Range(1, 10).Select(i =>
        {
            var b = Button("level" + i, 2 * i, 0);
            // Level buttons start with their collider off and cannot be hit by Click until a
            // script enables it.
            b.GetComponent<BoxCollider>().enabled = false;
            b.AddComponent<SpriteRenderer>();
            return b;
        }).ToArray();
    }

    static void Level(int level)
    {
        var cam = MainCamera();
        var dialogs = cam.AddComponent<GameDialogs>();
        cam.AddComponent<AudioSource>();
        // Starts disabled; the play test expects it to be on after Btn_Play.
        cam.AddComponent<TimeController>().enabled = false;
        var follow = cam.AddComponent<CameraFollow>();
        // Reflection gives every public TextMesh field its own text object and every GameObject
        // field an object named after the field.
        foreach (var f in typeof(GameDialogs).GetFields())
        {
            if (f.FieldType == typeof(TextMesh)) f.SetValue(dialogs, Obj(f.Name).AddComponent<TextMesh>());
            if (f.FieldType != typeof(GameObject)) continue;
            // Objects start hidden if named in Hidden or starting with drivecar.
            var o = Obj(f.Name, !Hidden.Contains(f.Name) && !f.Name.StartsWith("drivecar"));
            // Every car gets the Rigidbody and RadarSystem that leaving a car switches.
            if (f.Name == "car" || f.Name.StartsWith("drivecar")) { o.AddComponent<Rigidbody>(); o.AddComponent<RadarSystem>(); }
            if (f.Name.StartsWith("dummycar")) o.AddComponent<BoxCollider>();
            if (f.Name == "policeSound") o.AddComponent<AudioSource>();
            f.SetValue(dialogs, o);
        }
        dialogs.carFireClip = new AudioClip { name = "carFireClip" };
        follow.tar = dialogs.fighter.transform;
        var player = dialogs.fighter.AddComponent<PlayerController>();
        foreach (var f in typeof(PlayerController).GetFields())
        {
            // Each PlayerController field (AA to AA14) gets a collider child under the fighter.
            var aa = Obj(f.Name, true, dialogs.fighter);
            aa.AddComponent<BoxCollider>();
            f.SetValue(player, aa);
        }
        // The gun rides under the car, and its bullet template starts hidden.
        Obj("gun", true, dialogs.car).AddComponent<fireController>().bullet = Obj("bullet", false);

        MonoBehaviour video = level switch
        {
            10 => dialogs.video.AddComponent<videolevel10>(),
            12 => dialogs.video.AddComponent<videolvl12>(),
            14 => dialogs.video.AddComponent<lvl14video>(),
            15 => dialogs.video.AddComponent<lvl15video>(),
            _ => null,
        };
        // Levels without a cutscene script end here.
        if (video == null) return;
        // The cutscene's characters, effects and bullet points; chunks are what it instantiates.
        foreach (var f in video.GetType().GetFields().Where(f => !f.Name.StartsWith("chunks")))
        {
            // The maincamera field reuses the scene camera; effect objects start hidden.
            var o = f.Name == "maincamera" ? cam : Obj(f.Name, !f.Name.StartsWith("effect"), dialogs.video);
            // A fake object gets 16 hidden children named like "fake2/14"; a bulletPos object gets
            // one, "bulletPos1/0".
            int children = f.Name.StartsWith("fake") ? 16 : f.Name.StartsWith("bulletPos") ? 1 : 0;
            for (int i = 0; i < children; i++) Obj($"{f.Name}/{i}", false, o);
            // Fake characters get Animation for CrossFade and IsPlaying.
            if (f.Name.StartsWith("fake")) o.AddComponent<Animation>();
            f.SetValue(video, o);
        }
        if (video is videolvl12 v12)
        {
            v12.fake1.AddComponent<CharterScript>();
            v12.fake2.AddComponent<charterscript2>();
        }
        if (video is lvl14video)
        {
            // Extra camera targets for SetTar3 and SetTar4, used only by the level 14 cutscene.
            follow.tar3 = Obj("tar3").transform;
            follow.tar4 = Obj("tar4").transform;
        }
    }
}
