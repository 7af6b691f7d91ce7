// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Building : MonoBehaviour
{
    public string DisplayName;
    public string InfoText;
    public static Building CreateBuilding(string type, int posX, int posY) { throw new System.NotImplementedException(); }
    public BuildingInfo GetBuildingInfo() { throw new System.NotImplementedException(); }
    public BuildingInfo GetOrigBuildingInfo() { throw new System.NotImplementedException(); }
    public BuildingInfo GetPendingBuildingInfo() { throw new System.NotImplementedException(); }
    public Building.State GetCurrentState() { throw new System.NotImplementedException(); }
    public int GetMenuID() { throw new System.NotImplementedException(); }
    public int GetUniqueID() { throw new System.NotImplementedException(); }
    public string GetIconName() { throw new System.NotImplementedException(); }
    public bool IsAccessible() { throw new System.NotImplementedException(); }
    public void CancelAction() { throw new System.NotImplementedException(); }
    public Vector3 GetPosition() { throw new System.NotImplementedException(); }
    public Vector2 GetCenterPosition() { throw new System.NotImplementedException(); }
    public RouteEngine.Location GetLocation() { throw new System.NotImplementedException(); }
    public int GetTempleGoldTotal() { throw new System.NotImplementedException(); }
    public void UpdateTempleContentText() { throw new System.NotImplementedException(); }
    public void StartStealing() { throw new System.NotImplementedException(); }
    public int GetEaterCharacterCount() { throw new System.NotImplementedException(); }
    public float GetProgress() { throw new System.NotImplementedException(); }
    public float GetRentProgress() { throw new System.NotImplementedException(); }
    public float GetTempleProgress() { throw new System.NotImplementedException(); }
    public float GetTradeProgress() { throw new System.NotImplementedException(); }
    public float GetTradePortProgress() { throw new System.NotImplementedException(); }
    public enum BuildingState
    {
        Waiting, InConstruction, Upgrading, Demolishing, DemolishingRock, PayingNomad, RemoveCrocodile, InTraining, WaitingForWorker, WaitingForPriest, Collecting, SpruceUpTransition, ExtractingRessource_Level1, ExtractingRessource_Level2, ExtractingRessource_Level3, StatePortWaitingForPriest, StatePortWaitingAndTrading, StatePortActivating, StatePortWaitingForTradingPriest, StatePortWaitingForTrade, StatePortTradeAvailable
    }
    public class State
    {
        public Building.BuildingState Type { get { throw new System.NotImplementedException(); } }
    }
    public class StateWaiting : Building.State
    {
    }
}
