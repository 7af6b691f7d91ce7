/// <summary>
/// Chapter achievement bound to chapter 4 and its matching achievement ID.
/// </summary>
public class AchievementChapter4 : AchievementChapter
{
	public AchievementChapter4 ()
	{
		ID = AchievementID.Chapter4;
		chapter = 4;
	}		

}
