/// <summary>
/// Gold achievement for chapter 4, paired with its matching achievement ID.
/// </summary>
public class AchievementGoldChapter4 : AchievementGoldChapter
{	
	public AchievementGoldChapter4 ()
	{
		chapter = 4;
		ID = AchievementID.GoldChapter4;
	}		
}
