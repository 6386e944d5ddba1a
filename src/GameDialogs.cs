/*
 * Runs the in-level UI: the success, failed, time-up, game-over and pause panels, and switching
 * the player between the robot (fighter) and the car. Each end-of-level panel sets
 * TimeController.isGamePaused, hides the vehicle controls and shows one interstitial ad per scene
 * start through the static adschkr flag. The robot/car switch moves one object to the other's
 * marker, swaps cameras and buttons, and sets TimeController.isCar, which ShowVehControls reads to
 * decide which controls to toggle. A win adds 100 to the "myCash" PlayerPrefs key and raises
 * "LevelOpen" to the current scene index. Losing the car reference starts lvlfailed, which shows
 * the failed panel after a two-second delay and then stops time.
 */
using UnityEngine;
using System.Collections;

public class GameDialogs : MonoBehaviour {

	/// <summary>
	/// Static, so the value is shared by every instance and kept across scene loads. Start sets it
	/// back to true, so ShowAdd shows at most one interstitial per component start.
	/// </summary>
	public static bool adschkr=true;
    int[] timeToCompleteLevels = new int[] { 0, 0, 0, 10, 160, 140, 120, 100, 120, 130, 145, 150, 165 };

    int cash;
    public GameObject success, failed, timesup, gameover, paused, allBG,canvas;
    public GameObject MD, joystick, btnFire, target, shield, fighter;
    public GameObject carUICam, car, carCam, btnCar, btnRobot, carPos, robPos, BtnCarFire, btncharacter, policeSound,helijoy,video;
    public TextMesh timesuccess, timefail, tmcash;

    /// <summary>
    /// These three sets (dummycarN, drivecarN, robposN) line up by number 1 to 7 with
    /// playerControll.carselected in btnCharacter.
    /// </summary>
    public GameObject dummycar1, dummycar2, dummycar3, dummycar4, dummycar5, dummycar6, dummycar7;
    public GameObject drivecar1, drivecar2, drivecar3, drivecar4, drivecar5, drivecar6, drivecar7, robpos1, robpos2, robpos3, robpos4, robpos5, robpos6, robpos7;

    public GameObject btn_Paused;
    
    public AudioClip carFireClip;
    AudioSource audioo;
    public GameObject loading;
	// Use this for initialization
	void Start () {
		adschkr=true;
        // Time.timeScale is global and is not reset by a scene load. lvlfailed sets it to 0, so a
        // restarted or next level would stay frozen without this line.
        Time.timeScale = 1;
        audioo = GetComponent<AudioSource>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows 0.
        tmcash.text = PlayerPrefs.GetInt("myCash").ToString();
	}
	
	// Update is called once per frame
	void Update () {
        // Unity's bool conversion is false both for an unassigned field and for a destroyed
        // object, so destroying the car leads to a failed level. A car that is only deactivated,
        // as in btnCharacter, does not trigger this. The check runs on every frame.
        if (!car)
        {
            StartCoroutine("lvlfailed");
        }
	}
    /// <summary>
    /// Shows the interstitial only while adschkr is true, then clears it. It also hides the pause
    /// button, which is why Dia_GameOver, which never touches btn_Paused itself, still loses that
    /// button.
    /// </summary>
    public void ShowAdd()
    {
		if(adschkr){
        AdMob.showInterstitial();
		adschkr=false;
		}
        if (btn_Paused)
        {
            btn_Paused.SetActive(false);
        }
    }
    /// <summary>
    /// Order matters here. The game is paused and the panels are shown first, then the reward is
    /// saved, then the ad is shown, then progress is saved.
    /// </summary>
    public void Dia_Success()
    {
        TimeController.isGamePaused = true;
        btn_Paused.SetActive(false);
        success.SetActive(true);
        // Adds 100 on every call. For example, 250 saved becomes 350, and a second call in the
        // same level would add another 100.
        PlayerPrefs.SetInt("myCash", PlayerPrefs.GetInt("myCash") + 100);

        allBG.SetActive(true);
        ShowVehControls(false);
		
		ShowAdd();
		
        // Keeps the highest scene index completed. With LevelOpen 3, winning scene 5 stores 5,
        // while winning scene 2 leaves 3. LevelSelection uses this value as the number of unlocked
        // level buttons.
        if (PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel)
        {
            PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel);
        }

    }

    public void Dia_Failed()
    {
        TimeController.isGamePaused = true;
        btn_Paused.SetActive(false);
        failed.SetActive(true);
        allBG.SetActive(true);
        ShowVehControls(false);

        ShowAdd();
    }
    /// <summary>
    /// Only toggles the panel and the controls. It does not change isGamePaused or timeScale;
    /// Btn_Resume clears those after calling it with false.
    /// </summary>
    public void Dia_Paused(bool show)
    {

        paused.SetActive(show);
        allBG.SetActive(show);


        ShowVehControls(!show);
    }

    public void Dia_GameOver()
    {
        TimeController.isGamePaused = true;
        gameover.SetActive(true);
        allBG.SetActive(true);
        ShowVehControls(false);

        ShowAdd();
    }

    public void Dia_TimesUp()
    {
        TimeController.isGamePaused = true;
        btn_Paused.SetActive(false);
        timesup.SetActive(true);
        allBG.SetActive(true);
        ShowVehControls(false);

        ShowAdd();
    }


    /// <summary>
    /// True shows the controls and false hides them. Only the set for the current mode (robot or
    /// car) is toggled.
    /// </summary>
    public void ShowVehControls(bool show)
    {
        // The canvas follows show in both modes. The rest of the method touches only the current
        // mode's set and leaves the other mode's objects unchanged.
        canvas.SetActive(show);
        if (!TimeController.isCar)
        {
            joystick.SetActive(show);
            btnCar.SetActive(show);
            // fighter and car are null-checked because the car can be destroyed during play, which
            // Update also watches for.
            if (fighter)
            {
                fighter.SetActive(show);
            }
			
           
            
        }
        else
        {
            btnRobot.SetActive(show);
            carUICam.SetActive(show);
            if (car)
            {
                car.SetActive(show);
            }
        }
    }


    public void Btn_Main()
    {
        Application.LoadLevel(0);
    }
    /// <summary>
    /// Starts play. It hides MD and the video, enables TimeController on the MainCamera, sends
    /// "SetTar" up the camera's hierarchy and shows the robot controls. It then starts the camera's
    /// AudioSource looping. Every FindWithTag call needs an object tagged MainCamera that has these
    /// components.
    /// </summary>
    public void Btn_Play()
    {

        MD.SetActive(false);
        fighter.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = true;
        GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
        shield.SetActive(true);
        target.SetActive(true);
        joystick.SetActive(true);
        btnFire.SetActive(true);
        btnCar.SetActive(true);
        video.SetActive(false);
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().Play();
        GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().loop = true;
       
    }

    /// <summary>
    /// Application.LoadLevel loads at the end of the current frame, so the line after it still runs
    /// and shows the loading object.
    /// </summary>
    public void Btn_Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
        loading.SetActive(true);
    }

    /// <summary>
    /// Loads the next scene in build order, e.g. scene 4 leads to scene 5.
    /// </summary>
    public void Btn_Next()
    {
        Application.LoadLevel(Application.loadedLevel + 1);

        

    }

    /// <summary>
    /// Undoes both the pause panel and the time freeze. Btn_Resume is the only method here that
    /// clears isGamePaused and restores timeScale after lvlfailed zeroes it.
    /// </summary>
    public void Btn_Resume()
    {
        Dia_Paused(false);
        TimeController.isGamePaused = false;
        Time.timeScale = 1;
    }
    /// <summary>
    /// Leaves the car for the robot. Each assigned AA to AA14 collider on the PlayerController
    /// becomes solid, and unassigned ones are skipped. The fighter is then placed at robPos facing
    /// the car's direction, and all car objects are hidden before the robot ones are shown.
    /// </summary>
    void robotBtn()
    {
        if (fighter.GetComponent<PlayerController>().AA)
            fighter.GetComponent<PlayerController>().AA.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA1)
            fighter.GetComponent<PlayerController>().AA1.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA2)
            fighter.GetComponent<PlayerController>().AA2.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA3)
            fighter.GetComponent<PlayerController>().AA3.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA4)
            fighter.GetComponent<PlayerController>().AA4.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA5)
            fighter.GetComponent<PlayerController>().AA5.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA6)
            fighter.GetComponent<PlayerController>().AA6.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA7)
            fighter.GetComponent<PlayerController>().AA7.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA8)
            fighter.GetComponent<PlayerController>().AA8.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA9)
            fighter.GetComponent<PlayerController>().AA9.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA10)
            fighter.GetComponent<PlayerController>().AA10.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA11)
            fighter.GetComponent<PlayerController>().AA11.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA12)
            fighter.GetComponent<PlayerController>().AA12.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA13)
            fighter.GetComponent<PlayerController>().AA13.GetComponent<BoxCollider>().isTrigger = false;

        if (fighter.GetComponent<PlayerController>().AA14)
            fighter.GetComponent<PlayerController>().AA14.GetComponent<BoxCollider>().isTrigger = false;



        // Copies the three components one by one, which gives the same result as assigning
        // robPos.transform.position directly.
        fighter.transform.position = new Vector3(robPos.transform.position.x, robPos.transform.position.y, robPos.transform.position.z);
        fighter.transform.rotation = car.transform.rotation;

        TimeController.isCar = false;

        car.SetActive(false);
        carUICam.SetActive(false);
        BtnCarFire.SetActive(false);
        carCam.SetActive(false);

        // Both calls land in the same frame, so only the last one counts: btnRobot ends up hidden.
        btnRobot.SetActive(true);
        btnRobot.SetActive(false);
        btnCar.SetActive(true);

        joystick.SetActive(true);
        btnFire.SetActive(true);
        fighter.SetActive(true);
    }

    /// <summary>
    /// Mirrors robotBtn. The same AA colliders become triggers, the car is placed at carPos facing
    /// the fighter's direction, isCar is set to true and the car controls replace the robot
    /// controls.
    /// </summary>
    void carBtn()
    {
        if (fighter.GetComponent<PlayerController>().AA)
            fighter.GetComponent<PlayerController>().AA.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA1)
            fighter.GetComponent<PlayerController>().AA1.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA2)
            fighter.GetComponent<PlayerController>().AA2.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA3)
            fighter.GetComponent<PlayerController>().AA3.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA4)
            fighter.GetComponent<PlayerController>().AA4.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA5)
            fighter.GetComponent<PlayerController>().AA5.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA6)
            fighter.GetComponent<PlayerController>().AA6.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA7)
            fighter.GetComponent<PlayerController>().AA7.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA8)
            fighter.GetComponent<PlayerController>().AA8.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA9)
            fighter.GetComponent<PlayerController>().AA9.GetComponent<BoxCollider>().isTrigger = true;
        
        if (fighter.GetComponent<PlayerController>().AA10)
            fighter.GetComponent<PlayerController>().AA10.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA11)
            fighter.GetComponent<PlayerController>().AA11.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA12)
            fighter.GetComponent<PlayerController>().AA12.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA13)
            fighter.GetComponent<PlayerController>().AA13.GetComponent<BoxCollider>().isTrigger = true;

        if (fighter.GetComponent<PlayerController>().AA14)
            fighter.GetComponent<PlayerController>().AA14.GetComponent<BoxCollider>().isTrigger = true;



            car.transform.position = new Vector3(carPos.transform.position.x, carPos.transform.position.y, carPos.transform.position.z);
            car.transform.rotation = fighter.transform.rotation;

        TimeController.isCar = true;

        joystick.SetActive(false);
        btnFire.SetActive(false);
        fighter.SetActive(false);

        carCam.SetActive(true);
        carUICam.SetActive(true);

        // Repeating the call has no further effect; btnRobot ends up shown.
        btnRobot.SetActive(true);
        btnRobot.SetActive(true);
        btnCar.SetActive(false);

        car.SetActive(true);
        BtnCarFire.SetActive(true);
    }
    /// <summary>
    /// Same swap as robotBtn without changing the AA colliders. It also hides btncharacter, which
    /// carBtn2 shows.
    /// </summary>
    void robotBtn2()
    {

        fighter.transform.position = new Vector3(robPos.transform.position.x, robPos.transform.position.y, robPos.transform.position.z);
        fighter.transform.rotation = car.transform.rotation;

        TimeController.isCar = false;

        car.SetActive(false);
        carUICam.SetActive(false);
        BtnCarFire.SetActive(false);
        btncharacter.SetActive(false);
        carCam.SetActive(false);

        btnRobot.SetActive(true);
        btnRobot.SetActive(false);
        btnCar.SetActive(true);


        joystick.SetActive(true);
        btnFire.SetActive(true);
        fighter.SetActive(true);
    }

    /// <summary>
    /// Same swap as carBtn without the collider changes, plus showing btncharacter.
    /// </summary>
    void carBtn2()
    {
        car.transform.position = new Vector3(carPos.transform.position.x, carPos.transform.position.y, carPos.transform.position.z);
        car.transform.rotation = fighter.transform.rotation;

        TimeController.isCar = true;

        joystick.SetActive(false);
        btnFire.SetActive(false);
        fighter.SetActive(false);

        carCam.SetActive(true);
        carUICam.SetActive(true);
        btncharacter.SetActive(true);

        btnRobot.SetActive(true);
        btnRobot.SetActive(true);
        btnCar.SetActive(false);

        car.SetActive(true);
        BtnCarFire.SetActive(true);

    }

    /// <summary>
    /// Replaces the driven car with its dummy for the car number in playerControll.carselected.
    /// Only a value from 1 to 7 matches a branch. Any other value leaves car and robPos as they
    /// were, and the shared steps below still run on the old car.
    /// </summary>
    void btnCharacter()
    {
        if (playerControll.carselected == 1)
        {
            robPos = robpos1;
            dummycar1.SetActive(true);
            drivecar1.SetActive(false);
            // The dummy is placed at the drive car's spot with a height offset that differs per
            // car. For example, a drive car at y = 5 with selection 1 puts the dummy at y = 3.8.
            dummycar1.transform.position = new Vector3(drivecar1.transform.position.x, drivecar1.transform.position.y - 1.2f, drivecar1.transform.position.z);
            dummycar1.transform.rotation = drivecar1.transform.rotation;
            dummycar1.GetComponent<BoxCollider>().enabled = true;
            // car now refers to a deactivated object, which is not null, so Update does not treat
            // this as losing the car.
            car = drivecar1;

        }
        if (playerControll.carselected == 2)
        {
            robPos = robpos2;
            dummycar2.SetActive(true);
            drivecar2.SetActive(false);
            dummycar2.transform.position = new Vector3(drivecar2.transform.position.x, drivecar2.transform.position.y + 0.2f, drivecar2.transform.position.z);
            dummycar2.transform.rotation = drivecar2.transform.rotation;
            dummycar2.GetComponent<BoxCollider>().enabled = true;
            car = drivecar2;

        }
        if (playerControll.carselected == 3)
        {
            robPos = robpos3;
            dummycar3.SetActive(true);
            drivecar3.SetActive(false);
            dummycar3.transform.position = new Vector3(drivecar3.transform.position.x, drivecar3.transform.position.y - 0.8f, drivecar3.transform.position.z);
            dummycar3.transform.rotation = drivecar3.transform.rotation;
            dummycar3.GetComponent<BoxCollider>().enabled = true;
            car = drivecar3;

        }
        if (playerControll.carselected == 4)
        {
            robPos = robpos4;
            dummycar4.SetActive(true);
            drivecar4.SetActive(false);
            dummycar4.transform.position = new Vector3(drivecar4.transform.position.x, drivecar4.transform.position.y + 0.2f, drivecar4.transform.position.z);
            dummycar4.transform.rotation = drivecar4.transform.rotation;
            dummycar4.GetComponent<BoxCollider>().enabled = true;
            car = drivecar4;

        }
        if (playerControll.carselected == 5)
        {
            robPos = robpos5;
            dummycar5.SetActive(true);
            drivecar5.SetActive(false);
            dummycar5.transform.position = new Vector3(drivecar5.transform.position.x, drivecar5.transform.position.y - 0.8f, drivecar5.transform.position.z);
            dummycar5.transform.rotation = drivecar5.transform.rotation;
            dummycar5.GetComponent<BoxCollider>().enabled = true;
            car = drivecar5;

        }
        if (playerControll.carselected == 6)
        {
            robPos = robpos6;
            dummycar6.SetActive(true);
            drivecar6.SetActive(false);
            dummycar6.transform.position = new Vector3(drivecar6.transform.position.x, drivecar6.transform.position.y - 1.2f, drivecar6.transform.position.z);
            dummycar6.transform.rotation = drivecar6.transform.rotation;
            dummycar6.GetComponent<BoxCollider>().enabled = true;
            car = drivecar6;

        }
        if (playerControll.carselected == 7)
        {
            robPos = robpos7;
            dummycar7.SetActive(true);
            drivecar7.SetActive(false);
            dummycar7.transform.position = new Vector3(drivecar7.transform.position.x, drivecar7.transform.position.y + 0.9f, drivecar7.transform.position.z);
            dummycar7.transform.rotation = drivecar7.transform.rotation;
            dummycar7.GetComponent<BoxCollider>().enabled = true;
            car = drivecar7;

        }
        policeSound.GetComponent<AudioSource>().enabled = false;
        // Runs after the branches so that robPos already points to the marker of the selected car.
        fighter.transform.position = new Vector3(robPos.transform.position.x, robPos.transform.position.y, robPos.transform.position.z);
        carUICam.SetActive(false);
       
        carCam.SetActive(false);
        btncharacter.SetActive(false);
        btnRobot.SetActive(false);
        carPos.SetActive(false);
        joystick.SetActive(true);
        btnFire.SetActive(true);
        fighter.SetActive(true);
        
        TimeController.isCar = false;
        // Applies to the hidden drive car. Making its Rigidbody kinematic stops physics from
        // moving it if it is shown again. This line and the next need both components on it.
        car.GetComponent<Rigidbody>().isKinematic = true;
        car.GetComponent<RadarSystem>().enabled = false;

    }

    /// <summary>
    /// Plays the shot sound through the AudioSource fetched in Start, then raises the static
    /// fireController.isBulletFired flag.
    /// </summary>
    void carFire()
    {
        audioo.PlayOneShot(carFireClip);
        fireController.isBulletFired = true;
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the two seconds only pass while timeScale is above 0.
    /// The method then calls Dia_Failed on the GameDialogs attached to the MainCamera, which may be
    /// a different instance from this one, and freezes time afterwards.
    /// </summary>
    IEnumerator lvlfailed()
    {
        GameUI.soundoff = 1;
        yield return new WaitForSeconds(2);
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
        Time.timeScale = 0;

    }

}
