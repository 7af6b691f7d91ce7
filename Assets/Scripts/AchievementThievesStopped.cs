/// <summary>
/// Count achievement for stopped thieves: target from config ACHIEVE_THIEVES_STOPPED, count loaded
/// from and saved to the profile's ThievesStopped, truncated to int.
/// </summary>
public class AchievementThievesStopped : CountAchievement 
{
	public AchievementThievesStopped() 
	{
		ID = AchievementID.ThievesStopped;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_THIEVES_STOPPED");
		amount = SaveGameGlobals.Instance.CurrentProfile.ThievesStopped;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.ThievesStopped = (int)amount;
	}
}
