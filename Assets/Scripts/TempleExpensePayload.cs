/// <summary>
/// Gold taken from a temple's content instead of the player's resources.
/// </summary>
public class TempleExpensePayload : ExpensePayload
{
    public TempleExpensePayload(Building temple, int gold, int stone) : base(gold, stone, temple)
    {
    }

    protected override bool Charge(Building temple)
    {
        return temple.TakeTempleGold(Gold);
    }
}
