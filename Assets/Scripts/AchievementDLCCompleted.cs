/*
 * Two achievements for chapter 1 of the NileChaos episode: one reports the percentage of levels
 * completed in an unbroken run from the chapter's first level, the other the percentage of levels
 * with gold. Both report nothing when the current profile holds no entry for that episode.
 */
using UnityEngine;
public class AchievementDLCCompleted : Achievement
{
	public AchievementDLCCompleted ()
	{
		ID = AchievementID.DLCCompleted;
	}
	
	public override void ReportProgress ()
	{

        // Without this episode in the profile, ReportAchievement is not called at all.
        if(SaveGameGlobals.Instance.CurrentProfile.Episodes.ContainsKey(ConfigSwitcher.BuildConfig.NileChaosProductIdentifier))
        {
            int[] chapterMinMax = ProgressManager.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].GetChapterMinMax ( 1);
            int min = chapterMinMax [0];
            int max = chapterMinMax [1];
            float episodeTotalLevels = max - min + 1;
            int[] completed = SaveGameGlobals.Instance.CurrentProfile.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].LevelCompleted;
            bool done = true;
            int index = min;

            // Break runs before the increment, so index ends at the first incomplete level, or at
            // max + 1 when all are done.
            for (; done && index <= max; index++)
            {
                if (completed [index] == 0)
                {
                    done = false;
                }
                else
                    continue;
                break;
            }

		    float lastCompleted = index - 1;
		    // With min 0, max 14 and levels 0 to 5 done, index is 6, giving 6 of 15 levels, 40
		    // percent.
		    float completedCount = lastCompleted - min + 1;
		    float rightPercent = completedCount / episodeTotalLevels * 100;

		    AchievementManager.Instance ().ReportAchievement (ID, rightPercent);
        }
	}
}

public class AchievementDLCGold : Achievement
{
	public AchievementDLCGold ()
	{
		ID = AchievementID.DLCGold;
	}
	
	public override void ReportProgress()
	{
        if(SaveGameGlobals.Instance.CurrentProfile.Episodes.ContainsKey(ConfigSwitcher.BuildConfig.NileChaosProductIdentifier))
        {
		    int[] chapterMinMax = ProgressManager.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].GetChapterMinMax(1);
		
		    int min = chapterMinMax[0];
		    int max = chapterMinMax[1];
		
		    float episodeTotalLevels = max - min + 1;
		
		    int[] gold = SaveGameGlobals.Instance.CurrentProfile.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].Gold;
		
		    int index = min;
		    float goldCollected = 0;
		
		    // Unlike the completion count, every level in the range counts, gaps included; only a
		    // value of 1 marks gold.
		    for (; index <= max; index++)
		    {
			    if (gold[index] == 1)
			    {
				    goldCollected++;
			    }
		    }
		
		    float rightPercent = goldCollected / episodeTotalLevels * 100;
		    AchievementManager.Instance().ReportAchievement(ID, rightPercent);
        }
	}
}
