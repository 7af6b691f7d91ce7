/*
 * Count achievement for buildings built: target from config ACHIEVE_BUILD_BUILDINGS, count loaded
 * from and saved to the profile's BuildBuildings, with fractions dropped by the int cast.
 */
using UnityEngine;

public class AchievementBuildBuildings : CountAchievement
{
	public AchievementBuildBuildings() 
	{
		ID = AchievementID.BuildBuildings;
		LoadCountNumbers();
	}

	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_BUILD_BUILDINGS");
		amount = SaveGameGlobals.Instance.CurrentProfile.BuildBuildings;
	}

	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.BuildBuildings = (int)amount;
	}
	
}
