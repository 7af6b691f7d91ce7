using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buildings of the level being played. Every scene change through LoadLevelHelper drops it.
/// </summary>
public class BuildingManager
{
    private static BuildingManager mInstance;

    private readonly List<Building> mBuildings = new List<Building>();

    public static BuildingManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new BuildingManager();
        }
        return mInstance;
    }

    public static void OnLevelWasLoaded(int level)
    {
        mInstance = null;
    }

    public void Add(Building building)
    {
        mBuildings.Add(building);
    }

    public List<Building> GetBuildings()
    {
        return mBuildings;
    }

    /// <summary>
    /// The building of that unique ID; null when there is none.
    /// </summary>
    public Building GetBuilding(int uniqueID)
    {
        return mBuildings.Find(building => building.GetUniqueID() == uniqueID);
    }

    /// <summary>
    /// The buildings of that type; with includePending, also those being built or changed into it.
    /// </summary>
    public List<Building> GetBuildingsOfType(BuildingTypeID type, bool includePending)
    {
        return mBuildings.FindAll(building => building.GetBuildingInfo().buildingTypeID == type
            || (includePending && building.GetPendingBuildingInfo() != null && building.GetPendingBuildingInfo().buildingTypeID == type));
    }

    /// <summary>
    /// One of the buildings of that type name, chosen at random; null when there is none.
    /// </summary>
    public Building GetRandomBuildingOfType(string buildingType, bool includePending)
    {
        List<Building> buildings = mBuildings.FindAll(building => building.GetBuildingInfo().buildingType == buildingType
            || (includePending && building.GetPendingBuildingInfo() != null && building.GetPendingBuildingInfo().buildingType == buildingType));
        return buildings.Count == 0 ? null : buildings[Random.Range(0, buildings.Count)];
    }
}
