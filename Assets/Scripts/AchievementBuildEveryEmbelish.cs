/// <summary>
/// Tracks which of six embellishment types have been built as 0/1 flags, starting from the
/// profile's EmbelishBuilt array. UpdateAchievement logs an analytics event and sets the flag for
/// Fountain, Statue, Tree, Obelisk, Ra_Eye or Incense_Offering, then always reports progress, even
/// for other types. Each type counts once, so a second fountain changes nothing. ReportProgress
/// counts flags equal to 1 and divides by the array length: three of six gives 50. SaveToProfile
/// writes the array back; AchievementManager saves the profile afterwards.
/// </summary>
public class AchievementBuildEveryEmbelish : Achievement 
{
	
	private int[] emblishBuilt = new int[6];
	
	public AchievementBuildEveryEmbelish() 
	{
		ID = AchievementID.BuildEveryEmbelish;
		LoadFromSave();
	}
	
	public void LoadFromSave()
	{
		emblishBuilt = SaveGameGlobals.Instance.CurrentProfile.EmbelishBuilt;
	}
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.EmbelishBuilt = emblishBuilt;
	}
	
	public void UpdateAchievement(BuildingTypeID EmbelishID)
	{
		switch(EmbelishID)
		{
		case BuildingTypeID.Fountain:
			FlurryLibBinding.LogEvent("FOUNTAIN_BUILT");
			MetricsManagerScript.Trigger(Metrics.Event.FOUNTAIN_BUILT);
			emblishBuilt[0] = 1;
			break;
		case BuildingTypeID.Statue:
			FlurryLibBinding.LogEvent("STATUE_BUILT");
			MetricsManagerScript.Trigger(Metrics.Event.STATUE_BUILT);
			emblishBuilt[1] = 1;
			break;
		case BuildingTypeID.Tree:
			FlurryLibBinding.LogEvent("TREE_BUILT");
			MetricsManagerScript.Trigger(Metrics.Event.TREE_BUILT);
			emblishBuilt[2] = 1;
			break;
		case BuildingTypeID.Obelisk:
			FlurryLibBinding.LogEvent("OBELISK_BUILT");
			MetricsManagerScript.Trigger(Metrics.Event.OBELISK_BUILT);
			emblishBuilt[3] = 1;
			break;
		case BuildingTypeID.Ra_Eye:
			FlurryLibBinding.LogEvent("RA_EYE_BUILT");
			MetricsManagerScript.Trigger(Metrics.Event.RA_EYE_BUILT);
			emblishBuilt[4] = 1;
			break;
		case BuildingTypeID.Incense_Offering:
			FlurryLibBinding.LogEvent("INCENSE_OFFERING_BUILT");
			MetricsManagerScript.Trigger(Metrics.Event.INCENSE_OFFERING_BUILT);
			emblishBuilt[5] = 1;
			break;
		}
		
		ReportProgress();
	}
	
    public override void ReportProgress()
	{
		float values = 0;
		for(int i = 0; i < emblishBuilt.Length; i++)
		{
			if(emblishBuilt[i] == 1)
				values++;
		}
		
		float amount = (values / emblishBuilt.Length) * 100;
		AchievementManager.Instance().ReportAchievement(ID, amount);
	}
}
