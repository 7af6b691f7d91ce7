/// <summary>
/// The sanctuary: hiring workers and priests, and sprucing them up to camels and elephants.
/// </summary>
public class SanctuaryBuildingInfo : BuildingInfo
{
    public int MaximumPriest;
    public int MaximumWorker;
    public float HirePriestTimeInSecond;
    public float HireWorkerTimeInSecond;
    public int HirePriestCost;
    public int HireWorkerCost;
    public int CamelCost;
    public int ElephantCost;
    public float TimeToSpruceToCamel;
    public float TimeToSpruceToElephant;
}
