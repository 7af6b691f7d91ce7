/// <summary>
/// Tells the world map and the menus what changed since the player last left for a level or a
/// cinematic: a level not yet seen on the world map, or the episode's last cinematic unlocked.
/// </summary>
public class WorldMapPageHandler
{
    private static WorldMapPageHandler mInstance;

    /// <summary>
    /// The highest cinematic playable when UpdateCinematicUnlockValue was last called.
    /// </summary>
    private int mCinematicUnlockValue;

    public static WorldMapPageHandler Instance()
    {
        if (mInstance == null)
        {
            mInstance = new WorldMapPageHandler();
        }
        return mInstance;
    }

    public void UpdateCinematicUnlockValue()
    {
        mCinematicUnlockValue = ProgressManager.CurrentProgress.HighestCinematicPlayable;
    }

    /// <summary>
    /// True when the episode's last cinematic became playable since the last update.
    /// </summary>
    public bool IsLastCinematicJustUnlocked()
    {
        int maxCinematics = ProgressManager.CurrentProgress.episode.MaxCinematics;
        return ProgressManager.CurrentProgress.HighestCinematicPlayable == maxCinematics && mCinematicUnlockValue < maxCinematics;
    }

    /// <summary>
    /// True once for the highest playable level: it is then saved as seen on the world map.
    /// </summary>
    public bool IsNewLevelJustUnlocked()
    {
        int level = ProgressManager.HighestLevelPlayable;
        if (!ProgressManager.Progress.IsLevelNeverSeenOnWorldMap(level))
        {
            return false;
        }
        SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LevelSeenOnWorldMap[level] = 1;
        SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();
        return true;
    }
}
