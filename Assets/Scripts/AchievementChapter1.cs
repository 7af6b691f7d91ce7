/// <summary>
/// Chapter achievement bound to chapter 1 and its matching achievement ID.
/// </summary>
public class AchievementChapter1 : AchievementChapter
{	
	public AchievementChapter1 ()
	{
		ID = AchievementID.Chapter1;
		chapter = 1;
	}		
}
