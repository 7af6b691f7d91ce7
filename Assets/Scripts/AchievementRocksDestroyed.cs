/// <summary>
/// Count achievement for destroyed rocks: target from config ACHIEVE_ROCK_DESTROYED, count loaded
/// from and saved to the profile's RocksDestroyed, truncated to int.
/// </summary>
public class AchievementRocksDestroyed : CountAchievement 
{
	public AchievementRocksDestroyed() 
	{
		ID = AchievementID.RocksDestroyed;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_ROCK_DESTROYED");
		amount = SaveGameGlobals.Instance.CurrentProfile.RocksDestroyed;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.RocksDestroyed = (int)amount;
	}
}
