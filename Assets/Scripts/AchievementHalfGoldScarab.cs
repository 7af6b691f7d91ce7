/// <summary>
/// Reports progress toward gold on 20 of the first 40 Freemium episode levels, as a percentage.
/// </summary>
public class AchievementHalfGoldScarab : Achievement
{
	public AchievementHalfGoldScarab ()
	{
		ID = AchievementID.HalfGoldScarab;
	}
	
	public override void ReportProgress ()
	{
		int[] gold = SaveGameGlobals.Instance.CurrentProfile.Episodes [ConfigSwitcher.BuildConfig.FreemiumProductIdentifier].Gold;
		
		float goldCollected = 0;
		
		for (int index = 0; index < 40; index++) {
			if (gold [index] == 1) {
				goldCollected++;
			}
		}
		
		// The cap keeps the report at no more than 100: 25 golds become 20, while 5 golds give 25
		// percent.
		if (goldCollected > 20) {
			goldCollected = 20;
		}
		
		float rightPercent = goldCollected / 20 * 100;
		AchievementManager.Instance ().ReportAchievement (ID, rightPercent);
	}
}
