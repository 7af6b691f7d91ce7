/// <summary>
/// Count achievement for hidden treasures: target from config ACHIEVE_HIDDEN_TREASURES, count
/// loaded from and saved to the profile's HiddenTreasures, truncated to int.
/// </summary>
public class AchievementHiddenTreasures : CountAchievement 
{
	public AchievementHiddenTreasures() 
	{
		ID = AchievementID.HiddenTreasures;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_HIDDEN_TREASURES");
		amount = SaveGameGlobals.Instance.CurrentProfile.HiddenTreasures;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.HiddenTreasures = (int)amount;
	}
}
