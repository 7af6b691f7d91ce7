/*
 * Count achievement for gold spent on nomads: target from config ACHIEVE_MONEY_SPENT_NOMADS, count
 * loaded from and saved to the profile's MoneySpentOnNomads, with fractions dropped on save.
 */
using UnityEngine;

public class AchievementMoneySpendOnNomads : CountAchievement 
{	
	public AchievementMoneySpendOnNomads()
	{
		ID = AchievementID.MoneySpentOnNomads;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_MONEY_SPENT_NOMADS");
		amount = SaveGameGlobals.Instance.CurrentProfile.MoneySpentOnNomads;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.MoneySpentOnNomads = (int)amount;
	}
}
