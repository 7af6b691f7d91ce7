using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What LoadLevelHelper hands on to the LoadingScreen scene: the scene to load next, the objects
/// to wait for and which screen to show. It lives on the "LoadingScreenParams" object, kept across
/// the load until the loading screen is done with it.
/// </summary>
public class LoadingScreenParams : MonoBehaviour
{
    public string NextLevel;
    public IList<LoadingScreenWaitableObject> WaitableObjectsList;
    public bool isLevelLoader;
    public bool loadDefaultTexture;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
