using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The LoadingScreen scene's driver. It reads the LoadingScreenParams handed on from the previous
/// scene, shows the default textures or the plain colour screen, and once every waitable object
/// (those handed on and the scene's own, such as LoadingTimer's) is done, loads NextLevel.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    /// <summary>
    /// Set in the scene: the loading art, the colour screen and the scene's own waitable objects.
    /// </summary>
    public GameObject DefaultTextures;
    public GameObject ColorScreen;
    public LoadingScreenWaitableObject[] WaitableObjects;

    private LoadingScreenParams mParams;
    private List<LoadingScreenWaitableObject> mWaitables = new List<LoadingScreenWaitableObject>();
    private bool mDone;

    void Start()
    {
        mParams = GameObject.Find("LoadingScreenParams").GetComponent<LoadingScreenParams>();

        DefaultTextures.SetActive(mParams.loadDefaultTexture);
        ColorScreen.SetActive(!mParams.loadDefaultTexture);

        if (mParams.WaitableObjectsList != null)
        {
            mWaitables.AddRange(mParams.WaitableObjectsList);
        }
        mWaitables.AddRange(WaitableObjects);
    }

    void Update()
    {
        if (mDone)
        {
            return;
        }

        foreach (LoadingScreenWaitableObject waitable in mWaitables)
        {
            if (!waitable.IsDoneLoading())
            {
                return;
            }
        }

        // Loads once; the params are dropped so that the next loading screen finds its own.
        mDone = true;
        Destroy(mParams.gameObject);
        LoadLevelHelper.LoadLevel(mParams.NextLevel);
    }

    /// <summary>
    /// The mean progress of the waitable objects, on the scale they report (LoadingTimer gives a
    /// percent, 100 once done).
    /// </summary>
    public float GetProgress()
    {
        if (mWaitables.Count == 0)
        {
            return 0.0f;
        }

        float progress = 0.0f;
        foreach (LoadingScreenWaitableObject waitable in mWaitables)
        {
            progress += waitable.GetProgress();
        }
        return progress / mWaitables.Count;
    }
}
