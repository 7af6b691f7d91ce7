/// <summary>
/// Gold and stone coming to the player: nothing to charge, added to the resources when applied.
/// </summary>
public class IncomePayload : Payload
{
    [SimpleAttribute]
    public int Gold;
    [SimpleAttribute]
    public int Stone;

    public IncomePayload(int gold, int stone)
    {
        Gold = gold;
        Stone = stone;
        IsCharged = true;
    }

    protected override void Deliver()
    {
        ResourceManager.Instance().AddResources(Gold, Stone, 0, 0, 0);
    }
}
