/// <summary>
/// Count achievement for scared crocodiles: target from config ACHIEVE_CROCO_SCARED, count loaded
/// from and saved to the profile's CrocodilesScared, truncated to int.
/// </summary>
public class AchievementCrocodilesScared : CountAchievement 
{
	public AchievementCrocodilesScared() 
	{
		ID = AchievementID.CrocodilesScared;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_CROCO_SCARED");
		amount = SaveGameGlobals.Instance.CurrentProfile.CrocodilesScared;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.CrocodilesScared = (int)amount;
	}
}
