/// <summary>
/// Reports 100 whenever called; the manager calls it when the credits have been watched.
/// </summary>
public class AchievementWatchedCredits : Achievement 
{
	public AchievementWatchedCredits() 
	{
		ID = AchievementID.WatchedCredits;
	}

    public override void ReportProgress()
	{
		AchievementManager.Instance().ReportAchievement(AchievementID.WatchedCredits, 100);
	}

}
