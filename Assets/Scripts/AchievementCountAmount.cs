/*
 * Two count achievements whose target comes from a global config integer and whose current count
 * is read from, and written back to, a field of the current profile.
 */
using UnityEngine;

public class AchievementMoneyTakenFromThieves : CountAchievement
{
	public AchievementMoneyTakenFromThieves()
	{
		ID = AchievementID.MoneyTakenFromThieves;
		// ID is set before loading, so the count starts from the value saved in the profile.
		LoadCountNumbers ();
	}
	public override void LoadCountNumbers ()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_MONEY_TAKEN_THIEVES");
		amount = SaveGameGlobals.Instance.CurrentProfile.MoneyTakenFromThieves;
	}
	public override void SaveToProfile ()
	{
		SaveGameGlobals.Instance.CurrentProfile.MoneyTakenFromThieves = (int)amount;
	}

}

public class AchievementTempleWithdrawls : CountAchievement
{
	public AchievementTempleWithdrawls()
	{
		ID = AchievementID.TempleWithdrawals;
		LoadCountNumbers ();
	}
	public override void  LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_TEMPLE_WITHDRAWALS");
		amount = SaveGameGlobals.Instance.CurrentProfile.TempleWithdrawals;
	}
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.TempleWithdrawals = (int)amount;
	}
}
