using UnityEngine;

/// <summary>
/// The level timer, on the main camera. Counts the loaded scene's seconds from
/// GameDialogs.timeToCompleteLevels down in scaled time while the game is not paused; at zero it
/// sets isTimeOver and shows the time's up dialog, once.
/// </summary>
public class TimeController : MonoBehaviour {
    public static bool isGamePaused;
    public static bool isTimeOver;
    public GameDialogs dialogs;
    public float timeLeft;

    void Start () {
        timeLeft = dialogs.timeToCompleteLevels[Application.loadedLevel];
        isTimeOver = false;
    }

    void Update () {
        if (isGamePaused || isTimeOver)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f)
        {
            timeLeft = 0f;
            isTimeOver = true;
            dialogs.Dia_TimesUp();
        }
    }
}
