/// <summary>
/// Count achievement for destroyed buildings: target from config ACHIEVE_BUILDINGS_DESTROYED, count
/// loaded from and saved to the profile's BuildingsDestroyed, truncated to int.
/// </summary>
public class AchievementBuildingsDestroyed : CountAchievement 
{
	public AchievementBuildingsDestroyed() 
	{
		ID = AchievementID.BuildingsDestroyed;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_BUILDINGS_DESTROYED");
		amount = SaveGameGlobals.Instance.CurrentProfile.BuildingsDestroyed;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.BuildingsDestroyed = (int)amount;
	}
}
