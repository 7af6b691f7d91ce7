/// <summary>
/// A building type of the buildings config (Configs/Buildings), read by BuildingsInfoLoader: its
/// costs, times, gains and placement offsets.
/// </summary>
public class BuildingInfo
{
    /// <summary>
    /// BuildingManager.GetBuildingsOfType matches buildings on this field. Both a building's
    /// current info and, with includePending, its pending info are checked.
    /// </summary>
    public BuildingTypeID buildingTypeID;
    /// <summary>
    /// BuildingManager.GetRandomBuildingOfType compares this string instead of buildingTypeID. A
    /// wrong spelling or case therefore matches no building, and the call returns null.
    /// </summary>
    public string buildingType;
    public string displayName;
    public string Description;
    public string IconName;
    public int GoldCost;
    public int StoneCost;
    public int WorkersCost;
    public int PriestCost;
    public int CollectedGold;
    public int CollectedStone;
    public int JoyPerHouse;
    public bool NeedCamel;
    public bool NeedElephant;
    public bool IsEmbelish;
    public bool IsObstacle;
    public bool IsHiddenTreasure;
    public bool IsPort;
    public bool IsSpecial;
    public float TimeToBuildInSeconds;
    public float TimeToCollectInSeconds;
    public float TimeBetweenCollectionInSeconds;
    public float SelectionScaleMin;
    public float SelectionScaleMax;
    public float SelectionOffsetX;
    public float SelectionOffsetY;
    public float IconOffsetX;
    public float IconOffsetY;
    public float ProgressbarOffsetX;
    public float ProgressbarOffsetY;
    public float ColliderOffsetX;
    public float ColliderOffsetY;
    public float ColliderScaleX;
    public float ColliderScaleY;
}
