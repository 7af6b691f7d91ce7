/// <summary>
/// Count achievement for bridges: target from config ACHIEVE_BRIDGES_BUILT, count loaded from and
/// saved to the profile's BridgesBuilt, truncated to int on save.
/// </summary>
public class AchievementBridgesBuilt : CountAchievement 
{
	public AchievementBridgesBuilt() 
	{
		ID = AchievementID.BridgesBuilt;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_BRIDGES_BUILT");
		amount = SaveGameGlobals.Instance.CurrentProfile.BridgesBuilt;
	}

	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.BridgesBuilt = (int)amount;
	}
}
