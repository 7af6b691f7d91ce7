/// <summary>
/// Use this as the basis for writing an achievement.
/// Please refer to AchievementChapter1.cs for an example.
/// Write an achievement at least for every virtual function.
/// </summary>
public class Achievement 
{
	/// <summary>
	/// Key used in the manager's dictionary and, as a string, as the achievement name on Game
	/// Center.
	/// </summary>
	public AchievementID ID;

	/// <summary>
	/// Subclasses report a percentage of 0 to 100 through AchievementManager.ReportAchievement.
	/// </summary>
	public virtual void ReportProgress()
	{
	}
	
	/// <summary>
	/// Only achievements that keep a counter or flags override this.
	/// </summary>
	public virtual void SaveToProfile()
	{
		
	}
}	
