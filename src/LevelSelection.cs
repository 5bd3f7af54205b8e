/*
 * Runs the level-select screen. Awake normalizes the saved LevelOpen count. Each Update then
 * unlocks that many level buttons and casts a ray from the mouse. On a click it loads the chosen
 * level scene, the previous scene, or the scene named by the LevelName pref. Start shows an
 * interstitial and, on Android, creates a native exit dialog through a Java class.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection : MonoBehaviour {
    #region Public variables

    public bool check;
    public GameObject backBtn, loading;
    public GameObject secpart1, secpart2;
    public GameObject lev;
    public GameObject playB;
    private RaycastHit hit;
    public GameObject[] levels;
    public GameObject miss_statement;
    public int levelOpen;
    public AudioClip bsound;
    private AndroidJavaClass exitClass;
    private AndroidJavaObject exitClassObject;

    public static bool counter = false;
    public AudioClip button;
    public AudioSource audio_source;
    #endregion
    #region Mono calback
    void Awake() {
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
        // An unset key reads as 0, so a first run starts with one level open; a stored 7 is
        // brought back to 6.
        if (PlayerPrefs.GetInt("LevelOpen") == 0)
            PlayerPrefs.SetInt("LevelOpen", 1);
        if (PlayerPrefs.GetInt("LevelOpen") == 7)
        {
            PlayerPrefs.SetInt("LevelOpen", 6);
        }
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
    }
    void Start() {
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android only: gets the Java singleton through its static instance method and asks it
            // to build the exit dialog.
            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
            exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
            exitClassObject.Call("CreateExitDialog");
        }
    }
    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Escape on Android goes to the previous scene in build order, as the back button
                // does.
                Application.LoadLevel(Application.loadedLevel - 1);
            }
        }

       // Caps the count so the loop touches at most levels[0] to levels[4]; a saved 6 becomes 5
       // and unlocks all five buttons, and a saved 1 unlocks only the first.
       if (levelOpen >= 6) {
            levelOpen = 5;
        }

        for (int i = 0; i < levelOpen; i++) {
            levels[i].GetComponent<BoxCollider>().enabled = true;
            // Each unlocked button gets its collider enabled and its SpriteRenderer disabled,
            // reapplied every frame.
            levels[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        // Physics.Raycast reports the closest collider under the cursor, so only the frontmost
        // button can be picked.
        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

        if (check && Input.GetMouseButtonDown(0)) {
            audio.PlayOneShot(bsound);
            if (hit.collider != null) {
                if (hit.collider.gameObject != backBtn && hit.collider.gameObject != playB) {
                    audio_source.audio.PlayOneShot(button);
                    loading.SetActive(true);
                    print(hit.collider.name);
                    // Collider names map to build indices, from level1 to 3 through level5 to 7;
                    // any other name still shows the loading panel but loads nothing.
                    if (hit.collider.name == "level1") {
                        Application.LoadLevel(3);
                    }
                    else if (hit.collider.name == "level2")
                    {
                        Application.LoadLevel(4);
                    }
                    else if (hit.collider.name == "level3")
                    {
                        Application.LoadLevel(5);
                    }
                    else if (hit.collider.name == "level4") {
                        Application.LoadLevel(6);
                    }
                    else if (hit.collider.name == "level5")
                    {
                        Application.LoadLevel(7);
                    }
                }
            }
            if (hit.collider.gameObject == backBtn)
            {
                Application.LoadLevel(Application.loadedLevel - 1);
            }
            if (hit.collider.gameObject == playB)
            {
                miss_statement.SetActive(false);
                loading.SetActive(true);
                // Loads by scene name, read from the LevelName pref.
                Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
            }
        }
    }

    IEnumerable del() {
        yield return new WaitForSeconds(1f);
        lev.SetActive(false);
    }
    #endregion
}
