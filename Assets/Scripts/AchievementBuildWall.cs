/// <summary>
/// Reports 100 outright; the manager calls it only when a level-3 wall exists.
/// </summary>
public class AchievementBuildWall : Achievement 
{
	public AchievementBuildWall() 
	{
		ID = AchievementID.BuildWall;
	}

    public override void ReportProgress()
	{
		AchievementManager.Instance().ReportAchievement(AchievementID.BuildWall, 100);
	}
}
