/// <summary>
/// Gold achievement for chapter 2, paired with its matching achievement ID.
/// </summary>
public class AchievementGoldChapter2 : AchievementGoldChapter
{
	public AchievementGoldChapter2 ()
	{
		chapter = 2;
		ID = AchievementID.GoldChapter2;
	}
}
