/// <summary>
/// Gold and stone leaving the player: taken from the resources at once when there is something to
/// take and enough of it; otherwise nothing is taken and the payload is not charged.
/// </summary>
public class ExpensePayload : Payload
{
    [SimpleAttribute]
    public int Gold;
    [SimpleAttribute]
    public int Stone;

    public ExpensePayload(int gold, int stone) : this(gold, stone, null)
    {
    }

    protected ExpensePayload(int gold, int stone, Building temple)
    {
        Gold = gold;
        Stone = stone;
        IsCharged = (gold > 0 || stone > 0) && Charge(temple);
    }

    protected virtual bool Charge(Building temple)
    {
        return ResourceManager.Instance().Spend(Gold, Stone, 0, 0);
    }
}
