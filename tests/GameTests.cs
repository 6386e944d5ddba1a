/*
 * Tests that build scenes through Program, play them with the stub's frames and check the objects,
 * saved ints and printed lines that result. The stub keeps its scene, saved ints and flags in
 * static fields, so tests run one at a time, and each test's constructor resets that shared state
 * and captures console output. Most tests load a level, then use Send to call the same message
 * path as the host's send command, and Program.Step or Wait to run frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads its scene as the start does and plays it through the stand-in's frames.
public class GameTests
{
    /// <summary>
    /// Every Engine.Log line goes to Console, so this writer collects what the player would see or
    /// hear, for assertions to search.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
        // xUnit builds a new instance per test, so each test gets a fresh writer.
        Console.SetOut(printed);
        // Saved ints, platform, time scale and static flags would otherwise carry over from the
        // previous test.
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Time.timeScale = 1;
        TimeController.isCar = TimeController.isGamePaused = false;
    }

    /// <summary>
    /// Unlike the host's name lookup, this also finds destroyed objects.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    /// <summary>
    /// Level puts GameDialogs on the main camera.
    /// </summary>
    static GameDialogs Dialogs => Camera.main.GetComponent<GameDialogs>();
    static void Send(string method, object value = null) => Camera.main.gameObject.SendMessageUpwards(method, value);
    /// <summary>
    /// The AdMob stub logs through Engine.Log, so each ad line starts with the game time and ends
    /// with this text.
    /// </summary>
    int Ads() => printed.ToString().Split('\n').Count(l => l.EndsWith("interstitial shown"));
    static bool Playing(string name, string clip) => Find(name).GetComponent<Animation>().IsPlaying(clip);
    /// <summary>
    /// Open and Locked each need both parts, so a button whose collider and renderer disagree is
    /// neither.
    /// </summary>
    static bool Open(string level) => Find(level).GetComponent<BoxCollider>().enabled && !Find(level).GetComponent<SpriteRenderer>().enabled;
    static bool Locked(string level) => !Find(level).GetComponent<BoxCollider>().enabled && Find(level).GetComponent<SpriteRenderer>().enabled;

    static void Shown(bool shown, params string[] names)
    {
        foreach (var name in names) Assert.True(Find(name).activeInHierarchy == shown, name);
    }

    [Fact]
    public void NewPlayerSeesLevel1OpenAndATapLoadsIt()
    {
        Program.Load("levels");
        // A new player has nothing saved, so this reads back 1 only if the scene wrote it while
        // loading.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
        Assert.True(Open("level1"));
        Assert.True(Locked("level2"));
        var loading = Find("loading");
        Program.Click(Find("level1"));
        Assert.Contains("LevelSelection plays bsound", printed.ToString());
        Assert.True(loading.activeInHierarchy);
        // Build index 2 is level1; the load happens in Click's Step, after the frame that asked
        // for it.
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectionOpensTheSavedProgress()
    {
        PlayerPrefs.SetInt("LevelOpen", 11);
        Program.Load("levels");
        // A saved 11 reads back as 10 once the selection has loaded.
        Assert.Equal(10, PlayerPrefs.GetInt("LevelOpen"));
        Assert.True(Open("level10"));

        Program.Load("level3");
        PlayerPrefs.SetInt("LevelOpen", 1);
        // Winning level3 after LevelOpen was set to 1 raises it to 4, so level4 opens and level5
        // stays locked.
        Send("Dia_Success");
        Program.Load("levels");
        Assert.True(Open("level4"));
        Assert.True(Locked("level5"));
    }

    [Theory]
    [InlineData("level2", 1)]
    [InlineData("left", 1)]
    [InlineData("backBtn", 0)]
    public void TapsOnLockedLevelsAndArrowsLoadNothingAndBackGoesToTheMenu(string button, int scene)
    {
        Program.Load("levels");
        var loading = Find("loading");
        Program.Click(Find(button));
        Assert.Equal(scene, Application.loadedLevel);
        Assert.False(loading.activeInHierarchy);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, 0)]
    [InlineData(RuntimePlatform.LinuxPlayer, 1)]
    public void OnAndroidTheExitDialogIsMadeAndBackLeaves(RuntimePlatform platform, int scene)
    {
        // Set before loading, because the exit dialog calls are logged while the scene starts.
        Application.platform = platform;
        Program.Load("levels");
        var android = platform == RuntimePlatform.Android;
        Assert.Equal(android, printed.ToString().Contains("android: com.unity.exitdialog.MainActivity.instance()"));
        Assert.Equal(android, printed.ToString().Contains("android: com.unity.exitdialog.MainActivity.CreateExitDialog()"));
        Input.keyUp = KeyCode.Escape;
        // Escape is held for this one frame: on Android it leads to the menu, elsewhere the
        // selection stays.
        Program.Step();
        Assert.Equal(scene, Application.loadedLevel);
    }

    [Fact]
    public void PlayStartsTheRobotWithCameraAndMusic()
    {
        PlayerPrefs.SetInt("myCash", 250);
        Program.Load("level3");
        Assert.Equal("250", Dialogs.tmcash.text);
        Send("Btn_Play");
        // One frame is needed so CameraFollow's Update copies the fighter's position and rotation.
        Program.Step();
        Shown(false, "MD", "video");
        Shown(true, "fighter", "shield", "target", "joystick", "btnFire", "btnCar");
        Assert.True(Camera.main.GetComponent<TimeController>().enabled);
        Assert.Equal(Find("fighter").transform.position, Camera.main.transform.position);
        Assert.Equal(Find("fighter").transform.rotation, Camera.main.transform.rotation);
        var music = Camera.main.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
    }

    [Fact]
    public void WinningPaysSavesProgressAndShowsOneAdAScene()
    {
        PlayerPrefs.SetInt("myCash", 50);
        Program.Load("level3");
        Send("Btn_Play");
        Send("Dia_Success");
        // 50 saved plus the win's payout gives 150.
        Assert.Equal(150, PlayerPrefs.GetInt("myCash"));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
        Shown(true, "success", "allBG");
        Shown(false, "canvas", "joystick", "btnCar", "fighter", "btn_Paused");
        Send("Dia_Failed");
        // A second end dialog in the same scene adds no ad.
        Assert.Equal(1, Ads());

        Program.Load("level1");
        Send("Dia_Success");
        Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
        // A new scene shows an ad again, and winning level1 leaves the saved 4 as it is.
        Assert.Equal(2, Ads());
    }

    [Theory]
    [InlineData("Dia_Failed", "failed")]
    [InlineData("Dia_TimesUp", "timesup")]
    [InlineData("Dia_GameOver", "gameover")]
    public void EndDialogsShowAndPause(string method, string dialog)
    {
        Program.Load("level3");
        Send("Btn_Play");
        Send(method);
        Shown(true, dialog, "allBG");
        Shown(false, "canvas", "joystick", "btnCar", "fighter");
        Assert.True(TimeController.isGamePaused);
    }

    [Fact]
    public void EndDialogInTheCarHidesTheCarControls()
    {
        Program.Load("level3");
        // carBtn is sent without Btn_Play first.
        Send("carBtn");
        Send("Dia_GameOver");
        Shown(false, "canvas", "car", "carUICam", "btnRobot");
    }

    [Fact]
    public void PauseAndResume()
    {
        Program.Load("level3");
        Send("Btn_Play");
        // Dia_Paused takes a bool, so true is passed along.
        Send("Dia_Paused", true);
        Shown(true, "paused", "allBG");
        Shown(false, "canvas", "joystick", "btnCar", "fighter");
        // The test sets the paused state itself so Btn_Resume has something to undo.
        TimeController.isGamePaused = true;
        Time.timeScale = 0;
        Send("Btn_Resume");
        Shown(false, "paused", "allBG");
        Shown(true, "canvas", "joystick", "btnCar", "fighter");
        Assert.Equal(1, Time.timeScale);
        Assert.False(TimeController.isGamePaused);
    }

    [Fact]
    public void SceneButtonsLoadNextRestartAndMenu()
    {
        Program.Load("level3");
        Send("Btn_Next");
        Program.Step();
        // Btn_Next from level3 (index 4) loads index 5, level4.
        Assert.Equal(5, Application.loadedLevel);
        var loading = Find("loading");
        var camera = Camera.main;
        Send("Btn_Restart");
        Program.Step();
        Assert.Equal(5, Application.loadedLevel);
        // Restart rebuilds the same index, so the camera is a new object.
        Assert.NotSame(camera, Camera.main);
        Assert.True(loading.activeInHierarchy);
        Send("Btn_Main");
        Program.Step();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void RobotToCarAndBack()
    {
        Program.Load("level3");
        var d = Dialogs;
        var player = d.fighter.GetComponent<PlayerController>();
        Send("Btn_Play");
        Send("carBtn");
        // AA and AA14 are the first and last of the fifteen child colliders.
        Assert.True(player.AA.GetComponent<BoxCollider>().isTrigger && player.AA14.GetComponent<BoxCollider>().isTrigger);
        Assert.True(TimeController.isCar);
        Assert.Equal(d.carPos.transform.position, d.car.transform.position);
        Assert.Equal(d.fighter.transform.rotation, d.car.transform.rotation);
        Shown(true, "car", "carCam", "carUICam", "btnRobot", "BtnCarFire");
        Shown(false, "fighter", "joystick", "btnFire", "btnCar");

        // The car is turned so the test can see its rotation copied back to the fighter.
        d.car.transform.rotation = new Quaternion(0, 1, 0, 0);
        Send("robotBtn");
        Assert.False(player.AA.GetComponent<BoxCollider>().isTrigger || player.AA14.GetComponent<BoxCollider>().isTrigger);
        Assert.False(TimeController.isCar);
        Assert.Equal(d.robPos.transform.position, d.fighter.transform.position);
        Assert.Equal(d.car.transform.rotation, d.fighter.transform.rotation);
        Shown(false, "car", "carCam", "carUICam", "btnRobot", "BtnCarFire");
        Shown(true, "fighter", "joystick", "btnFire", "btnCar");
    }

    [Fact]
    public void LeavingTheSelectedCarParksItsDummy()
    {
        Program.Load("level3");
        var d = Dialogs;
        var drive = d.drivecar3;
        Send("carBtn2");
        // Set between the two messages, so btnCharacter acts on drivecar3 and its dummy.
        playerControll.carselected = 3;
        Send("btnCharacter");
        var p = drive.transform.position;
        // The dummy is parked 0.8 below the car it replaces.
        Assert.Equal(new Vector3(p.x, p.y - 0.8f, p.z), d.dummycar3.transform.position);
        Assert.Equal(drive.transform.rotation, d.dummycar3.transform.rotation);
        Shown(true, "dummycar3");
        Shown(false, "drivecar3");
        Assert.Same(drive, d.car);
        Assert.True(drive.GetComponent<Rigidbody>().isKinematic);
        Assert.False(drive.GetComponent<RadarSystem>().enabled);
        Assert.False(d.policeSound.GetComponent<AudioSource>().enabled);
        Assert.Equal(d.robpos3.transform.position, d.fighter.transform.position);
    }

    [Fact]
    public void LeavingWithNoCarSelectedKeepsCarAndRobotPlace()
    {
        Program.Load("level3");
        var d = Dialogs;
        var car = d.car;
        var robPos = d.robPos;
        Send("carBtn2");
        // 0 selects no car, so the car and robot position references stay the same.
        playerControll.carselected = 0;
        Send("btnCharacter");
        Assert.Same(car, d.car);
        Assert.Same(robPos, d.robPos);
        Assert.Equal(robPos.transform.position, d.fighter.transform.position);
    }

    [Fact]
    public void CarFireFiresOneBullet()
    {
        Program.Load("level3");
        Send("carBtn");
        Send("carFire");
        Assert.Contains("Main Camera plays carFireClip", printed.ToString());
        // 0.1 s is five frames; the flag is cleared by the first, so only one bullet appears.
        Program.Wait(0.1f);
        var bullet = Assert.Single(Engine.objects, o => o.name == "bullet(Clone)");
        Assert.Equal(Find("gun").transform.position, bullet.transform.position);
        Assert.False(fireController.isBulletFired);
    }

    [Fact]
    public void DestroyedCarFailsTheLevelTwoSecondsLater()
    {
        Program.Load("level3");
        GameObject.Destroy(Dialogs.car);
        // After 1.9 s (95 frames) the fail dialog is not yet shown, and by 2.1 s it is.
        Program.Wait(1.9f);
        Shown(false, "failed");
        Program.Wait(0.2f);
        Shown(true, "failed");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Level10CutsceneHitsTwiceThenKills()
    {
        Program.Load("level10");
        // Checks are made at 1.2, 2.7 and 4.2 s of game time.
        Program.Wait(1.2f);
        Shown(true, "fake2/14");
        Shown(false, "fake1/13");
        Program.Wait(1.5f);
        Shown(true, "fake2/14");
        Shown(false, "fake1/13");
        Program.Wait(1.5f);
        Shown(true, "fake2/15");
        Shown(false, "fake2/14", "fake1/13");
        Assert.True(Playing("fake2", "death1"));
    }

    [Fact]
    public void Level12CutsceneKillsAt8Point4Seconds()
    {
        Program.Load("level12");
        // The kill falls between 8.3 and 8.5 s.
        Program.Wait(8.3f);
        Shown(false, "fake1/14");
        Assert.True(Find("fake1").GetComponent<CharterScript>().enabled);
        Program.Wait(0.2f);
        Shown(true, "fake1/14");
        Assert.True(Playing("fake1", "death1"));
        Assert.False(Find("fake1").GetComponent<CharterScript>().enabled || Find("fake2").GetComponent<charterscript2>().enabled);
    }

    [Fact]
    public void Level14CutsceneShootsThreeTimesAndMovesTheCamera()
    {
        Program.Load("level14");
        // Checks are made at 2.5 s and at 3.3 s.
        Program.Wait(2.5f);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Count("effect1(Clone)"), Count("effect2(Clone)"), Count("effect3(Clone)") });
        Assert.Equal(Find("tar3").transform.position, Camera.main.transform.position);
        Shown(true, "bulletPos1/0");
        Program.Wait(0.8f);
        Assert.Equal(Find("bulletPos3").transform.position, Find("effect3(Clone)").transform.position);
        Assert.Equal(Find("tar4").transform.position, Camera.main.transform.position);
        Shown(false, "bulletPos1/0");
    }

    [Fact]
    public void Level15CutsceneFiresVolleysThenReveals()
    {
        Program.Load("level15");
        // Checks are made at 1.2 s and at 3.2 s.
        Program.Wait(1.2f);
        Assert.Equal(new[] { 5, 5 }, new[] { Count("effect2(Clone)"), Count("effect22(Clone)") });
        Shown(true, "fake1/5", "fake2/13");
        Shown(false, "fake3/6", "fake3/1");
        Program.Wait(2f);
        Assert.Equal(new[] { 9, 9 }, new[] { Count("effect2(Clone)"), Count("effect22(Clone)") });
        Shown(true, "fake3/6", "fake3/1");
        Shown(false, "fake1/5", "fake2/13");
        Assert.True(Playing("fake1", "idle1") && Playing("fake2", "idle1"));
    }
}
