/// <summary>
/// Counts gold entries equal to 1 in the default episode and, when the profile has it, the Nile
/// chaos episode, recounting from zero on each call. Reports 100 once the total reaches
/// amountNeeded; below that nothing is reported.
/// </summary>
public class AchievementFirstScarab : Achievement 
{
	public int amount;
	public int amountNeeded = 1;

	public AchievementFirstScarab() 
	{
		ID = AchievementID.FirstScarab;
	}

	public override void ReportProgress()
	{
		amount = 0;
		int[] gold = SaveGameGlobals.Instance.CurrentProfile.Episodes[ProgressManager.DefaultEpisodeProductIdentifier].Gold;
		
		foreach(int v in gold)
		{
			if(v == 1)
			{
				amount++;
			}
			
		}
		
		if(SaveGameGlobals.Instance.CurrentProfile.Episodes.ContainsKey(ConfigSwitcher.BuildConfig.NileChaosProductIdentifier))
		{
			int[] nileChaosGold = SaveGameGlobals.Instance.CurrentProfile.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].Gold;
			foreach (int c in nileChaosGold)
			{
				if(c == 1)
					amount++;
			}
		}
		
		if(amount >= amountNeeded)
		{
			AchievementManager.Instance().ReportAchievement(ID, 100);
		}
	}

}
