/*
 * Tracks a player's progress through each game episode by pairing the fixed limits of an episode
 * (EpisodeConstants) with the save data of the current profile's current episode. Init registers
 * the episodes in the static Episodes dictionary and creates CurrentProgress for the default one.
 * It must run before the static level accessors, which forward to CurrentProgress. Progress reads
 * values from SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode, clamped to the episode's
 * limits. On level completion it records best times, completion, gold and the highest level,
 * saving after each change and logging analytics. Creating a Progress switches the profile's
 * current episode when a profile exists, so the save data matches the Progress in use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ProgressManager
{
    /// <summary>
    /// Holds the fixed limits of one episode, registered in Episodes under its ProductIdentifier.
    /// </summary>
    public class EpisodeConstants
    {
        public readonly int MaxLevel;
        public readonly int MaxCinematics;
        public readonly string ProductIdentifier;
        /// <summary>
        /// Each entry is an inclusive {first level, last level} pair, and chapter n sits at index n
        /// - 1.
        /// </summary>
        private readonly int[][] ChaptersMinMax;
        /// <summary>
        /// HighestCinematicPlayable indexes this with the highest completed level, which is clamped
        /// to MaxLevel, so it needs MaxLevel + 1 entries.
        /// </summary>
        public readonly int[] Cinematics;

        public EpisodeConstants(string episodeProductIdentifier, int maxLevel, int maxCinematics, int[][] chaptersMinMax, int[] cinematics)
        {
            MaxLevel = maxLevel;
            MaxCinematics = maxCinematics;
            ProductIdentifier = episodeProductIdentifier;
            ChaptersMinMax = chaptersMinMax;
            Cinematics = cinematics;
        }

        /// <summary>
        /// Scans chapters in order and returns the first range containing level, so 15 gives {13,
        /// 22}. A level in no range gives {0, 0}. A match returns the stored array itself, so
        /// callers must not modify it.
        /// </summary>
        public int[] GetChapterMinMaxOfLevel(int level)
        {
            for (int i = 0; i < ChaptersMinMax.Length; i++)
            {
                int chapterMin = ChaptersMinMax[i][0];
                int chapterMax = ChaptersMinMax[i][1];
                if (chapterMin <= level && level <= chapterMax)
                {
                    return ChaptersMinMax[i];
                }
            }
            return new[] { 0, 0 };
        }

        /// <summary>
        /// chapter is 1-based, so 0, or a number above the chapter count, throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int[] GetChapterMinMax(int chapter)
        {
            return ChaptersMinMax[chapter - 1];
        }

        /// <summary>
        /// Uses the same first-match scan as GetChapterMinMaxOfLevel but returns the 1-based
        /// chapter number, so level 23 gives 3. It returns -1 when no range holds the level.
        /// </summary>
        public int GetChapterOfLevel(int level)
        {
            for (int i = 0; i < ChaptersMinMax.Length; i++)
            {
                int chapterMin = ChaptersMinMax[i][0];
                int chapterMax = ChaptersMinMax[i][1];
                if (chapterMin <= level && level <= chapterMax)
                {
                    return i + 1;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Binds one EpisodeConstants to the current profile's save data. The instance properties read
    /// SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode, so a profile must be set before they
    /// are used.
    /// </summary>
    public class Progress
    {
        public readonly EpisodeConstants episode;

        public Progress(EpisodeConstants episode)
        {
            this.episode = episode;
            // Without a profile the constructor only stores the episode and leaves the save data
            // alone.
            if (SaveGameGlobals.Instance.CurrentProfile != null)
            {
                SaveGameGlobals.Instance.CurrentProfile.SetCurrentEpisode(episode.ProductIdentifier);
            }
        }

        /// <summary>
        /// Mathf.Min keeps saved values inside this episode, so a saved 45 with MaxLevel 40 reads
        /// as 40.
        /// </summary>
        public int HighestLevelCompleted
        {
            get
            {
                return Mathf.Min(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestLevelCompleted, episode.MaxLevel);
            }
        }

        public bool WoldmapTravelCompleted
        {
            get
            {
                return SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.WoldmapTravelCompleted;
            }
        }

        public int LastLevelPlayed
        {
            get
            {
                return Mathf.Min(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelPlayed, episode.MaxLevel);
            }
        }

        public bool LastLevelGoldJustUnlocked
        {
            get
            {
                return SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelGoldJustUnlocked;
            }
        }

        /// <summary>
        /// Uses the same clamp as HighestLevelCompleted, against MaxCinematics.
        /// </summary>
        public int HighestCinematicPlayed
        {
            get
            {
                return Mathf.Min(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestCinematicPlayed, episode.MaxCinematics);
            }
        }

        /// <summary>
        /// Static, so it reads the profile's current episode rather than this instance's episode.
        /// level indexes the 100-entry save array directly.
        /// </summary>
        public static bool IsLevelCompleted(int level)
        {
            return SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LevelCompleted[level] == 1;
        }

        public static bool IsLevelNeverSeenOnWorldMap(int level)
        {
            return SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LevelSeenOnWorldMap[level] == 0;
        }

        /// <summary>
        /// Records one completion and returns true only when it raises the highest completed level
        /// to the last level of a chapter. With highest 11, finishing 12 (chapter {1, 12}) returns
        /// true. Replays, and episodes already finished, return false.
        /// </summary>
        public bool OnLevelCompletedLevel(int level, int levelTime)
        {
            if (level == ConfigSwitcher.WIP.FreemiumRateLevel && SaveGameGlobals.Instance.isFreemium == 1)
            {
                RatingPromptLauncher.ShowPromptRatingOnNextWorldMap = true;
            }

            Hashtable hash = new Hashtable();
            // Groups the time into buckets of 30 for analytics: 95 gives 3, and anything above 900
            // is capped at bucket 30.
            int levelTimeTemp = levelTime / 30;

            if (levelTime > 900)
            {
                levelTimeTemp = 30;
            }

            hash.Add("TIME", levelTimeTemp);
            FlurryLibBinding.LogEventWithParameters("LEVEL_TIME_" + level, hash);
            MetricsManagerScript.Trigger(Metrics.Float.LEVEL_COMPLETE_TIME, levelTime, level);

            if (!ScenarioManager.SkippedOnce)
            {
                FlurryLibBinding.LogEvent("FULL_SCENARIO_WATCHED");
                MetricsManagerScript.Trigger(Metrics.Event.FULL_SCENARIO_WATCHED);
            }


            // A stored time of 0 means there is no time yet, so the first time is stored. After
            // that, only an equal or faster time replaces it.
            if (levelTime <= SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.levelTime[level] || SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.levelTime[level] == 0)
            {

                // The beat-time achievement fires only when an earlier time existed, not on the
                // first clear.
                if (SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.levelTime[level] != 0)
                {
                    AchievementManager.Instance().EventOnBeatTime();
                }

                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.levelTime[level] = levelTime;
            }

            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LevelCompleted[level] = 1;
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();


            // Checked on every completion, replays included.
            CheckFacebookPost(level);

            // HighestLevelCompleted here is still the old, clamped value, and levels beyond
            // MaxLevel never advance progress.
            if (level > HighestLevelCompleted && level <= episode.MaxLevel)
            {
                // log event
                FlurryLibBinding.LogEvent("LEVEL_PROGRESSION");
                MetricsManagerScript.Trigger(Metrics.Event.PROGRESSION);

                int previousHighestLevelCompleted = SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestLevelCompleted;
                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestLevelCompleted = level;
                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();

                // Uses the unclamped saved value, read before the overwrite above.
                if (previousHighestLevelCompleted >= episode.MaxLevel)
                {
                    // Let's not unlock again if already done
                    return false;
                }

                // Reaching a chapter's end for the first time is the only case that makes this
                // method return true.
                int endChapter = episode.GetChapterMinMaxOfLevel(level)[1];
                if (level == endChapter)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs only for the content whose SaveGameIndex is 0, and skips the level equal to
        /// ConfigSwitcher.MaxLevel. For a chapter's last level whose FacebookPostSent flag (indexed
        /// by 1-based chapter) is false, it saves that level and spawns the "FacebookPost" prefab.
        /// It does not set FacebookPostSent itself.
        /// </summary>
        private void CheckFacebookPost(int level)
        {
            // sorry about the freemium special case ...
            if (EpisodesManager.Instance.SelectedContent.SaveGameIndex != 0 || level == ConfigSwitcher.MaxLevel)
            {
                return;
            }

            int endChapter = episode.GetChapterMinMaxOfLevel(level)[1];
            if (level == endChapter && !SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostSent[episode.GetChapterOfLevel(level)])
            {
                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostLevel = level;
                SaveGameGlobals.Instance.Save();

                Object.Instantiate(AssetLoader.Load<Object>("FacebookPost"));
            }
        }

        /// <summary>
        /// Compares the raw saved value, so a saved highest above MaxLevel does not count as
        /// completed.
        /// </summary>
        public bool EpisodeCompleted()
        {
            return episode.MaxLevel == SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestLevelCompleted;
        }

        /// <summary>
        /// Returns true only for the first gold on a level. That first gold also sets
        /// LastLevelGoldJustUnlocked and saves.
        /// </summary>
        public bool OnLevelCompletedGold(int level, bool gold)
        {
            if (gold)
            {
                bool firstTime = (SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Gold[level] == 0 ? true : false);
                if (firstTime)
                {
                    SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Gold[level] = 1;
                    SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelGoldJustUnlocked = true;
                    SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();
                    return true;
                }
            }
            return false;
        }

        public static bool IsLevelWonWithGold(int level)
        {
            return SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Gold[level] == 1;
        }

        /// <summary>
        /// Moves the saved highest cinematic only forward and within MaxCinematics, so replaying an
        /// earlier cinematic changes nothing.
        /// </summary>
        public void OnCinematicPlayed(int cinematic)
        {
            if (cinematic > HighestCinematicPlayed && cinematic <= episode.MaxCinematics)
            {
                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestCinematicPlayed = cinematic;
                SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();
            }
        }

        /// <summary>
        /// Cinematics count as played in order, so any number up to the highest played counts.
        /// </summary>
        public bool IsCinematicPlayed(int cinematic)
        {
            return HighestCinematicPlayed >= cinematic;
        }

        /// <summary>
        /// Switches the profile to this episode first so the writes land in its save data. It then
        /// completes every level with gold through the normal path, which also logs analytics and
        /// may spawn Facebook posts.
        /// </summary>
        public void UnlockAll()
        {
            SaveGameGlobals.Instance.CurrentProfile.SetCurrentEpisode(episode.ProductIdentifier);
            UnlockAllLevels();
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestCinematicPlayed = episode.MaxCinematics;
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();
        }

        /// <summary>
        /// Calls go through ProgressManager.CurrentProgress, not through this instance.
        /// </summary>
        private void UnlockAllLevels()
        {
            for (int level = 1; level <= episode.MaxLevel; level++)
            {
                ProgressManager.CurrentProgress.OnLevelCompletedLevel(level, 0);
                ProgressManager.CurrentProgress.OnLevelCompletedGold(level, true);
            }
        }

        /// <summary>
        /// Normally the level after the highest completed, so 5 gives 6. It stays at the highest
        /// completed level when the episode is finished, or when a freemium save has reached
        /// ConfigSwitcher.WIP.LastFreemiumLevel.
        /// </summary>
        public int HighestLevelPlayable
        {
            get
            {
                if (HighestLevelCompleted == episode.MaxLevel || (HighestLevelCompleted >= ConfigSwitcher.WIP.LastFreemiumLevel && SaveGameGlobals.Instance.isFreemium > 0))
                {
                    return HighestLevelCompleted;
                }
                return HighestLevelCompleted + 1;
            }
        }

        /// <summary>
        /// With the default table, highest completed 12 reads index 12, which holds 2, so finishing
        /// the first chapter unlocks the second cinematic.
        /// </summary>
        public int HighestCinematicPlayable
        {
            get
            {
                return episode.Cinematics[HighestLevelCompleted];
            }
        }
    }

    /// <summary>
    /// Maps a product identifier to its episode limits, filled by Init through AddEpisode.
    /// </summary>
    public static Dictionary<string, EpisodeConstants> Episodes = new Dictionary<string, EpisodeConstants>();

    public static string DefaultEpisodeProductIdentifier
    {
        get
        {
            return ConfigSwitcher.BuildConfig.FreemiumProductIdentifier;
        }
    }

    /// <summary>
    /// Set only by SetCurrentEpisodeToDefault and SetCurrentEpisode. It stays null until Init runs,
    /// so the static accessors below throw before then.
    /// </summary>
    public static Progress CurrentProgress
    {
        get;
        private set;
    }

    public static int HighestLevelCompleted
    {
        get
        {
            return CurrentProgress.HighestLevelCompleted;
        }
    }

    public static int LastLevelPlayed
    {
        get
        {
            return CurrentProgress.LastLevelPlayed;
        }
    }

    /// <summary>
    /// Records level completion first, then gold. The returned flag is true only for a first gold,
    /// which also fires the scarab achievement.
    /// </summary>
    public static bool OnLevelCompleted(int level, bool gold, int levelTime)
    {
        CurrentProgress.OnLevelCompletedLevel(level,levelTime);
        AchievementManager.Instance().EventOnLevelCompleted();

        bool firstGold = CurrentProgress.OnLevelCompletedGold(level, gold);
        if(firstGold)
        {
            AchievementManager.Instance().EventOnScarabObtained();
        }
        return firstGold;
    }

    public static int HighestLevelPlayable
    {
        get
        {
            return CurrentProgress.HighestLevelPlayable;
        }
    }

    public static bool WoldmapTravelCompleted
    {
        get
        {
            return CurrentProgress.WoldmapTravelCompleted;
        }
    }

    /// <summary>
    /// Must run before CurrentProgress is used. When ConfigSwitcher.IsPellaRaReviewBuild is set,
    /// the default episode is capped at 12 levels.
    /// </summary>
    public static void Init()
    {
        int maxLevel = ConfigSwitcher.MaxLevel;
        if (ConfigSwitcher.IsPellaRaReviewBuild)
        {
            maxLevel = 12;
        }
        
        // The default episode has 5 cinematics and four chapters, given as inclusive level ranges.
        AddEpisode(new EpisodeConstants(
            DefaultEpisodeProductIdentifier,
            maxLevel,
            5,
            new int[][]{
                new int[] { 1, 12 }, new int[] { 13, 22 }, new int[] { 23, 32 }, new int[] { 32, 40 }
            },
            /*
             * Very important, on index 0, there should be the number of cinematic unlocked BEFORE completing the first level
             */
            new int[]{
                1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 
                2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 
                3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 
                4, 4, 4, 4, 4, 4, 4, 4, 
                5, 5, 5, 5, 5
            }));

        // The second episode has 15 levels in one chapter and no cinematics. Its 16 zeroed entries
        // cover Cinematics indices 0 to 15.
        AddEpisode(new EpisodeConstants(
            ConfigSwitcher.BuildConfig.NileChaosProductIdentifier,
            15,
            0,
            new int[][]{
                new int[] { 1, 15 }
            },
            new int[16]));
    
        // Episodes must be registered first, because this looks the default up in Episodes.
        SetCurrentEpisodeToDefault();
    }

    /// <summary>
    /// A duplicate identifier keeps the first registration and only logs a warning.
    /// </summary>
    public static void AddEpisode(EpisodeConstants episode)
    {
        if (Episodes.ContainsKey(episode.ProductIdentifier))
        {
            Debug.LogWarning("Episode constants added twice.");
        }
        else
        {
            Episodes.Add(episode.ProductIdentifier, episode);
        }
    }

    /// <summary>
    /// Marks DLC slots 0 and 1 as purchased. For every profile and every registered episode, it
    /// writes maxed progress straight into the save data: every level seen, and a time of 5999 for
    /// each level without one. LevelCompleted and Gold are not touched here. Each profile is left
    /// on whichever episode the loop visits last.
    /// </summary>
    public static void UnlockAll()
    {
        SaveGameGlobals.Instance.DLCPurchased[0] = 1;
        SaveGameGlobals.Instance.DLCPurchased[1] = 1;
        
        foreach (KeyValuePair<int, SaveGameProfile> keyValue in SaveGameGlobals.Instance.Profiles)
        {
            foreach (KeyValuePair<string, EpisodeConstants> episodeEntry in ProgressManager.Episodes)
            {
                keyValue.Value.SetCurrentEpisode(episodeEntry.Value.ProductIdentifier);

                keyValue.Value.CurrentEpisode.HighestLevelCompleted = episodeEntry.Value.MaxLevel;
                keyValue.Value.CurrentEpisode.HighestCinematicPlayed = episodeEntry.Value.MaxCinematics;
                keyValue.Value.CurrentEpisode.LastLevelPlayed = 1;
                for (int i = 0; i < keyValue.Value.CurrentEpisode.LevelSeenOnWorldMap.Length; i++)
                {
                    keyValue.Value.CurrentEpisode.LevelSeenOnWorldMap[i] = 1;
                }
                for (int i = 0; i < keyValue.Value.CurrentEpisode.levelTime.Length; i++)
                {
                    if (keyValue.Value.CurrentEpisode.levelTime[i] == 0)
                    {
                        keyValue.Value.CurrentEpisode.levelTime[i] = 5999;
                    }

                }
                keyValue.Value.CurrentEpisode.Save();
            }
            keyValue.Value.Save();
        }
        SaveGameGlobals.Instance.Save();
    }

    public static void SetCurrentEpisodeToDefault()
    {
		// Throws KeyNotFoundException if Init has not registered the default episode.
		EpisodeConstants episode = Episodes[DefaultEpisodeProductIdentifier];
        CurrentProgress = new Progress(episode);
    }

    /// <summary>
    /// An unknown name only logs, and CurrentProgress keeps its previous episode.
    /// </summary>
    public static void SetCurrentEpisode(string episodeName)
    {
        if (Episodes.ContainsKey(episodeName))
        {
            EpisodeConstants episode = Episodes[episodeName];
            CurrentProgress = new Progress(episode);
        }
        else
        {
            Debug.Log(episodeName + " does not exist in progress manager.");
        }
    }

    /// <summary>
    /// Always measures the default episode, whatever episode the profile has current, and a null
    /// profile gives 0. For example, 20 of 40 levels gives 50.
    /// </summary>
    public static float GetProfileProgressPercent(SaveGameProfile saveGameProfile)
    {
        if (saveGameProfile == null)
        {
            return 0;
        }
        SaveGameProfileEpisode episode = saveGameProfile.Episodes[DefaultEpisodeProductIdentifier];
        // The share of the default episode's levels, 100 at most.
        return Mathf.Min(episode.HighestLevelCompleted * 100f / Episodes[DefaultEpisodeProductIdentifier].MaxLevel, 100f);
    }

    /// <summary>
    /// Switches the profile's current episode to the chosen content as a side effect. The percent
    /// is floored and returned as text, so 7 of 15 levels gives "46".
    /// </summary>
    public static string GetEpisodePercent(SaveGameProfile profile, int contentIndex)
    {
        string productIdentifier = EpisodesManager.Instance.ContentList[contentIndex].ProductIdentifier;
        profile.SetCurrentEpisode(productIdentifier);

		float currentProgress = profile.CurrentEpisode.HighestLevelCompleted;
		float max = Episodes[productIdentifier].MaxLevel;

        return Mathf.Floor((currentProgress / max) * 100).ToString();
    }
}
