/*
 * Runs the game's scripts through text commands given to Program.Run, so each test is a list of
 * commands followed by checks on scene objects (found through Scenes.Find),
 * Application.loadedLevel, PlayerPrefs and the lines in Engine.log. The constructor rebuilds the
 * game before every test, and Dispose checks the log after it. Drive and Level1Route chain the
 * commands most tests share: choose a platform, load a level, dismiss its mission panel and drive
 * through parking stops. Timing comes only from wait commands, so the waits decide which frames
 * and coroutines have run when the asserts are made.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game's scripts through the start's own scenes and commands, one frame loop for all.
/// A test fails when a script prints an error.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// The log line expected when the end-of-level interstitial is requested; three tests count it.
    /// </summary>
    const string EndAd = "ad showAd " + MoPubAds._interstitialOnGpEndId;

    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test. The static
    /// flags and PlayerPrefs would otherwise carry over from the previous test. The log is cleared
    /// after Program.Start so that start-up output is not counted.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.values.Clear();
        TimeController.isGamePaused = TimeController.isTimeOver = CarController.apply_brakes = false;
        Program.Start();
        Engine.log.Clear();
    }

    public void Dispose()
    {
        // Runs after each test body, so a script error anywhere in the test fails it even when
        // every assert passed.
        Assert.DoesNotContain(Engine.log, line => line.StartsWith("error"));
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    /// <summary>Loads a level and presses Play on its mission panel.</summary>
    static void Drive(int scene, string platform = "Android")
    {
        // Leaves the player driving. The 0.3 s wait comes before Btn_Play because the mission
        // panel is expected to be showing at that point (see
        // LevelStart_ShowsMissionThenPlayHandsControlBack).
        Play("platform " + platform, "scene " + scene, "wait 0.3", "send dialogs Btn_Play");
    }

    static GameObject Get(string name) { return Scenes.Find(name); }
    /// <summary>
    /// Counts exact matches only, so asserting 1 checks both that the line appeared and that it did
    /// not repeat.
    /// </summary>
    static int Logged(string line) { return Engine.log.Count(l => l == line); }
    static float Steer { get { return Get("van").GetComponent<CarController>().steer; } }

    [Fact]
    public void LevelSelection_LoadsAnOpenLevelAndAsksForAdAndExitDialog()
    {
        Play("scene 2", "click level1");
        // Clicking level1 is expected to load scene 3 and to log one ad request and one
        // exit-dialog call.
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(1, Logged("ad showAd " + MoPubAds._interstitialOnSelectionId));
        Assert.Equal(1, Logged("android com.unity.exitdialog.MainActivity.CreateExitDialog()"));
    }

    [Theory]
    [InlineData(0, 1, 1)]
    [InlineData(7, 6, 5)]
    public void LevelSelection_OpensLevelsAsStored(int stored, int storedAfter, int open)
    {
        PlayerPrefs.SetInt("LevelOpen", stored);
        Play("scene 2", "wait 0.02");
        Assert.Equal(storedAfter, PlayerPrefs.GetInt("LevelOpen"));
        Assert.Equal(open, Get("LevelSelection").GetComponent<LevelSelection>().levelOpen);
        Assert.Equal(open, Enumerable.Range(1, 5).Count(n => Get("level" + n).GetComponent<BoxCollider>().enabled));
    }

    [Fact]
    public void LevelSelection_LockedLevelCannotBeClicked()
    {
        Play("scene 2", "click level2");
        // level2 is locked with the default progress, so the click leaves scene 2 loaded and the
        // loading panel hidden.
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(Get("loading").activeSelf);
    }

    [Theory]
    [InlineData("click backBtn", 1)]
    [InlineData("key Escape", 1)]
    [InlineData("click playB", 4)]
    public void LevelSelection_BackEscapeAndPlay(string command, int scene)
    {
        // Back and Escape go to scene 1; playB with LevelName Level2 goes to scene 4.
        PlayerPrefs.SetString("LevelName", "Level2");
        Play("scene 2", command);
        Assert.Equal(scene, Application.loadedLevel);
    }

    [Fact]
    public void MainMenu_PlayOpensLevelSelection()
    {
        Play("send MainButtons Btn_Play");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelStart_ShowsMissionThenPlayHandsControlBack()
    {
        Play("scene 3", "wait 0.3");
        Assert.True(Get("mission").activeSelf);
        Assert.False(Get("time").activeSelf);
        Assert.False(Get("van").GetComponent<Rotation>().enabled);
        Assert.False(Get("MainCamera").GetComponent<TimeController>().enabled);
        Play("send dialogs Btn_Play");
        Assert.False(Get("mission").activeSelf);
        Assert.True(Get("brake").activeSelf);
        Assert.True(Get("van").GetComponent<Rotation>().enabled);
        Assert.True(Get("MainCamera").GetComponent<TimeController>().enabled);
        Assert.False(TimeController.isGamePaused);
    }

    [Fact]
    public void Steering_AxisAndMouseInTheEditorTouchesOnTheDevice()
    {
        Drive(3, "WindowsEditor");
        Play("axis 1");
        // The steer value is expected to be a fraction of 270: one axis input gives 8/270.
        Assert.Equal(8f / 270f, Steer, 4);
        Play("mouse 123 167 down", "mouse 143 147 held", "mouse 158 147 held");
        Assert.True(Steer > 0f);
        // Releasing the mouse and waiting 0.2 s lets the wheel recentre fully to 0.
        Play("mouse 158 147 up", "wait 0.2");
        Assert.Equal(0f, Steer);
        // Reloads on Android, where touches drive the wheel instead of the mouse. The same drag
        // path then gives 45/270.
        Drive(3);
        Play("touch 123 167 began", "touch 143 147 moved", "touch 158 147 moved");
        Assert.Equal(45f / 270f, Steer, 4);
        // Finger 0 stays at 158,147 while a second touch begins and ends far off the wheel. Steer
        // is expected to reach 61/270.
        Play("touch 400 400 began 1 158 147 moved 0", "touch 400 400 ended 1 158 147 moved 0");
        Assert.Equal(61f / 270f, Steer, 4);
    }

    [Fact]
    public void Wheel_RecentringStopsAtZero()
    {
        Drive(3, "WindowsEditor");
        Play("axis 1", "wait 0.02");
        // One frame after a full axis turn gives exactly 0, so recentring must stop at zero rather
        // than pass it.
        Assert.Equal(0f, Steer);
    }

    [Fact]
    public void Wheel_DragAcrossTheZeroLineOrOutsideTheAreaAddsNothing()
    {
        Drive(3);
        // This drag runs upward through the wheel's centre line. The next one, at x = 400, lies
        // outside the wheel area. Both must leave steer at 0.
        Play("touch 158 147 began", "touch 162 120 moved", "touch 160 100 moved");
        Assert.Equal(0f, Steer);
        Play("touch 400 200 began", "touch 400 300 moved", "touch 400 400 moved");
        Assert.Equal(0f, Steer);
    }

    [Fact]
    public void Wheel_IsDrawnOnlyWhileNeitherPausedNorTimeOver()
    {
        Drive(3);
        Play("gui");
        // One gui command while driving is expected to draw exactly one item, the wheel. Setting
        // either static flag then makes a gui pass draw nothing.
        Assert.Single(Engine.drawn);
        TimeController.isGamePaused = true;
        Play("gui");
        Assert.Empty(Engine.drawn);
        TimeController.isGamePaused = false;
        TimeController.isTimeOver = true;
        Play("gui");
        Assert.Empty(Engine.drawn);
    }

    [Fact]
    public void Tyres_Spin4DegreesAFrameUnlessBraking()
    {
        // The first wait lets the scene's scripts run once, so the angle read next is a mid-drive
        // value.
        Play("scene 3", "wait 0.02");
        var tyre = Get("tyre1").transform;
        var before = tyre.eulerAngles.x;
        Play("wait 0.02");
        // One 0.02 s wait is expected to be one frame that adds 4 to x. With brakes on, 0.1 s adds
        // nothing, so x stays before + 4.
        Assert.Equal(before + 4f, tyre.eulerAngles.x, 3);
        CarController.apply_brakes = true;
        Play("wait 0.1");
        Assert.Equal(before + 4f, tyre.eulerAngles.x, 3);
    }

    static void Level1Route()
    {
        Drive(3);
        // Each stop is entered and then given 2.5 s before the next is entered.
        Play("enter Parking", "wait 2.5", "enter Parking1", "wait 2.5", "enter Parking2", "wait 2.5");
    }

    [Fact]
    public void Route_Level1EndsOnSuccessAndSavesProgress()
    {
        Level1Route();
        // The route ends with the van at parkingRef2's x position.
        Assert.Equal(Get("parkingRef2").transform.position.x, Get("van").transform.position.x);
        Assert.True(Get("success").activeSelf);
        // Finishing the level in scene 3 raises LevelOpen from the default to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
        Assert.Equal(1, Logged(EndAd));
        Assert.Equal(1, Logged("sound level_comp"));
    }

    [Fact]
    public void Route_ProgressIsWrittenOnlyWhenBelowTheScene()
    {
        PlayerPrefs.SetInt("LevelOpen", 5);
        Level1Route();
        // A stored 5 is above scene 3, so finishing level 1 leaves it unchanged.
        Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
    }

    [Theory]
    [InlineData(4, "Parking Parking1 Parking3 Parking4 Parking2 Parking5")]
    [InlineData(6, "Parking Parking1 Parking3 Parking4 Parking6 Parking7 Parking2 Parking5")]
    public void Route_ForksByScene(int scene, string route)
    {
        Drive(scene);
        foreach (var stop in route.Split(' '))
        {
            // Each stop's collider must be enabled before the van enters it. The stop name is the
            // message shown when this fails.
            Assert.True(GameObject.Find(stop).GetComponent<BoxCollider>().enabled, stop);
            Play("enter " + stop, "wait 2.5");
            // Only scene 6 shows the mission panel again after Parking1. The extra 2.7 s lets that
            // panel's step pass before the next stop.
            if (stop == "Parking1") Assert.Equal(scene == 6, Get("mission").activeSelf);
            Play("wait 2.7");
        }
        Assert.True(Get("success").activeSelf);
        // The rain object is expected to be active in scene 4 only.
        Assert.Equal(scene == 4, Get("rain").activeSelf);
    }

    [Fact]
    public void Signal_CountsDownWhileTrafficMovesThenHandsControlBack()
    {
        Drive(4);
        // After 0.3 s the traffic script is running, the countdown shows "five", and the van's
        // rotation is off.
        Play("enter signal", "wait 0.3");
        Assert.True(Get("traffic").GetComponent<CharterScript>().enabled);
        Assert.True(Get("five").activeSelf);
        Assert.False(Get("van").GetComponent<Rotation>().enabled);
        var z = Get("traffic").transform.position.z;
        // After 8.5 s the traffic has moved toward larger z, the stop sprite is hidden and control
        // is back.
        Play("wait 8.5");
        Assert.True(Get("traffic").transform.position.z > z);
        Assert.False(Get("stop_sprite").activeSelf);
        Assert.True(Get("van").GetComponent<Rotation>().enabled);
        Assert.False(TimeController.isGamePaused);
    }

    [Fact]
    public void GameOver_ShowsPanelStopsControlsPlaysSoundFreezesTime()
    {
        Drive(3);
        Play("send dialogs Dia_GameOver");
        Assert.True(Get("gameover").activeSelf);
        Assert.False(Get("brake").activeSelf);
        Assert.False(Get("van").GetComponent<Rotation>().enabled);
        Assert.Equal(1, Logged("sound level_fail"));
        // A timeScale of 0 freezes time for the game-over screen.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void FailedAndTimesUp_ShowTheInterstitialOncePerSceneOnAndroidOnly()
    {
        Drive(3);
        // Two of each dialog on Android give 2 ad lines, not 4. After reloading on WindowsEditor
        // neither dialog adds one, so the count stays 2.
        Play("send dialogs Dia_Failed", "send dialogs Dia_Failed", "send dialogs Dia_TimesUp", "send dialogs Dia_TimesUp");
        Assert.Equal(2, Logged(EndAd));
        Drive(3, "WindowsEditor");
        Play("send dialogs Dia_Failed", "send dialogs Dia_TimesUp");
        Assert.Equal(2, Logged(EndAd));
    }

    [Fact]
    public void Timer_RunsOutIntoTimesUpAndHidesTheWheel()
    {
        Drive(3);
        // 11 s exceeds the level timer. The gui pass that follows then draws no wheel.
        Play("wait 11", "gui");
        Assert.True(TimeController.isTimeOver);
        Assert.True(Get("timesup").activeSelf);
        Assert.Empty(Engine.drawn);
    }

    [Fact]
    public void Timer_DoesNotCountWhilePaused()
    {
        Drive(3);
        // While paused, 11 s pass without the timer running out.
        Play("send dialogs Dia_Paused true", "wait 11");
        Assert.False(TimeController.isTimeOver);
        Assert.False(Get("timesup").activeSelf);
    }

    [Fact]
    public void Escape_PausesWhileDrivingWithBannerAndResumeHandsBack()
    {
        Drive(3);
        Play("key Escape");
        Assert.True(Get("paused").activeSelf);
        // Pausing is expected to request the banner exactly once.
        Assert.Equal(1, Logged("ad showBanner"));
        Play("send dialogs Btn_Resume");
        Assert.False(Get("paused").activeSelf);
        Assert.True(Get("van").GetComponent<Rotation>().enabled);
        Assert.False(TimeController.isGamePaused);
        // Ending the pause through Dia_Paused false must also unpause and leave the van's
        // rigidbody non-kinematic.
        Play("key Escape", "send dialogs Dia_Paused false");
        Assert.False(TimeController.isGamePaused);
        Assert.False(Get("van").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Escape_DoesNotPauseInTheEditorOrBeforeDriving()
    {
        Drive(3, "WindowsEditor");
        Play("key Escape");
        Assert.False(Get("paused").activeSelf);
        // Reloads on Android without pressing Btn_Play, so Escape arrives while the mission panel
        // is still up.
        Play("platform Android", "scene 3", "wait 0.3", "key Escape");
        Assert.False(Get("paused").activeSelf);
    }

    [Theory]
    [InlineData("Btn_Main", 0)]
    [InlineData("Btn_Restart", 3)]
    [InlineData("Btn_Next", 4)]
    [InlineData("Btn_levels", 2)]
    public void Dialogs_NavigateToTheirScenes(string button, int scene)
    {
        Drive(3);
        // Drive already logged "scene 3 loaded". Without clearing the log, the Btn_Restart case
        // would pass even if the button loaded nothing.
        Engine.log.Clear();
        Play("send dialogs " + button);
        Assert.Equal(scene, Application.loadedLevel);
        Assert.Contains("scene " + scene + " loaded", Engine.log);
    }

    [Fact]
    public void HitChecker_IsTrueOnlyForTheColliderUnderTheCursor()
    {
        // The cursor at 200,240 lies over level1 only, and LevelOpen 2 opens level2 as well. So
        // the false result for level2 comes from position, not from a locked collider.
        PlayerPrefs.SetInt("LevelOpen", 2);
        Play("scene 2", "mouse 200 240 held");
        Assert.True(Mybutton.HitChecker(Get("level1")));
        Assert.False(Mybutton.HitChecker(Get("level2")));
    }

    [Fact]
    public void HitChecker_IsFalseForAColliderHiddenBehindAnother()
    {
        Play("scene 2", "mouse 200 240 held");
        // Moves backBtn onto the cursor at z = -1, in front of level1 along the camera ray, which
        // points toward +z.
        Get("backBtn").transform.position = new Vector3(200, 240, -1);
        Assert.False(Mybutton.HitChecker(Get("level1")));
        Assert.True(Mybutton.HitChecker(Get("backBtn")));
    }

    [Fact]
    public void PathShow_DrawsBetweenPointsSkippingTheFirstSegment()
    {
        Play("scene 3");
        var lines = Engine.DrawGizmos();
        // Three gizmo lines are expected. The first runs from point1 to point2, written with
        // Vector3's text form.
        Assert.Equal(3, lines.Count);
        Assert.Equal("line " + Get("point1").transform.position + " -> " + Get("point2").transform.position, lines[0]);
    }
}
