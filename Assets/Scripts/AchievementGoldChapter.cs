/// <summary>
/// Reports the percentage of a chapter's default-episode levels whose gold flag is 1; subclasses
/// set chapter and ID.
/// </summary>
public abstract class AchievementGoldChapter : Achievement
{
	public int chapter;
	protected AchievementGoldChapter()
	{
	}
	
	public override void ReportProgress()
	{
		int[] chapterMinMax = ProgressManager.Episodes[ProgressManager.DefaultEpisodeProductIdentifier].GetChapterMinMax(chapter);
		
		int min = chapterMinMax[0];
		int max = chapterMinMax[1];
		
		float episodeTotalLevels = max - min + 1;
		
		int[] gold = SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier].Gold;
		
		int index = min;
		float goldCollected = 0;
		
		for (; index <= max; index++)
		{
			if (gold[index] == 1)
			{
				goldCollected++;
			}
		}
		
		// With 8 of 10 chapter levels golden, 8 / 10 * 100 reports 80 percent; the float count
		// avoids integer division.
		float rightPercent = goldCollected / episodeTotalLevels * 100;
		AchievementManager.Instance().ReportAchievement(ID, rightPercent);
	}
}
