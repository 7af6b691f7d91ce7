using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * This class takes care of the loading behind the scene. There are few cleaning up to do so that Unity properly clean up memory.
 */
public class LoadLevelHelper
{
    /// <summary>
    /// Set just before Application.LoadLevel, one end of frame after the request.
    /// </summary>
    public static string LoadedLevelName { get; private set; }

    /// <summary>
    /// Loads a specific level using an old ParamsObject class. This should not be used.
    /// </summary>
    public static void LoadLevel(int level)
    {
        ParamsObject param = GetOrCreateParamObject();

        // The index goes through the "LevelLoader" scene, which reads it from the ParamsObject.
        param.mLevelToLoad = level;

        LoadLevel("LevelLoader");
    }

    /// <summary>
    /// Loads a new level.  This will directly change scene
    /// </summary>
    public static void LoadLevel(string levelName)
    {
        ResetManagers();
        DoLoadLevel(levelName);
    }

    /// <summary>
    /// Loads a new level. This will put a LoadingScreen in between the two scenes.
    /// </summary>
    /// <param name="levelName">Level to load after loadingscreen</param>
    /// <param name="waitableObjects">Objects the LoadingScreen will wait for before continuing.</param>
	/// <param name="loadDefaultTextures">Load default textures? If false, will only load a color screen instead</param>
    public static void LoadLevel(string levelName, IList<LoadingScreenWaitableObject> waitableObjects, bool loadDefaultTextures)
    {
        ResetManagers();

        LoadingScreenParams param = CreateLoadingScreenParam();
        // The music fades over 0.25 s while the loading screen takes over.
        AudioManager.FadeOutBGM(0.250f);

        param.NextLevel = levelName;
        param.WaitableObjectsList = waitableObjects;
        // True only for the exact name "LevelLoader".
        param.isLevelLoader = levelName == "LevelLoader";
        param.loadDefaultTexture = loadDefaultTextures;
        
        DoLoadLevel("LoadingScreen");
    }

    /// <summary>
    /// Every scene change through this helper resets these managers first, passing -1.
    /// </summary>
    private static void ResetManagers()
    {
        RouteEngine.OnLevelWasLoaded(-1);
        CharacterManager.OnLevelWasLoaded(-1);
        ObjectiveManager.OnLevelWasLoaded(-1);
        BuildingManager.OnLevelWasLoaded(-1);
		ZManager.OnLevelWasLoaded (-1);
        SpriteSet.OnLevelWasLoaded(-1);
        RayCasterManager.OnLevelWasLoaded(-1);
        AudioManager.OnLevelWasLoaded(-1);
    }

    public static ParamsObject GetOrCreateParamObject()
    {
        // Reuses an object named "ParamObject" if one exists. If it lacks a ParamsObject, null is
        // returned.
        GameObject paramObject = GameObject.Find("ParamObject");

        if (paramObject == null)
        {
            paramObject = new GameObject("ParamObject");
            paramObject.AddComponent<ParamsObject>();
        }

        return paramObject.GetComponent<ParamsObject>();
    }

    /// <summary>
    /// Create a new LoadingScreenParams instance.
    /// </summary>
    public static LoadingScreenParams CreateLoadingScreenParam()
    {
        // Creates a new object on every call and never reuses an earlier one.
        GameObject paramsObject = new GameObject("LoadingScreenParams");

        return paramsObject.AddComponent<LoadingScreenParams>();
    }
	
	public static void LoadWorldMap()
	{
		ResetManagers();
		// Only the world-map path unloads unused assets before changing scene.
		Resources.UnloadUnusedAssets();

		DoLoadLevel("EpisodeInit");
	}

    public static void LoadNonEpisodeLevel(string levelName)
    {
        ResetManagers();
        DoLoadLevel(levelName);
    }

    public static void PlayCinematic(int cinematic)
    {
        Debug.Log("Playing Cinematic");
        CinematicParamsObject param = CinematicParamsObject.GetOrCreate();
        param.cinematicIndex = cinematic;
        param.AttachToName = "Camera_globale";

        string[] textureNames = new string[]{
                                        "Cinematics/Cinematique1",
                                        "Cinematics/Cinematique2",
                                        "Cinematics/Cinematique3",
                                        "Cinematics/Cinematique4",
                                        "Cinematics/Cinematique5",
        };
        // The index is 1-based: 1 gives Cinematique1. 0 or anything above 5 throws.
        string textureName = textureNames[cinematic - 1];
        string subtitleName = "Cinematics/Subtitles/" + cinematic;
        string audioName = "PR_cine-" + cinematic;
        // If the prefab fails to load, the first cinematic's texture, subtitles and sound are
        // used.
        if (AssetLoader.Load<GameObject>(textureName) != null)
        {
            param.AssetToLoad = textureName;
            param.SubtitleAsset = subtitleName;
            param.SoundAsset = audioName;
        }
        else
        {
            param.AssetToLoad = "Cinematics/Cinematique1";
            param.SubtitleAsset = "Cinematics/Subtitles/1";
            param.SoundAsset = "PR_cine-1";
        }
        // The waitlist is empty and no default textures are loaded, so the loading screen shows a
        // colour screen.
        IList<LoadingScreenWaitableObject> waitlist = new List<LoadingScreenWaitableObject>();
        param.onAnimationFinished = new CinematicLoader.LoadWorldMap();
        LoadLevel("Cinematique", waitlist, false);
    }

    private static void DoLoadLevel(string level)
    {
        // The coroutine runs on the ParamsObject, because this class is not a MonoBehaviour.
        GetOrCreateParamObject().StartCoroutine(CleanAndLoadLevel(level));
    }

    private static IEnumerator CleanAndLoadLevel( string level)
    {
        // Resumes after the frame has rendered. Only then is SpriteSet cleared and the scene
        // changed.
        yield return new WaitForEndOfFrame();

        SpriteSet.Clear();

        LoadedLevelName = level;

        Application.LoadLevel(level);
    }
}
