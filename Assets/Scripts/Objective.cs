/*
 * Tests one objective against the current resources and buildings. IsCompleted fails on the first
 * resource below its requirement. It then compares each house type's count with its requirement,
 * and then the counts of the other building kinds. Counts come from BuildingManager, either by
 * type id or by a test on each building's info. GetFirstRequiredValue walks the same requirements
 * in the same order to pick one number for display.
 */
using UnityEngine;

/// <summary>
/// One objective of the level (OBJECTIVE in the level data): the resources to hold and the
/// buildings to have, all at once. A requirement of 0 is no requirement.
/// </summary>
public class Objective
{
    public string Description;
    public TextMesh textMesh;
    public int RequiredGold;
    public int RequiredStone;
    public int RequiredJoy;
    public int RequiredBuilder;
    public int RequiredPriest;
    public int RequiredHouseLevel1_0;
    public int RequiredHouseLevel1_1;
    public int RequiredHouseLevel1_2;
    public int RequiredHouseLevel1_3;
    public int RequiredHouseLevel2_0;
    public int RequiredHouseLevel2_1;
    public int RequiredHouseLevel2_2;
    public int RequiredHouseLevel2_3;
    public int RequiredHouseLevel3_0;
    public int RequiredHouseLevel3_1;
    public int RequiredHouseLevel3_2;
    public int RequiredHouseLevel3_3;
    public int RequiredSpecialBuilding;
    public int RequiredQuarry;
    public int RequiredMarket;
    public int RequiredTemple;
    public int RequiredPort;
    public int RequiredFountain;
    public int RequiredIncense_Offering;
    public int RequiredObelisk;
    public int RequiredRa_Eye;
    public int RequiredStatue;
    public int RequiredTree;

    /// <summary>
    /// The house counts in the order of the house types, 1001 (level 1, first kind) to 1012.
    /// </summary>
    private int[] GetRequiredHouses()
    {
        // IsCompleted pairs index i with type HousingLevel1 + i, so this order must follow the
        // house types. For example, index 5, RequiredHouseLevel2_1, is checked against the sixth
        // house type.
        return new int[] { RequiredHouseLevel1_0, RequiredHouseLevel1_1, RequiredHouseLevel1_2, RequiredHouseLevel1_3,
                           RequiredHouseLevel2_0, RequiredHouseLevel2_1, RequiredHouseLevel2_2, RequiredHouseLevel2_3,
                           RequiredHouseLevel3_0, RequiredHouseLevel3_1, RequiredHouseLevel3_2, RequiredHouseLevel3_3 };
    }

    public bool IsCompleted()
    {
        ResourceManager resources = ResourceManager.Instance();
        // Each comparison is "at least", so a requirement of 0 passes whenever the resource is not
        // negative.
        if (resources.GetGold() < RequiredGold || resources.GetStone() < RequiredStone || resources.GetJoy() < RequiredJoy
            || resources.GetBuilders() < RequiredBuilder || resources.GetPriests() < RequiredPriest)
        {
            return false;
        }
        int[] houses = GetRequiredHouses();
        for (int i = 0; i < houses.Length; ++i)
        {
            // The building type is found by adding the array index to the first house type.
            if (Count(BuildingTypeID.HousingLevel1 + i) < houses[i])
            {
                return false;
            }
        }
        // Special buildings and ports are counted by a flag on each building's info rather than by
        // one type id, so several types can count toward them. The && chain stops at the first
        // kind that falls short.
        return Count(info => info.IsSpecial) >= RequiredSpecialBuilding
            && Count(BuildingTypeID.Quarry) >= RequiredQuarry
            && Count(BuildingTypeID.Market) >= RequiredMarket
            && Count(BuildingTypeID.Temple) >= RequiredTemple
            && Count(info => info.IsPort) >= RequiredPort
            && Count(BuildingTypeID.Fountain) >= RequiredFountain
            && Count(BuildingTypeID.Incense_Offering) >= RequiredIncense_Offering
            && Count(BuildingTypeID.Obelisk) >= RequiredObelisk
            && Count(BuildingTypeID.Ra_Eye) >= RequiredRa_Eye
            && Count(BuildingTypeID.Statue) >= RequiredStatue
            && Count(BuildingTypeID.Tree) >= RequiredTree;
    }

    private static int Count(BuildingTypeID type)
    {
        return BuildingManager.Instance().GetBuildingsOfType(type, false).Count;
    }

    private static int Count(System.Predicate<BuildingInfo> kind)
    {
        // Goes over every building and counts those whose info passes the test.
        return BuildingManager.Instance().GetBuildings().FindAll(building => kind(building.GetBuildingInfo())).Count;
    }

    /// <summary>
    /// The first requirement that is set, in the order of the fields: the count the description
    /// shows (ResourceGUI), 0 when none is set.
    /// </summary>
    public int GetFirstRequiredValue()
    {
        // Returns the first non-zero requirement, including a negative one. For example, gold 0,
        // joy 50 and quarry 2 give 50, because resources come before houses and houses come before
        // other buildings.
        int[] values = { RequiredGold, RequiredStone, RequiredJoy, RequiredBuilder, RequiredPriest };
        foreach (int value in values)
        {
            if (value != 0) return value;
        }
        foreach (int value in GetRequiredHouses())
        {
            if (value != 0) return value;
        }
        int[] buildings = { RequiredSpecialBuilding, RequiredQuarry, RequiredMarket, RequiredTemple, RequiredPort, RequiredFountain,
                            RequiredIncense_Offering, RequiredObelisk, RequiredRa_Eye, RequiredStatue, RequiredTree };
        foreach (int value in buildings)
        {
            if (value != 0) return value;
        }
        return 0;
    }
}
