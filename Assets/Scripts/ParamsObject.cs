using UnityEngine;

/// <summary>
/// Carries the requests of one scene to the next (which level, which menu, how the game is
/// entered). It lives on the "ParamObject" object, which is kept across scene loads.
/// </summary>
public class ParamsObject : MonoBehaviour
{
    public int mLevelToLoad;
    public string mMenuToLoad;
    public string mSceneToLoad;
    public bool mContinueGame;
    public bool mGameFinished;
    public bool mCameFromWorldMap;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
