/// <summary>
/// Tracks four animals as 0/1 flags from the profile's AnimalsClicked; "fish" and "fish_flip" share
/// one slot. Any other name sets no flag, yet progress is still reported as the share of flags set:
/// two of four gives 50. Repeat clicks change nothing.
/// </summary>
public class AchievementClickedAllAnimals : Achievement 
{
	private int[] animalsClicked = new int[4];
	
	public AchievementClickedAllAnimals() 
	{
		ID = AchievementID.ClickedAllAnimals;
		LoadFromSave();
	}
	
	public void LoadFromSave()
	{
		animalsClicked = SaveGameGlobals.Instance.CurrentProfile.AnimalsClicked;
	}
	
	public override void SaveToProfile()
	{
		SaveGameGlobals.Instance.CurrentProfile.AnimalsClicked = animalsClicked;
	}
	
	public void UpdateAchievement(string animal)
	{
		switch(animal)
		{
		case "fish":
		case "fish_flip":
			animalsClicked[0] = 1;
			break;
		case "hippo":
			animalsClicked[1] = 1;
			break;
		case "fennec":
			animalsClicked[2] = 1;
			break;
		case "cobra":
			animalsClicked[3] = 1;
			break;
		}
		
		ReportProgress();
	}
	

    public override void ReportProgress()
	{
		float clickedCount = 0;
		for(int i = 0; i < animalsClicked.Length; i++)
		{
			if(animalsClicked[i] == 1)
				clickedCount++;
		}
		
		float amount = (clickedCount / animalsClicked.Length) * 100;
		AchievementManager.Instance().ReportAchievement(ID, amount);
	}
}
