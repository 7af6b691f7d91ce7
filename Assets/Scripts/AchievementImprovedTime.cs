/// <summary>
/// Reports 100 whenever called; the manager calls it when a level's time is improved.
/// </summary>
public class AchievementImprovedTime : Achievement 
{
	public AchievementImprovedTime() 
	{
		ID = AchievementID.ImprovedTime;
	}

    public override void ReportProgress()
	{
		AchievementManager.Instance().ReportAchievement(ID, 100);
	}

}
