/*
 * Count achievement for cat purrs: target from config ACHIEVE_PURRPURRKITTY_TIMES, count loaded
 * from and saved to the profile's PurrPurrKittyTimes, with fractions dropped on save.
 */
using UnityEngine;

public class AchievementPurrPurrKitty : CountAchievement
{
	public AchievementPurrPurrKitty() 
	{
		ID = AchievementID.PurrPurrKitty;
		LoadCountNumbers();
	}

	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_PURRPURRKITTY_TIMES");
		amount = SaveGameGlobals.Instance.CurrentProfile.PurrPurrKittyTimes;
	}


	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.PurrPurrKittyTimes = (int)amount;
	}
}
