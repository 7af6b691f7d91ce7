/*
 * Count achievement for hired characters: target from config ACHIEVE_CHARACTERS_HIRED, count
 * loaded from and saved to the profile's CharactersHired, truncated to int on save.
 */
using UnityEngine;

public class AchievementCharactersHired : CountAchievement 
{	
	public AchievementCharactersHired()
	{
		ID = AchievementID.CharactersHired;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_CHARACTERS_HIRED");
		amount = SaveGameGlobals.Instance.CurrentProfile.CharactersHired;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.CharactersHired = (int)amount;
	}
}
