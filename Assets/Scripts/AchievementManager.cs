/*
 * Keeps one instance of each listed achievement in a dictionary keyed by AchievementID, and turns
 * game events sent to its EventOn methods into count updates or progress checks on those objects.
 * The achievements send percentages back through ReportAchievement to GameCenterBinding, which
 * first records the percent Game Center held before the report. When the report-finished callback
 * arrives, that stored value decides whether an unlock banner is queued, and Update spawns the
 * queued banners one at a time. Counts live in memory until SaveAchievementsToProfile copies them
 * into the current profile and saves it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// An achievement manager that contains a list of all achievements that
/// make up AssetsInNeed. It also has functions to report Achievements to
/// the achievement supplier (currently GameCenter/GameCenter callback)
/// </summary>
public class AchievementManager : MonoBehaviour 
{
	//Singleton
	static AchievementManager _instance;
	/// <summary>
	/// Null until Start runs; Start uses that to detect a second call and skip rebuilding.
	/// </summary>
	Dictionary<AchievementID, Achievement> AchievementList;
	/// <summary>
	/// The banner currently on screen; Update waits for it to be gone or inactive before showing
	/// the next one.
	/// </summary>
	GameObject achievementDisplayObject;
	/// <summary>
	/// Achievement IDs, without the build suffix, waiting for an unlock banner, in the order their
	/// reports finished.
	/// </summary>
	Queue<string> achievementQueue = new Queue<string>();

	/// <summary>
	/// Percent read from Game Center just before each report, keyed by ID string without suffix,
	/// for comparison in OnReportAchievementFinished.
	/// </summary>
	Dictionary<string, float> achievementProgressFromGC = new Dictionary<string, float>();

	// Use this for initialization
	void Start() 
	{
		// Instance() calls Start directly, and Unity calls Start again on the same component
		// later. Rebuilding here would reload every count from the profile, dropping unsaved
		// in-memory progress, and would subscribe the report callback a second time.
		if (AchievementList != null)
		{
			return;
		}

		// Keeps the manager, and the progress it holds, alive across scene loads.
		DontDestroyOnLoad(gameObject);
		//Add all achievements to this dictionary.
		AchievementList = new Dictionary<AchievementID, Achievement>
		{
            { AchievementID.FirstScarab, new AchievementFirstScarab() },
			{ AchievementID.Chapter1, new AchievementChapter1() },
			{ AchievementID.Chapter2, new AchievementChapter2() },
			{ AchievementID.Chapter3, new AchievementChapter3() },
			{ AchievementID.Chapter4, new AchievementChapter4() },
			{ AchievementID.GoldChapter1, new AchievementGoldChapter1() },
			{ AchievementID.GoldChapter2, new AchievementGoldChapter2() },
			{ AchievementID.GoldChapter3, new AchievementGoldChapter3() },
			{ AchievementID.GoldChapter4, new AchievementGoldChapter4() },
			{ AchievementID.DLCCompleted, new AchievementDLCCompleted() }, 
			{ AchievementID.DLCGold, new AchievementDLCGold() }, 
			{ AchievementID.ClickedAllAnimals, new AchievementClickedAllAnimals() }, 
			{ AchievementID.AnimalsClicked, new AchievementAnimalsClicked() }, 
			{ AchievementID.CollectedMoney, new AchievementCollectedMoney() }, 
			{ AchievementID.CollectedStones, new AchievementCollectedStones() }, 
			{ AchievementID.CollectJoy, new AchievementCollectJoy() }, 
			{ AchievementID.BuildBuildings, new AchievementBuildBuildings() }, 
			{ AchievementID.BuildEveryEmbelish, new AchievementBuildEveryEmbelish() }, 
			{ AchievementID.HiddenTreasures, new AchievementHiddenTreasures() },
			{ AchievementID.NomadDLC, new AchievementNomadDLC() },
			{ AchievementID.ThiefDLC, new AchievementThiefDLC() },
			{ AchievementID.HalfGoldScarab, new AchievementHalfGoldScarab() },
			{ AchievementID.BuildWall, new AchievementBuildWall() },
			{ AchievementID.ReachGoldAmount, new AchievementReachGoldAmount() },
			{ AchievementID.RocksDestroyed, new AchievementRocksDestroyed() },
			{ AchievementID.NomadsPaid, new AchievementNomadsPaid() },
			{ AchievementID.TreasuresOpened, new AchievementTreasuresOpened() },
			{ AchievementID.ThievesStopped, new AchievementThievesStopped() },
			{ AchievementID.MountUpgradesDone, new AchievementMountUpgradesDone() },
		    { AchievementID.BridgesBuilt, new AchievementBridgesBuilt() },
			{ AchievementID.CrocodilesScared, new AchievementCrocodilesScared() },
			{ AchievementID.BuildingsDestroyed, new AchievementBuildingsDestroyed() },
			{ AchievementID.BestMarketDeal, new AchievementBestMarketDeal() },
			{ AchievementID.WatchedCredits, new AchievementWatchedCredits() },
			{ AchievementID.ImprovedTime, new AchievementImprovedTime() },
			{ AchievementID.CollectedMoreMoney, new AchievementCollectedMoreMoney() },
			{ AchievementID.CollectedMoreStones, new AchievementCollectedMoreStones() },
			{ AchievementID.CollectedMoreJoy, new AchievementCollectedMoreJoy() },
			{ AchievementID.CharactersHired, new AchievementCharactersHired() },
			{ AchievementID.MoneySpentOnNomads, new AchievementMoneySpendOnNomads() },
			{ AchievementID.TotalDeals, new AchievementTotalDeals() },
			{ AchievementID.TempleWithdrawals, new AchievementTempleWithdrawls() },
			{ AchievementID.PurrPurrKitty, new AchievementPurrPurrKitty() },
			{ AchievementID.MoneyTakenFromThieves, new AchievementMoneyTakenFromThieves() },
			{ AchievementID.ThatWasClose, new AchievementThatWasClose() }
		};

		// Game Center report completion drives the banner queue through
		// OnReportAchievementFinished.
		GameCenterManager.reportAchievementFinished += OnReportAchievementFinished;
    }

    public void Update()
    {
        // A destroyed banner compares equal to null in Unity, so once AchievementDisplay destroys
        // itself the next queued ID is shown; at most one banner is spawned per frame.
        if (!(achievementDisplayObject != null && achievementDisplayObject.active) && achievementQueue.Count > 0)
        {
            string CurrentAchievement = achievementQueue.Dequeue();
            achievementDisplayObject = Instantiate(AssetLoader.Load<GameObject>("Prefabs/Achievement")) as GameObject;

            AchievementDisplay displayText = achievementDisplayObject.GetComponent<AchievementDisplay>();
            // Set right after Instantiate so it is in place before the banner's Start builds its
            // localization key from it.
            displayText.achievementString = CurrentAchievement;
        }
    }

    /// <summary>
    /// Writting a count achievement? Call this function to add to your
    /// CountAchievement count.
    /// </summary>
    public void UpdateCountAchievement(AchievementID id, float toAdd)
	{
		// Unknown IDs and IDs that are not count achievements only log an error. Otherwise the
		// count grows, is capped at the target, and the new percentage is reported; e.g. target
		// 50, count 49, toAdd 3 gives 50 and reports 100.
		if(AchievementList.ContainsKey(id))
		{
			if(AchievementList[id] is CountAchievement)
			{
				(AchievementList[id] as CountAchievement).AddToCount(toAdd);
				AchievementList[id].ReportProgress();
			}
			else
			{
				Debug.LogError(id.ToString() + " is not a count achievement, please make sure you are using the right achievement or update function");
			}
		}
		else
		{
			Debug.LogError(id.ToString() + " is not in the achievement list, this may be a bug, make sure it is in the achievement list");
		}
	}
	
	/// <summary>
	/// Singleton instance of AchievementManager.
	/// </summary>
	public static AchievementManager Instance()
	{
		// Created lazily on first call; Start runs immediately so AchievementList exists before
		// the caller uses it.
		if(_instance == null)
		{
			GameObject go = new GameObject("AchievementManager");
			_instance = go.AddComponent<AchievementManager>();
			_instance.Start(); //Start this. It is more usefull if the singleton uses start.
		}
		return _instance;
	}
	
	/// <summary>
	/// Please call this to report an achievement to the achievement supplier
	/// </summary>
	public void ReportAchievement(AchievementID id, float progress)
	{
		if(ConfigSwitcher.IsShowingGameCenterDebug)
		{
			Debug.Log("REPORTED ACHIEVEMENT ID : " + id.ToString() + " PROGRESS: " + progress);
		}

        // The Game Center name is the ID string plus the build's AchievementSuffix. Storing the
        // percent before reporting lets the finish callback tell a fresh unlock from one that was
        // already complete.
        achievementProgressFromGC[id.ToString()] = GameCenterBinding.getAchievementPercent(id.ToString() + ConfigSwitcher.BuildConfig.AchievementSuffix);
		// Progress is a percentage; count achievements cap their amount at the target, so theirs
		// stops at 100.
		GameCenterBinding.reportAchievement(id.ToString() + ConfigSwitcher.BuildConfig.AchievementSuffix , progress);

		//Editor always unlock achievement. For debugging/testing purpose.
		if (ConfigSwitcher.IsUnityEditor && progress >= 100f)
		{
            // Passes the suffixed name because OnReportAchievementFinished trims
            // AchievementSuffix's length off the end.
            OnReportAchievementFinished(id.ToString() + ConfigSwitcher.BuildConfig.AchievementSuffix);
		}
	}
	
	/// <summary>
	/// Since clicked all animals needs a derivate of all animals being clicked
	/// we handle this achievement through just calling it once when an animal is clicked,
	/// this is call by the animal scripts themselves when clicked.
	/// </summary>
	public void EventOnAnimalClicked(string animal)
	{
		(AchievementList[AchievementID.ClickedAllAnimals] as AchievementClickedAllAnimals).UpdateAchievement(animal);
		// Every click adds one to the total, even for names the all-animals achievement does not
		// track.
		UpdateCountAchievement(AchievementID.AnimalsClicked,1);
		
		FlurryLibBinding.LogEvent("ANIMAL_CLICKED");
		MetricsManagerScript.Trigger(Metrics.Event.ANIMAL_CLICKED);
	}

	public void SaveAchievementsToProfile()
	{
		// Each achievement copies its in-memory state into profile fields; those that keep the
		// base SaveToProfile write nothing. The profile is then saved once.
		foreach(Achievement a in AchievementList.Values)
		{
			a.SaveToProfile();
		}

		SaveGameGlobals.Instance.CurrentProfile.Save();
	}

	public void EventOnThiefBeaten()
	{
		UpdateCountAchievement(AchievementID.ThievesStopped, 1);
	}
	public void EventOnRockDestroyed()
	{
		UpdateCountAchievement(AchievementID.RocksDestroyed, 1);
	}
	
	public void EventOnNomadPayed(Building sender)
	{
		UpdateCountAchievement(AchievementID.NomadsPaid, 1);
		// Adds the GoldCost from the building's original info to the spending total.
		UpdateCountAchievement(AchievementID.MoneySpentOnNomads, sender.GetOrigBuildingInfo().GoldCost);
	}
	public void EventOnDealWithPort()
	{
		// Port deals and market trades (EventOnMarketTradeDone) both feed the TotalDeals count.
		UpdateCountAchievement(AchievementID.TotalDeals,1);
	}
	public void EventOnBridgeBuilt()
	{
		UpdateCountAchievement(AchievementID.BridgesBuilt,1);
	}
	public void EventOnCrocodileScared()
	{
		UpdateCountAchievement(AchievementID.CrocodilesScared,1);
	}
	public void EventOnWorkerOrPriestIncrease()
	{
		UpdateCountAchievement(AchievementID.CharactersHired,1);
	}
	public void EventOnBankWithdrawal()
	{
		UpdateCountAchievement(AchievementID.TempleWithdrawals,1);
	}
	public void EventUpgradeToCamelOrElephant()
	{
		UpdateCountAchievement(AchievementID.MountUpgradesDone,1);
	}

	public void EventOnBuildingsBuilt()
	{
		UpdateCountAchievement(AchievementID.BuildBuildings,1);
	}

	/// <summary>
	/// Forwards the building type; BuildEveryEmbelish sets that type's flag and reports the share
	/// built.
	/// </summary>
	public void OnEmbelishBuilt(BuildingTypeID ID)
	{
		(AchievementList[AchievementID.BuildEveryEmbelish] as AchievementBuildEveryEmbelish).UpdateAchievement(ID);
	}

	public void EventOnTreasureOpened(Building sender)
	{
		// Every opened treasure counts here; hidden ones are counted again in HiddenTreasures.
		UpdateCountAchievement(AchievementID.TreasuresOpened,1);
		
		if(sender.GetOrigBuildingInfo().IsHiddenTreasure)
		{
			UpdateCountAchievement(AchievementID.HiddenTreasures, 1);
		}
	}
	
	public void EventOnGoldIncrease(int gold, int TotalGold)
	{
		// Each gold gain feeds two separate count achievements, while the running total goes to
		// ReachGoldAmount on its own.
		UpdateCountAchievement(AchievementID.CollectedMoney, gold);
		UpdateCountAchievement(AchievementID.CollectedMoreMoney, gold);
		
		(AchievementList[AchievementID.ReachGoldAmount] as AchievementReachGoldAmount).UpdateAmount(TotalGold);
	}
	
	public void EventOnStonesIncrease(int stones)
	{
		// Both stone count achievements receive the same increase.
		UpdateCountAchievement(AchievementID.CollectedStones, stones);
		UpdateCountAchievement(AchievementID.CollectedMoreStones, stones);
	}
	
	public void EventOnJoyUpdate(int joy)
	{
		UpdateCountAchievement(AchievementID.CollectJoy, joy);
		UpdateCountAchievement(AchievementID.CollectedMoreJoy, joy);
	}
	
	public void EventOnBuildingDestroyed(Building sender)
	{
		// Ordinary buildings count toward BuildingsDestroyed; embellishments only log analytics;
		// obstacles that are not embellishments are ignored.
		if(!sender.GetBuildingInfo().IsEmbelish && !sender.GetBuildingInfo().IsObstacle ) 
		{
			UpdateCountAchievement(AchievementID.BuildingsDestroyed, 1);
			FlurryLibBinding.LogEvent("BUILDING_DESTROYED");
			MetricsManagerScript.Trigger(Metrics.Event.BUILDING_DESTROYED);
		} 
		else if (sender.GetBuildingInfo().IsEmbelish) 
		{
			FlurryLibBinding.LogEvent("EMBELISH_DESTROYED");
			MetricsManagerScript.Trigger(Metrics.Event.EMBELISH_DESTROYED);
		} 
	}
	
	
	/// <summary>
	/// Call Event when you would like to call scarab achievements
	/// </summary>
	public void EventOnScarabObtained()
	{
		// Every scarab-related achievement is re-checked on each scarab obtained; FirstScarab, for
		// one, recounts gold entries from the profile each time.
		AchievementList[AchievementID.FirstScarab].ReportProgress();
		AchievementList[AchievementID.GoldChapter1].ReportProgress();
		AchievementList[AchievementID.GoldChapter2].ReportProgress();
		AchievementList[AchievementID.GoldChapter3].ReportProgress();
		AchievementList[AchievementID.GoldChapter4].ReportProgress();
		AchievementList[AchievementID.DLCGold].ReportProgress();
		AchievementList[AchievementID.HalfGoldScarab].ReportProgress();
		FlurryLibBinding.LogEvent("GOLD_SCARAB_OBTAINED");
		MetricsManagerScript.Trigger(Metrics.Event.GOLD_SCARAB_OBTAINED);

		// A SaveGameIndex above zero additionally logs the GOLD_SCARAB_DLC event.
		if(EpisodesManager.Instance.SelectedContent.SaveGameIndex > 0)
		{
			FlurryLibBinding.LogEvent("GOLD_SCARAB_DLC");
			MetricsManagerScript.Trigger(Metrics.Event.GOLD_SCARAB_DLC);
		}
	}
	
	/// <summary>
	/// ThatWasClose itself checks whether time landed just under goldtime.
	/// </summary>
	public void EventOnGotGold(int time, int goldtime)
	{
		(AchievementList[AchievementID.ThatWasClose] as AchievementThatWasClose).TryBeatingAchieve(time, goldtime);
	}
	
	/// <summary>
	/// When a level is completed this function is called to trigger
	/// all level completed achievements like Chapter1, HalfGoldScarab etc.
	/// </summary>
	public void EventOnLevelCompleted()
	{
		// Chapter and DLC completion achievements are re-checked on every completed level.
		AchievementList[AchievementID.Chapter1].ReportProgress();
		AchievementList[AchievementID.Chapter2].ReportProgress();
		AchievementList[AchievementID.Chapter3].ReportProgress();
		AchievementList[AchievementID.Chapter4].ReportProgress();
		AchievementList[AchievementID.DLCCompleted].ReportProgress();
		AchievementList[AchievementID.NomadDLC].ReportProgress();
		AchievementList[AchievementID.ThiefDLC].ReportProgress();
		
		// BuildWall is reported only when at least one Wall_Level3 building exists at level
		// completion.
		if(BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.Wall_Level3, false).Count > 0)
		{
			AchievementList[AchievementID.BuildWall].ReportProgress();
		}
	}

	/// <summary>
	/// Passes the flag to BestMarketDeal; EventOnMarketTradeDone later calls its ReportProgress.
	/// </summary>
	public void OnEventStartedMarketDeal(bool isbiggest)
	{
		(AchievementList[AchievementID.BestMarketDeal] as AchievementBestMarketDeal).BestDealStarted(isbiggest);
	}

	public void EventOnMarketTradeDone(Building sender)
	{
		(AchievementList[AchievementID.BestMarketDeal] as AchievementBestMarketDeal).ReportProgress();
		UpdateCountAchievement(AchievementID.TotalDeals, 1);
	}
	
	
	/// <summary>
	/// When the credits are finished.
	/// </summary>
	public void EventOnWatchedCredits()
	{
		// This and EventOnBeatTime unlock outright, since those achievements always report 100.
		AchievementList[AchievementID.WatchedCredits].ReportProgress();
	}
	
	/// <summary>
	/// When improved the time on a level report this.
	/// </summary>
	public void EventOnBeatTime()
	{
		AchievementList[AchievementID.ImprovedTime].ReportProgress();
	}

	public void EventOnKittyPurr()
	{
		UpdateCountAchievement(AchievementID.PurrPurrKitty, 1);
		
		FlurryLibBinding.LogEvent("CAT_CLICKED");
		MetricsManagerScript.Trigger(Metrics.Event.CAT_CLICKED);
	}

	public void EventOnThiefMoneyTaken(int money)
	{
		// Adds the money amount, capped at the target by AddToCount.
		UpdateCountAchievement(AchievementID.MoneyTakenFromThieves, money);
	}

	/// <summary>
	/// When the achievements has been reported to GC
	/// </summary>
	void OnReportAchievementFinished(string achievementNameWithSuffix)
	{
		// Strips AchievementSuffix so the name matches the keys stored by ReportAchievement; the
		// lookup below needs an entry stored there under this name during this session.
		achievementNameWithSuffix = achievementNameWithSuffix.Substring(0, achievementNameWithSuffix.Length - ConfigSwitcher.BuildConfig.AchievementSuffix.Length);
        // Queues a banner only when Game Center showed under 100 before the report and 100 after
        // it, so partial progress and achievements earned earlier show no banner.
        if (achievementProgressFromGC[achievementNameWithSuffix] < 100f && GameCenterBinding.getAchievementPercent(achievementNameWithSuffix + ConfigSwitcher.BuildConfig.AchievementSuffix) >= 100f)
        {
            achievementQueue.Enqueue(achievementNameWithSuffix);
        }
	}
}
