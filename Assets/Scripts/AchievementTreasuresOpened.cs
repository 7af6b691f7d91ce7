/// <summary>
/// Count achievement for opened treasures: target from config ACHIEVE_TREASURES_OPENED, count
/// loaded from and saved to the profile's TreasuresOpened, truncated to int.
/// </summary>
public class AchievementTreasuresOpened : CountAchievement 
{
	public AchievementTreasuresOpened() 
	{
		ID = AchievementID.TreasuresOpened;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_TREASURES_OPENED");
		amount = SaveGameGlobals.Instance.CurrentProfile.TreasuresOpened;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.TreasuresOpened = (int)amount;
	}
	
}
