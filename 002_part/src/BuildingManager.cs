// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager
{
    public static BuildingManager Instance() { throw new System.NotImplementedException(); }
    public static void OnLevelWasLoaded(int level) { throw new System.NotImplementedException(); }
    public List<Building> GetBuildingsOfType(BuildingTypeID type, bool includePending) { throw new System.NotImplementedException(); }
    public Building GetRandomBuildingOfType(string buildingType, bool b) { throw new System.NotImplementedException(); }
}
