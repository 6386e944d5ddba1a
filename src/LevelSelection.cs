/*
 * Runs the level-select screen. On every frame it enables the collider and hides the sprite of
 * each unlocked level button. A click on any other collider loads the scene named after that
 * object. The count of unlocked buttons is read once from the "LevelOpen" PlayerPrefs key, which
 * defaults to 1.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    public bool check;
    public GameObject backBtn, loading;
    public GameObject left, rite;
    public GameObject secpart1, secpart2, lev;
    RaycastHit hit;
    public GameObject[] levels;
    public int levelOpen;
    public AudioClip bsound;
    void Awake()
    {
        Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
        // A missing key reads as 0, so a first run unlocks level 1.
        if (PlayerPrefs.GetInt("LevelOpen") == 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);
        }

        // The value 11 is clamped back to 10; levelOpen below is the saved value.
        if (PlayerPrefs.GetInt("LevelOpen") == 11)
            PlayerPrefs.SetInt("LevelOpen", 10);

        levelOpen = PlayerPrefs.GetInt("LevelOpen");
    }

    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;
    /// <summary>
    /// On Android, creates the native exit dialog through the named Java activity class.
    /// </summary>
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
            exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
            exitClassObject.Call("CreateExitDialog");
        }
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                // Escape goes back to the previous scene in build order.
                Application.LoadLevel(Application.loadedLevel - 1);


            }
        }
        // levels must hold at least levelOpen entries, or this throws every frame. The loop
        // repeats on every frame.
        for (int i = 0; i < levelOpen; i++)
        {
            levels[i].GetComponent<BoxCollider>().enabled = true;
            levels[i].GetComponent<SpriteRenderer>().enabled = false;
        }

        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

        if (check && Input.GetMouseButtonDown(0))
        {
            GetComponent<AudioSource>().PlayOneShot(bsound);
            // The clicked object's name must match a scene name in the build. For example, a
            // collider named "Level3" loads a scene called "Level3".
            if (hit.collider != null && hit.collider.gameObject != backBtn
                && hit.collider.gameObject != left
                && hit.collider.gameObject != rite)
            {
                loading.SetActive(true);
                Application.LoadLevel(hit.collider.name);
            }



            if (hit.collider.gameObject == backBtn)
                Application.LoadLevel(Application.loadedLevel - 1);
        }

    }




}
