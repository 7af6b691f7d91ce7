/// <summary>
/// Unlocks when goldtime minus time is at least 0 and below the configured seconds: with 5, 117
/// against 120 gives 3 and unlocks.
/// </summary>
public class AchievementThatWasClose : Achievement 
{
	public float seconds;
	
	
	public AchievementThatWasClose() 
	{
		ID = AchievementID.ThatWasClose;
		seconds = GlobalConfig.GetOrCreate().GetFloatValue("ACHIEVE_THAT_WAS_CLOSE_SECONDS");
	}

	public void TryBeatingAchieve(int time, int goldtime)
	{
		int diff = goldtime - time;
		if(diff < seconds && diff >= 0)
		{
			ReportProgress();
		}
	}


    public override void ReportProgress()
	{
		AchievementManager.Instance().ReportAchievement(ID, 100);
	}

}
