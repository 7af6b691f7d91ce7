// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum AchievementID
{
    AnimalsClicked, BestMarketDeal, BridgesBuilt, BuildBuildings, BuildEveryEmbelish, BuildWall, BuildingsDestroyed, Chapter1, Chapter2, Chapter3, Chapter4, CharactersHired, ClickedAllAnimals, CollectJoy, CollectedMoney, CollectedMoreJoy, CollectedMoreMoney, CollectedMoreStones, CollectedStones, CrocodilesScared, DLCCompleted, DLCGold, FirstScarab, GoldChapter1, GoldChapter2, GoldChapter3, GoldChapter4, HalfGoldScarab, HiddenTreasures, ImprovedTime, MoneySpentOnNomads, MoneyTakenFromThieves, MountUpgradesDone, NomadDLC, NomadsPaid, PurrPurrKitty, ReachGoldAmount, RocksDestroyed, TempleWithdrawals, ThatWasClose, ThiefDLC, ThievesStopped, TotalDeals, TreasuresOpened, WatchedCredits
}
