using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The LevelLoader scene's loader and the rules of the level being played. Once the
/// BuildingsInfoLoader on its object has read the buildings, it loads the level of
/// ParamsObject.mLevelToLoad from Levels/Level{N}: a config whose LEVEL section holds one section a
/// level element, named after its TYPE (STARTINGRESOURCES, BACKGROUND, BUILDING, DECORS,
/// DECORS_ANIM, WAYPOINT, CONNECTION, OBJECTIVE), with the element's keys; each is handed to
/// LevelElementFactory as a table of its values' texts. It then bakes the background and starts the
/// HUD and the level's scenario. While the level plays, it runs the level timer and the scenario,
/// pauses on the back key, and when every objective is met records the level won (with gold if the time was not over) and leaves
/// through EpisodeInit, which plays a newly unlocked cinematic and opens the meta goal when gold was just won. A level left
/// unfinished (the HUD's menu button, the application paused or quit) is saved in the profile (SavedGame), and a continued
/// game puts it back in place of the level's buildings.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    public static LevelLoader Instance;

    /// <summary>
    /// Seconds between the level won and leaving it.
    /// </summary>
    private const float EndDelay = 3.0f;

    private int mLevel;

    /// <summary>
    /// True once the level is in place, and so can be saved.
    /// </summary>
    private bool mLoaded;

    private void Awake()
    {
        Instance = this;
        mLevel = LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad;
    }

    public int GetCurrentLevel()
    {
        return mLevel;
    }

    private void BuildingsInfoLoaderCompleted()
    {
        RouteEngine.OnLevelWasLoaded(mLevel);
        CharacterManager.OnLevelWasLoaded(mLevel);
        ObjectiveManager.OnLevelWasLoaded(mLevel);
        BuildingManager.OnLevelWasLoaded(mLevel);
        ZManager.OnLevelWasLoaded(mLevel);
        RayCasterManager.OnLevelWasLoaded(mLevel);
        ResourceManager.OnLevelWasLoaded(mLevel);
        EclipseHandler.OnLevelWasLoaded(mLevel);
        LevelElementFactory.ResetFactory();

        foreach (Hashtable element in ReadLevel(AssetLoader.Load<TextAsset>("Levels/Level" + mLevel)))
        {
            LevelElementFactory.CreateLevelElement(element);
        }
        if (LoadLevelHelper.GetOrCreateParamObject().mContinueGame && !ConfigSwitcher.IsSerializationDisabled && SaveGameGlobals.Instance.CurrentProfile.IsValidResume)
        {
            SavedGame.Restore(SaveGameGlobals.Instance.CurrentProfile.GameSaved);
        }
        mLoaded = true;

        BackgroundBaker baker = (BackgroundBaker)FindObjectOfType(typeof(BackgroundBaker));
        foreach (LevelElementFactory.DecorElement decor in LevelElementFactory.DecorElements)
        {
            if (!baker.mDecorNames.Contains(decor.spriteInfo.ManagerInfo.materialName))
            {
                baker.mDecorNames.Add(decor.spriteInfo.ManagerInfo.materialName);
            }
        }
        baker.OnDecorsLoaded(baker.mDecorNames);

        ((ResourceGUI)FindObjectOfType(typeof(ResourceGUI))).Init();
        ScenarioManager.ResetScenario();
    }

    /// <summary>
    /// The elements of a level config, in their order.
    /// </summary>
    public static List<Hashtable> ReadLevel(TextAsset level)
    {
        List<Hashtable> elements = new List<Hashtable>();
        Hashtable element = null;
        foreach (Node node in ConfigManager.getConfig(level))
        {
            if (node is BeginSectionNode && node.name != "LEVEL")
            {
                element = new Hashtable();
                element["TYPE"] = node.name;
                elements.Add(element);
            }
            else if (node is ValueNode && element != null)
            {
                element[node.name] = ((ValueNode)node).value;
            }
        }
        return elements;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseManager.Instance().SetPause(!PauseManager.Instance().IsPauseActivated());
        }
        ResourceManager.Instance().UpdateTime(Time.deltaTime);
        ScenarioManager.Update();

        List<Objective> objectives = ObjectiveManager.GetObjectives();
        if (!ObjectiveManager.LevelCompleted && objectives.Count > 0 && objectives.TrueForAll(objective => objective.IsCompleted()))
        {
            OnLevelWon();
        }
    }

    /// <summary>
    /// Saves the level in the profile, unless it is won or not in place yet.
    /// </summary>
    public void SaveGame()
    {
        if (mLoaded && !ObjectiveManager.LevelCompleted && !ConfigSwitcher.IsSerializationDisabled)
        {
            SavedGame.Save(GetEpisodeLevel());
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SaveGame();
        }
    }

    private void OnApplicationQuit()
    {
        SaveGame();
    }

    /// <summary>
    /// The save counts the levels of each episode from 1: level 41 is the add-on's first.
    /// </summary>
    private int GetEpisodeLevel()
    {
        return mLevel > ConfigSwitcher.MaxLevel ? mLevel - ConfigSwitcher.MaxLevel : mLevel;
    }

    private void OnLevelWon()
    {
        ObjectiveManager.LevelCompleted = true;
        ResourceManager resources = ResourceManager.Instance();
        int time = resources.GetElapsedSeconds();
        bool gold = resources.GetProgress() < 1.0f;
        if (gold)
        {
            ((ResourceGUI)FindObjectOfType(typeof(ResourceGUI))).StartWonWithGoldAnimation();
            AchievementManager.Instance().EventOnGotGold(time, resources.GetLevelTime());
        }
        ProgressManager.OnLevelCompleted(GetEpisodeLevel(), gold, time);
        SavedGame.End();
        AchievementManager.Instance().SaveAchievementsToProfile();
        StartCoroutine(LeaveLevel());
    }

    private IEnumerator LeaveLevel()
    {
        yield return new WaitForSeconds(EndDelay);
        LoadLevelHelper.LoadWorldMap();
    }
}
