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
        GameObject obj = GameObject.Find("CinematicParamObject");

        if (obj == null)
        {
            obj = new GameObject("CinematicParamObject");
            obj.AddComponent<CinematicParamsObject>();
        }

        return obj.GetComponent<CinematicParamsObject>();
    }
}
