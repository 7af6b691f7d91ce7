/// <summary>
/// Gold achievement for chapter 1, paired with its matching achievement ID.
/// </summary>
public class AchievementGoldChapter1 : AchievementGoldChapter
{
	public AchievementGoldChapter1()
	{
		chapter = 1;
		ID = AchievementID.GoldChapter1;
	}		

}
