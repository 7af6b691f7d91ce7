/*
 * Each counter class loads its target from a GlobalConfig key and its current amount from the
 * current profile, both in its constructor, and SaveToProfile writes the amount back to the same
 * profile field. The two classes not derived from CountAchievement keep their state in fields: one
 * holds the latest gold total and reports it as a percent of a configured target, the other
 * reports 100 only while a flag is set.
 */
using UnityEngine;


/// <summary>
/// Counter for collected money, persisted in the profile.
/// </summary>
public class AchievementCollectedMoney : CountAchievement
{
	public AchievementCollectedMoney ()
	{
		ID = AchievementID.CollectedMoney;
		// Loading in the constructor starts the counter from the profile that is current at that
		// moment; a later profile switch is picked up only if LoadCountNumbers runs again.
		LoadCountNumbers ();
	}
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_COLLECTED_MONEY");
		amount = SaveGameGlobals.Instance.CurrentProfile.CollectedMoney;
	}
	public override void SaveToProfile()
	{
		// The cast to int drops any fraction, so an amount of 12.7 is stored as 12.
		SaveGameGlobals.Instance.CurrentProfile.CollectedMoney = (int)amount;
	}
}

public class AchievementCollectedStones : CountAchievement
{
	public AchievementCollectedStones ()
	{
		ID = AchievementID.CollectedStones;
		LoadCountNumbers ();
	}

	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_COLLECTED_STONES");
		amount = SaveGameGlobals.Instance.CurrentProfile.CollectedStones;
	}
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.CollectedStones = (int)amount;
	}
}

public class AchievementCollectJoy : CountAchievement
{
	public AchievementCollectJoy ()
	{
		ID = AchievementID.CollectJoy;
		LoadCountNumbers ();
	}

	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_COLLECTED_JOY");
		amount = SaveGameGlobals.Instance.CurrentProfile.CollectJoy;
	}
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.CollectJoy = (int)amount;
	}
}

/// <summary>
/// Not a count achievement: progress is the latest gold total set by UpdateAmount, not an
/// accumulated sum.
/// </summary>
public class AchievementReachGoldAmount : Achievement
{
	public float toreach;
	/// <summary>
	/// Holds the last value passed to UpdateAmount; each call replaces it and does not add to it.
	/// </summary>
	public float amount;
	public AchievementReachGoldAmount()
	{
		ID = AchievementID.ReachGoldAmount;
		// A config value of 0 would make the division below produce infinity or NaN.
		toreach = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_REACH_GOLD_AMOUNT");
	}
	public void UpdateAmount(float gold)
	{	
		amount = gold;
		// Reports right away on every update, so passing a smaller total than before lowers the
		// reported percent.
		ReportProgress();
	}
	public override void ReportProgress ()
	{
		// Example: 250 gold toward 1000 reports 25%.
		AchievementManager.Instance().ReportAchievement(ID, amount/toreach * 100);
	}
}

/// <summary>
/// Reports 100 only while the started flag is set; otherwise ReportProgress does nothing.
/// </summary>
public class AchievementBestMarketDeal : Achievement
{
	/// <summary>
	/// Starts false, so ReportProgress reports nothing until BestDealStarted(true) is called.
	/// </summary>
	private bool started = false;
	public AchievementBestMarketDeal()
	{
		ID = AchievementID.BestMarketDeal;
	}
	public void BestDealStarted(bool isStarted)
	{
		// The flag keeps its value until it is set again; passing false stops all later reports.
		started = isStarted;
	}
	public override void ReportProgress()
	{
		if (started)
		{
			// Reports the full 100 on every call while the flag is set, with no partial progress.
			AchievementManager.Instance().ReportAchievement(ID, 100);
		}
	}
}

public class AchievementCollectedMoreMoney : CountAchievement
{
	public AchievementCollectedMoreMoney ()
	{
		ID = AchievementID.CollectedMoreMoney;
		LoadCountNumbers ();
	}
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_COLLECT_MORE_MONEY");
		amount = SaveGameGlobals.Instance.CurrentProfile.CollectedMoreMoney;
	}
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.CollectedMoreMoney = (int)amount;
	}
}

public class AchievementCollectedMoreStones : CountAchievement
{
	public AchievementCollectedMoreStones ()
	{
		ID = AchievementID.CollectedMoreStones;
		LoadCountNumbers ();
	}
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_COLLECT_MORE_STONES");
		amount = SaveGameGlobals.Instance.CurrentProfile.CollectedMoreStones;
	}
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.CollectedMoreStones = (int)amount;
	}
}

public class AchievementCollectedMoreJoy : CountAchievement
{
	public AchievementCollectedMoreJoy ()
	{
		ID = AchievementID.CollectedMoreJoy;
		LoadCountNumbers ();
	}
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_COLLECT_MORE_JOY");
		amount = SaveGameGlobals.Instance.CurrentProfile.CollectedMoreJoy;
	}
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.CollectedMoreJoy = (int)amount;
	}
}

/// <summary>
/// Counts deals the same way as the counters above: the target comes from ACHIEVE_TOTAL_DEALS and
/// the amount from the profile's TotalDeals.
/// </summary>
public class AchievementTotalDeals : CountAchievement
{
	public AchievementTotalDeals ()
	{
		ID = AchievementID.TotalDeals;
		LoadCountNumbers ();
	}
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate ().GetIntValue ("ACHIEVE_TOTAL_DEALS");
		amount = SaveGameGlobals.Instance.CurrentProfile.TotalDeals;
	}
	public override void SaveToProfile()
	{
		// The amount is truncated to int here as well, so a fractional deal count is lost on save.
		SaveGameGlobals.Instance.CurrentProfile.TotalDeals = (int)amount;
	}
}
