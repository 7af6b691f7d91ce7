/// <summary>
/// Count achievement for mount upgrades: target from config ACHIEVE_MOUNT_UPGRADES, count loaded
/// from and saved to the profile's MountUpgradesDone, truncated to int.
/// </summary>
public class AchievementMountUpgradesDone : CountAchievement 
{
	public AchievementMountUpgradesDone() 
	{
		ID = AchievementID.MountUpgradesDone;
		LoadCountNumbers();
	}
	
	public override void LoadCountNumbers()
	{
		amountNeeded = GlobalConfig.GetOrCreate().GetIntValue("ACHIEVE_MOUNT_UPGRADES");
		amount = SaveGameGlobals.Instance.CurrentProfile.MountUpgradesDone;
	}
	
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.MountUpgradesDone = (int)amount;
	}
}
