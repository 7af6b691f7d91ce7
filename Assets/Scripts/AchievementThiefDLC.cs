/// <summary>
/// Reports 100 when the NileChaos episode's completion entry at index 13 is 1, otherwise 0, and
/// reports nothing if the profile lacks that episode.
/// </summary>
public class AchievementThiefDLC : Achievement
{
	public AchievementThiefDLC ()
	{
		ID = AchievementID.ThiefDLC;
	}
	
	public override void ReportProgress ()
	{
       if(SaveGameGlobals.Instance.CurrentProfile.Episodes.ContainsKey(ConfigSwitcher.BuildConfig.NileChaosProductIdentifier))
       {
		    int[] levelCompleted = SaveGameGlobals.Instance.CurrentProfile.Episodes[ConfigSwitcher.BuildConfig.NileChaosProductIdentifier].LevelCompleted;
		
		    float count = 0;
		
		    if(levelCompleted[13] == 1 )
			    count = 100;
		
		    AchievementManager.Instance().ReportAchievement(AchievementID.ThiefDLC, count);
       }
	}
}
