// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
    public bool IsCompleted() { throw new System.NotImplementedException(); }
    public int GetFirstRequiredValue() { throw new System.NotImplementedException(); }
}
