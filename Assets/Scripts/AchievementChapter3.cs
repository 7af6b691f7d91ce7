/// <summary>
/// Chapter achievement bound to chapter 3 and its matching achievement ID.
/// </summary>
public class AchievementChapter3 : AchievementChapter
{

	public AchievementChapter3 ()
	{
		ID = AchievementID.Chapter3;
		chapter = 3;
	}		
}
