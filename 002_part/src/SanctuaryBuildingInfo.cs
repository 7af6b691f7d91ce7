// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
