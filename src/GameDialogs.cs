/*
 * Drives a level's in-game panels: each Dia_ method shows one result or pause panel and hides the
 * driving controls through DisableVehControls, and the result panels also set Time.timeScale to 0.
 * The Btn_ methods load scenes by build index or bring the controls back.
 * TimeController.isGamePaused is the shared pause flag, written here both directly and through
 * DisableVehControls. Interstitial ads go through ShowAdd, and the pause panel shows or hides the
 * MoPubAds banner. On the first Update the van's Rotation and the main camera's TimeController are
 * switched on.
 */
using UnityEngine;
using System;

public class GameDialogs : MonoBehaviour
{
    #region Public Variables
    private int cash;
    public GameObject success;
    public GameObject failed;
    public GameObject timesup;
    public GameObject gameover;
    public GameObject paused;
    public GameObject mission;
    public GameObject gearpad;
    public GameObject breakpad;
    public GameObject racepad;
    public GameObject siren;
    public GameObject pause;
    public GameObject time;
    public GameObject[] lives;
    public TextMesh timesuccess, timefail;
    public GameObject btn_Paused;
    public AudioClip level_fail;
    public AudioClip crash;
    public AudioSource audio_source;

    /// <summary>
    /// These two flags let Dia_TimesUp and Dia_Failed show an interstitial only the first time each
    /// happens in this scene instance; Start resets both.
    /// </summary>
    private bool is_time_up;
    private bool is_first_fail;
    public int[] timeToCompleteLevels = new int[13] { 0, 0, 0, 10, 160, 140, 120, 100, 120, 130, 145, 150, 165 };

    public GameObject joystickcontrols;
    public GameObject loading;
    private bool for_once_in_a_life_time = true;

    /// <summary>
    /// Static fields keep their values across scene loads, so ads flips once per Btn_Restart for
    /// the whole session rather than resetting with the scene.
    /// </summary>
    public static Boolean ads = false;
    public static int[] index = new int[5];

    #endregion Public Variables
    #region Mono Callbacks

    /// <summary>
    /// Hides any banner still visible from an earlier screen and preloads the end-of-game
    /// interstitial so ShowAdd can display it later.
    /// </summary>
    private void Awake()
    {
        MoPubAds.hideBanner();
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
    }
    private void Start()
    {
        // Time.timeScale is global, and the result panels leave it at 0 before their buttons load
        // another scene, so it is set back to 1 here.
        Time.timeScale = 1f;
        // Looked up by hierarchy path at start, replacing any value set in the Inspector.
        btn_Paused = GameObject.Find("excavatorcontrollers/pause");
        is_time_up = false;
        is_first_fail = true;
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // breakpad is active only while the driving controls are shown, so Escape opens
                // the pause panel during play but not over a result panel or an open pause panel.
                if (breakpad.activeSelf)
                {
                    Dia_Paused(true);
                }
            }

        }
        // Runs on the first Update only, enabling the van's steering and the camera's timer once.
        if (for_once_in_a_life_time)
        {
            //for rotation of car
            GameObject.Find("van").GetComponent<Rotation>().enabled = true;
            GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = true;
        }
        for_once_in_a_life_time = false;
    }
    #endregion Mono Callbacks
    #region Helping Methods


    public void ShowAdd()
    {
        // Interstitials are shown only on Android; on other platforms ShowAdd does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            Debug.Log("*** Chartboost Interstitial() Called  ");
        }
    }

    public void Dia_Success()
    {
        TimeController.isGamePaused = true;
        success.SetActive(true);
        DisableVehControls(false);
        ShowAdd();
        // Time.timeScale 0 stops physics and scaled time until a scene reload, Btn_Play or
        // Btn_Resume sets it back to 1.
        Time.timeScale = 0f;
    }
    public void Dia_Failed()
    {
        TimeController.isGamePaused = true;
        if (is_first_fail)
        {
            Debug.Log("Failed");
            ShowAdd();
            is_first_fail = false;
        }

        failed.SetActive(true);
        DisableVehControls(false);
        audio_source.audio.PlayOneShot(crash);
        Time.timeScale = 0f;

    }

    /// <summary>
    /// Unlike the result dialogs, pausing leaves Time.timeScale unchanged; the van is held by
    /// DisableVehControls making its Rigidbody kinematic and setting isGamePaused to the value of
    /// show.
    /// </summary>
    public void Dia_Paused(bool show)
    {
        paused.SetActive(show);
        DisableVehControls(!show);

        if (show)
        {
            MoPubAds.showBanner();
        }
        else
        {
            MoPubAds.hideBanner();
        }
    }
    public void Dia_GameOver()
    {
        TimeController.isGamePaused = true;
        gameover.SetActive(true);
        DisableVehControls(false);
        audio_source.audio.PlayOneShot(level_fail);
        Time.timeScale = 0f;
    }

    public void Dia_TimesUp()
    {
        Debug.Log("Failed");
        TimeController.isGamePaused = true;
        timesup.SetActive(true);
        DisableVehControls(false);
        if (!is_time_up)
        {
            ShowAdd();
            is_time_up = true;
        }
        audio_source.audio.PlayOneShot(level_fail);
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Shows the controls when show is true and hides them when false; isGamePaused and the van's
    /// kinematic flag are set to the opposite, so hiding stops driving and showing allows it.
    /// </summary>
    public void DisableVehControls(bool show)
    {
        gearpad.SetActive(show);
        breakpad.SetActive(show);
        racepad.SetActive(show);
        TimeController.isGamePaused = !show;
        pause.SetActive(show);

        GameObject.Find("van").GetComponent<Rotation>().enabled = show;
        // A kinematic Rigidbody is not moved by forces, so the van holds still while the controls
        // are hidden.
        GameObject.Find("van").GetComponent<Rigidbody>().isKinematic = !show;
    }
    public void Btn_Main()
    {
        // Build index 0; Btn_levels and Btn_Next also depend on scene order in the build settings,
        // with Btn_Next taking the index after the current one.
        Application.LoadLevel(0);
    }
    public void Btn_Restart()
    {
        // Shows an interstitial and then reloads the current scene; the loop below expects lives
        // to hold at least five entries.
        ShowAdd();
        Application.LoadLevel(Application.loadedLevel);
        loading.SetActive(true);
        ads = !ads;

        #region Removing Panels
        time.SetActive(true);
        pause.SetActive(true);
        GameObject.Find("van").GetComponent<Rotation>().enabled = true;
        GameObject.Find("van").GetComponent<Rigidbody>().isKinematic = false;
        breakpad.SetActive(true);
        gearpad.SetActive(true);
        racepad.SetActive(true);
        for (int i = 0; i < 5; i++)
            lives[i].SetActive(true);
        #endregion
    }
    public void Btn_Next()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void Btn_levels()
    {
        Application.LoadLevel(2);
    }
    public void Btn_Play(){
        {
            mission.SetActive(false);
            // DisableVehControls(true) shows the pads and clears isGamePaused; the lines after
            // restore timeScale and show the HUD and all five lives.
            DisableVehControls(true);
            TimeController.isGamePaused = false;
            Time.timeScale = 1f;
            pause.SetActive(true);
            time.SetActive(true);
            for (int i = 0; i < 5; i++)
                lives[i].SetActive(true);
            GameObject.Find("van").GetComponent<Rotation>().enabled = true;
            GameObject.Find("van").GetComponent<Rigidbody>().isKinematic = false;
            GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = true;
        }
    }

    public void Btn_Resume()
    {
        paused.SetActive(false);
        DisableVehControls(true);
        TimeController.isGamePaused = false;
        Time.timeScale = 1f;
        time.SetActive(true);
        pause.SetActive(true);
        GameObject.Find("van").GetComponent<Rotation>().enabled = true;
        GameObject.Find("van").GetComponent<Rigidbody>().isKinematic = false;
        breakpad.SetActive(true);
        gearpad.SetActive(true);
        racepad.SetActive(true);
        GameObject.Find("van").GetComponent<Rotation>().enabled = true;
        GameObject.Find("van").GetComponent<Rigidbody>().isKinematic = false;
        GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = true;
        // Hides the banner that Dia_Paused(true) showed.
        MoPubAds.hideBanner();
    }
    #endregion Helping Methods
}
