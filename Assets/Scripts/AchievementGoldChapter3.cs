/// <summary>
/// Gold achievement for chapter 3, paired with its matching achievement ID.
/// </summary>
public class AchievementGoldChapter3 : AchievementGoldChapter
{

	public AchievementGoldChapter3 ()
	{
		chapter = 3;
		ID = AchievementID.GoldChapter3;
	}		
}
