/// <summary>
/// Count achievement for animal clicks: target from config ACHIEVE_ANIMALS_CLICKED, count loaded
/// from and saved to the profile's AnimalClicks, truncated to int.
/// </summary>
public class AchievementAnimalsClicked : CountAchievement 
{
	public AchievementAnimalsClicked() 
	{
		ID = AchievementID.AnimalsClicked;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_ANIMALS_CLICKED");
		amount = SaveGameGlobals.Instance.CurrentProfile.AnimalClicks;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.AnimalClicks = (int)amount;
	}
}
