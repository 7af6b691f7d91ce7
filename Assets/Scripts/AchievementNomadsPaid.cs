/// <summary>
/// Count achievement for paid nomads: target from config ACHIEVE_NOMADS_PAID, count loaded from and
/// saved to the profile's NomadsPaid, truncated to int.
/// </summary>
public class AchievementNomadsPaid : CountAchievement 
{
	public AchievementNomadsPaid() 
	{
		ID = AchievementID.NomadsPaid;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_NOMADS_PAID");
		amount = SaveGameGlobals.Instance.CurrentProfile.NomadsPaid;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.NomadsPaid = (int)amount;
	}
}
