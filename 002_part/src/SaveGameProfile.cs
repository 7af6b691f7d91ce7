// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveGameProfile
{
    public SaveGameProfile(string name) { throw new System.NotImplementedException(); }
    public int Index;
    public string ProfileName;
    public bool IsCorrupted;
    public SaveGameProfileEpisode CurrentEpisode;
    public Dictionary<string, SaveGameProfileEpisode> Episodes;
    public int GameStateLevelToLoad;
    public int GameStateEpisodeToLoad;
    public string GameSaved;
    public bool IsValidResume;
    public int AnimalClicks;
    public int[] AnimalsClicked;
    public int[] EmbelishBuilt;
    public int BridgesBuilt;
    public int BuildBuildings;
    public int BuildingsDestroyed;
    public int CharactersHired;
    public int CollectJoy;
    public int CollectedMoney;
    public int CollectedMoreJoy;
    public int CollectedMoreMoney;
    public int CollectedMoreStones;
    public int CollectedStones;
    public int CrocodilesScared;
    public int HiddenTreasures;
    public int MoneySpentOnNomads;
    public int MoneyTakenFromThieves;
    public int MountUpgradesDone;
    public int NomadsPaid;
    public int PurrPurrKittyTimes;
    public int RocksDestroyed;
    public int TempleWithdrawals;
    public int ThievesStopped;
    public int TotalDeals;
    public int TreasuresOpened;
    public void SetCurrentEpisode(string productIdentifier) { throw new System.NotImplementedException(); }
    public void Save() { throw new System.NotImplementedException(); }
}
