/*
 * On start, submits a Game Center leaderboard score for each of chapters 1 to 4 of the default
 * episode and for chapter 1 of the NileChaos episode under board CHAP_5. A score is the sum of
 * level times, reported only when every level of the chapter is completed; board IDs are CHAP_
 * plus the chapter number plus the build's achievement suffix.
 */
using UnityEngine;

public class LeaderboardUpdater : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		for(int i=1;i<=4;i++)
		{
		 	if(ConfigSwitcher.IsShowingGameCenterDebug)
				Debug.Log("updating leaderboard for chapter : "+i);
			UpdateLeaderboard(i);
		}

		UpdateDLCLeaderboard ();
	
	}
	
	private void UpdateLeaderboard(int chapter)
	{
		int[] chapterMinMax = ProgressManager.Episodes [ProgressManager.DefaultEpisodeProductIdentifier].GetChapterMinMax(chapter);
		
		int min = chapterMinMax[0];
		int max = chapterMinMax[1];
		
		float episodeTotalLevels = max - min + 1;
		
		int[] completed = SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier].LevelCompleted;

		int[] time = SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier].levelTime;
		
		bool done = true;
		int index = min;
		int timeLost = 0;
		
		// Break stops before the increment, so index is the first incomplete level; times are
		// summed only across the unbroken completed run.
		for (; done && index <= max; index++)
		{
			if (completed[index] == 0)
			{
				done = false;
				break;
			}
			else
			{	
				timeLost+=time[index];
			}
		}
		
		float totalCompleted = index - 1;
		float testAmount = totalCompleted - min + 1;
		// A ratio of equal whole numbers is exactly 1, so the equality holds only when all levels
		// passed: with min 0, max 9 and all done, index is 10, giving 10 / 10.
		float rightPercent = testAmount / episodeTotalLevels;
		if(rightPercent == 1)
		{
            if(ConfigSwitcher.IsShowingGameCenterDebug)
				Debug.Log("Reporting Leaderboard score : "+timeLost +" for chapter "+chapter);
			GameCenterBinding.reportScore(timeLost,"CHAP_"+chapter+ConfigSwitcher.BuildConfig.AchievementSuffix);
		}
	}

	private void UpdateDLCLeaderboard()
	{
        // No DLC score is sent when the profile lacks the NileChaos episode.
        if(SaveGameGlobals.Instance.CurrentProfile.Episodes.ContainsKey(ConfigSwitcher.BuildConfig.NileChaosProductIdentifier))
        {
            int[] chapterMinMax = ProgressManager.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].GetChapterMinMax(1);

            int min = chapterMinMax[0];
            int max = chapterMinMax[1];

            float episodeTotalLevels = max - min + 1;

		    int[] completed = SaveGameGlobals.Instance.CurrentProfile.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].LevelCompleted;

		    int[] time = SaveGameGlobals.Instance.CurrentProfile.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].levelTime;

            bool done = true;
            int index = min;
            int timeLost = 0;

            for (; done && index <= max; index++)
            {
                if (completed[index] == 0)
                {
                    done = false;
                    break;
                }
                else
                {
                    timeLost += time[index];
                }
            }

            float totalCompleted = index - 1;
            float testAmount = totalCompleted - min + 1;
            // Same full-completion test as the chapter boards, reported under a fixed chapter
            // number 5.
            float rightPercent = testAmount / episodeTotalLevels;
            if (rightPercent == 1)
            {
                if(ConfigSwitcher.IsShowingGameCenterDebug)
                    Debug.Log("Reporting Leaderboard score : " + timeLost + " for chapter 5 ");
                GameCenterBinding.reportScore(timeLost, "CHAP_5" + ConfigSwitcher.BuildConfig.AchievementSuffix);
            }
        }
	}

}
