/// <summary>
/// Reports the percentage of a chapter's default-episode levels completed in an unbroken run from
/// its first level; subclasses set ID and chapter.
/// </summary>
public abstract class AchievementChapter : Achievement
{
	public int chapter;
	protected AchievementChapter ()
	{
	}

	public override void ReportProgress ()
	{
		int[] chapterMinMax = ProgressManager.Episodes [ProgressManager.DefaultEpisodeProductIdentifier].GetChapterMinMax (chapter);
		int min = chapterMinMax [0];
		int max = chapterMinMax [1];
		float chapterLevels = max - min + 1;
		int[] completed = SaveGameGlobals.Instance.CurrentProfile.Episodes [ProgressManager.DefaultEpisodeProductIdentifier].LevelCompleted;
		bool done = true;
		int index = min;

		// Break skips the increment, so index stops at the first gap: with min 10, max 19 and
		// levels 10 to 12 done, this gives 30 percent.
		for (; done && index <= max; index++) {
			if (completed [index] == 0) {
				done = false;
			} else
				continue;
			break;
		}

		float lastCompleted = index - 1;
		float completedCount = lastCompleted - min + 1;
		float rightPercent = completedCount / chapterLevels * 100;

		AchievementManager.Instance ().ReportAchievement (ID, rightPercent);
	}
}
