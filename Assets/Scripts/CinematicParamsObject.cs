using UnityEngine;

/// <summary>
/// Carries the cinematic to play from PlayCinematic to the Cinematique scene. It lives on the
/// "CinematicParamObject" object, kept across scene loads until the cinematic is over; while it
/// exists, LoadingTimer keeps the loading screen short.
/// </summary>
public class CinematicParamsObject : MonoBehaviour
{
    public int cinematicIndex;
    /// <summary>
    /// Name of the scene object the cinematic prefab is attached to.
    /// </summary>
    public string AttachToName;
    public string AssetToLoad;
    public string SubtitleAsset;
    public string SoundAsset;
    public CinematicLoader.LoadWorldMap onAnimationFinished;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Reuses the "CinematicParamObject" object if one exists.
    /// </summary>
    public static CinematicParamsObject GetOrCreate()
    {
        GameObject paramsObject = GameObject.Find("CinematicParamObject");

        if (paramsObject == null)
        {
            paramsObject = new GameObject("CinematicParamObject");
            paramsObject.AddComponent<CinematicParamsObject>();
        }

        return paramsObject.GetComponent<CinematicParamsObject>();
    }
}
