/// <summary>
/// Chapter achievement bound to chapter 2 and its matching achievement ID.
/// </summary>
public class AchievementChapter2 : AchievementChapter
{	
	public AchievementChapter2 ()
	{
		ID = AchievementID.Chapter2;
		chapter = 2;
	}		

}
