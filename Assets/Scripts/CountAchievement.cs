/// <summary>
/// A count achievement is an achievement that needs the specified amount
/// of things to be finished.
/// </summary>
public abstract class CountAchievement : Achievement 
{
	//Amount you can get.
	public float amount;
	//Amount needed to complete achievement.
	public float amountNeeded;

	/// <summary>
	/// Fills amountNeeded from config and amount from the profile; subclasses call it from their
	/// constructor.
	/// </summary>
	public abstract void LoadCountNumbers();

	public override void ReportProgress()
	{
		// Reports a percentage, e.g. 30 of 50 gives 60. An amountNeeded of zero makes this a
		// division by zero in float.
		AchievementManager.Instance().ReportAchievement(this.ID, (amount / amountNeeded) * 100);
	}

	//Call this function when you would like to add to the count of the achievements.
	//Then call ReportProgress(); 
	public void AddToCount(float toAdd)
	{
		amount += toAdd;
		
		// Clamped so the saved count and the reported percentage never pass the goal.
		if(amount > amountNeeded)
		{
			amount = amountNeeded;
		}
	}
}
