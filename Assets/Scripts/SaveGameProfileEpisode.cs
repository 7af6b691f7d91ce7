/*
 * Holds the saved progress of one episode for one profile, stored through WSPlayerPrefs under
 * profile + "/Episodes/" + episode and loaded as soon as it is constructed. InitValues sets the
 * defaults for a fresh record. OnProfileNameChanged moves the stored data when a profile is
 * renamed.
 */
using UnityEngine;

public class SaveGameProfileEpisode : SavableData
{

    public int HighestLevelCompleted;
    public int HighestCinematicPlayed;
    public bool WoldmapTravelCompleted;
    public int LastLevelPlayed = 1;
    public bool WorldmapTutorialPlayed;
    /// <summary>
    /// The 100-entry per-level arrays are indexed by level number, with 1 meaning set and 0 unset.
    /// levelTime uses 0 for no time yet.
    /// </summary>
    public int[] LevelCompleted = new int[100];
    public int[] LevelSeenOnWorldMap = new int[100];
    public int[] Gold = new int[100];
    public bool LastLevelGoldJustUnlocked;
    public bool PyramidAlreadyUnlocked;
    public int[] levelTime = new int[100];
    /// <summary>
    /// Indexed by 1-based chapter number, as CheckFacebookPost reads it.
    /// </summary>
    public bool[] FacebookPostSent = new bool[5];
    public int FacebookPostLevel = 1;

    public SaveGameProfileEpisode(string profile, string episode)
        : base(new WSPlayerPrefs(profile + "/Episodes/" + episode, new byte[]{0x00, 0x00, 0x00, 0x00, 0x00,
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00}))
    {
        Load();
    }

    protected override void InitValues()
    {
        HighestLevelCompleted = 0;
        HighestCinematicPlayed = 0;
        WoldmapTravelCompleted = false;
        LastLevelPlayed = 1;
        WorldmapTutorialPlayed = false;
        LastLevelGoldJustUnlocked = false;
        PyramidAlreadyUnlocked = false;
        FacebookPostLevel = 1;

        for (int i = 0; i < LevelCompleted.Length; i++)
        {
            LevelCompleted[i] = 0;
        }

        for (int i = 0; i < LevelSeenOnWorldMap.Length; i++)
        {
            LevelSeenOnWorldMap[i] = 0;
        }

        for (int i = 0; i < Gold.Length; i++)
        {
            Gold[i] = 0;
        }

        for (int i = 0; i < levelTime.Length; i++)
        {
            levelTime[i] = 0;
        }

        for (int i = 0; i < FacebookPostSent.Length; i++)
        {
            FacebookPostSent[i] = false;
        }
    }


    /// <summary>
    /// Counts entries equal to 1, which are the levels won with gold.
    /// </summary>
    public int GetGoldCount()
    {
        int goldCount = 0;

        for (int i = 0; i < Gold.Length; i++)
        {
            if (Gold[i] == 1)
            {
                goldCount++;
            }
        }

        return goldCount;
    }

    public void OnProfileNameChanged(string newName, string episode)
    {
        Preferences.Move(newName + "/Episodes/" + episode);
    }

}
