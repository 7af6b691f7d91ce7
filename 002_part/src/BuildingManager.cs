// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager
{
    private static BuildingManager mInstance;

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
    public List<Building> GetBuildingsOfType(BuildingTypeID type, bool includePending) { throw new System.NotImplementedException(); }
    public Building GetRandomBuildingOfType(string buildingType, bool b) { throw new System.NotImplementedException(); }
}
