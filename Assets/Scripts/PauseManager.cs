using UnityEngine;

/// <summary>
/// Pauses the level being played (the Android back key, see LevelLoader): game time stops, the
/// sounds on AudioPause objects and the tutorial hints pause, and clicks on the level are ignored.
/// </summary>
public class PauseManager
{
    private static PauseManager mInstance;

    private bool mPaused;

    public static PauseManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new PauseManager();
        }
        return mInstance;
    }

    public bool IsPauseActivated()
    {
        return mPaused;
    }

    public void SetPause(bool pause)
    {
        mPaused = pause;
        Time.timeScale = pause ? 0.0f : 1.0f;
        foreach (AudioPause audioPause in Object.FindObjectsOfType(typeof(AudioPause)))
        {
            audioPause.OnMenuPause(pause);
        }
        GameObject tutorial = GameObject.Find("TutorialAnimation");
        if (tutorial != null)
        {
            tutorial.GetComponent<TutorialAnimation>().DoPause(pause);
        }
    }
}
