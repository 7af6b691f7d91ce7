using System;
using UnityEngine;

/// <summary>
/// A building of the level, placed on a grid cell by the level data (BUILDING). It shows the
/// sprite named after its type, is selected by a click (the bottom menu then shows its menu, whose
/// ID is its type ID), and runs the actions of its menu's buttons (BuildingMenuButton): building
/// and upgrading into another type, hiring workers and priests, collecting what it yields,
/// demolishing, the sanctuary's spruce-up, the quarry's trades, the temple's withdrawals, the
/// market's sales and the port's activation and exchanges, clearing an obstacle (a rock, a
/// crocodile, a nomad) and opening a treasure, which leave a building site. An action that takes
/// workers or priests waits for them (WaitingForWorker, WaitingForPriest) as they walk from the
/// sanctuary; once all are in, it takes its time in a state whose progress the menu's bars show,
/// and then sends them back.
/// </summary>
public class Building : MonoBehaviour
{
    public string DisplayName;
    public string InfoText;

    private static int mNextUniqueID;

    private int mUniqueID;
    [SimpleAttribute]
    private int mGridX;
    [SimpleAttribute]
    private int mGridY;
    [SimpleAttribute]
    private BuildingInfo mInfo;
    [SimpleAttribute]
    private BuildingInfo mOrigInfo;
    [SimpleAttribute]
    private BuildingInfo mPendingInfo;
    [SimpleAttribute]
    private Building.State mState = new Building.StateWaiting();

    /// <summary>
    /// The action under way ("verb[:arg]", as the menu's buttons give it), null when none.
    /// </summary>
    [SimpleAttribute]
    private string mAction;

    /// <summary>
    /// The workers' mount when the action was ordered: a trade runs as it was paid for.
    /// </summary>
    [SimpleAttribute]
    private CharacterType mActionMount;

    private Sprite mSprite;
    [SimpleAttribute]
    private float mRentTime;
    [SimpleAttribute]
    private int mTempleGold;
    [SimpleAttribute]
    private int mBusyBuilders;
    [SimpleAttribute]
    private int mBusyPriests;
    [SimpleAttribute]
    private int mSpentGold;
    [SimpleAttribute]
    private int mSpentStone;
    [SimpleAttribute]
    private int mEaterCharacters;

    /// <summary>
    /// The market's deal: its place in its DealsOrder, the next one every TimeBeforeDeal seconds
    /// of waiting (mRentTime).
    /// </summary>
    [SimpleAttribute]
    private int mDeal;

    /// <summary>
    /// The port's offer, "kind:tier" (a kind of PortOffers), null when none stands.
    /// </summary>
    [SimpleAttribute]
    private string mPortOffer;

    /// <summary>
    /// The market's deals, as DealsOrder numbers them; each names a stone percentage and a gold
    /// multiplier of each trade (TradeBadStonePercentage1, ...).
    /// </summary>
    private static readonly string[] Deals = { "Bad", "Best", "Max" };

    /// <summary>
    /// What a port may offer: a priest, a worker, stones for gold, gold for stones, a camel or an
    /// elephant (the workers' mount), each at one of its tiers (1 to 12 for the exchanges, else 1 to 3).
    /// </summary>
    private static readonly string[] PortOffers = { "Priest", "Worker", "StoneForGold", "GoldForStone", "Camel", "Elephant" };

    public static Building CreateBuilding(string type, int posX, int posY)
    {
        BuildingInfo info = BuildingsInfoLoader.GetBuildingInfo(type);
        GameObject buildingObject = new GameObject(type);
        Vector2 center = Grid.Instance().GetScreenCenterPosition(posX, posY);
        buildingObject.transform.position = new Vector3(center.x, -center.y, 0.0f);
        Building building = buildingObject.AddComponent<Building>();
        building.mUniqueID = ++mNextUniqueID;
        building.mGridX = posX;
        building.mGridY = posY;
        building.mOrigInfo = info;
        building.SetBuildingInfo(info);
        BuildingManager.Instance().Add(building);
        return building;
    }

    /// <summary>
    /// Becomes a building of that type: its sprite, its collider and its texts.
    /// </summary>
    private void SetBuildingInfo(BuildingInfo info)
    {
        mInfo = info;
        if (mSprite != null)
        {
            mSprite.FreeSprite();
        }
        mSprite = SpriteSet.InstanciateSprite(info.buildingType);
        mSprite.AttachTo(transform, new Vector2(-mSprite.width / 2, -mSprite.height / 2));
        ZManager.AddGameObject(mSprite.GetGameObject(), mSprite);
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null)
        {
            box = gameObject.AddComponent<BoxCollider>();
        }
        box.center = new Vector3(info.ColliderOffsetX, -info.ColliderOffsetY, 0.0f);
        box.size = new Vector3(mSprite.width * info.ColliderScaleX, mSprite.height * info.ColliderScaleY, 1.0f);
        DisplayName = info.displayName;
        UpdateTradeText();
    }

    /// <summary>
    /// Puts back what a saved building does not keep (its sprite, collider and texts) once its
    /// fields are back (SavedGame).
    /// </summary>
    public void Restore()
    {
        SetBuildingInfo(mInfo);
    }

    public BuildingInfo GetBuildingInfo() { return mInfo; }
    public BuildingInfo GetOrigBuildingInfo() { return mOrigInfo; }
    public BuildingInfo GetPendingBuildingInfo() { return mPendingInfo; }
    public Building.State GetCurrentState() { return mState; }
    public int GetMenuID() { return (int)mInfo.buildingTypeID; }
    public int GetUniqueID() { return mUniqueID; }
    public string GetIconName() { return mInfo.IconName; }

    /// <summary>
    /// A road joins the building's waypoint to the sanctuary's.
    /// </summary>
    public bool IsAccessible()
    {
        RouteEngine.Location location = GetLocation();
        return location != null && RouteEngine.FindPath(Character.GetSanctuaryLocation(), location) != null;
    }

    public Vector3 GetPosition()
    {
        Vector2 center = Grid.Instance().GetScreenCenterPosition(mGridX, mGridY);
        return new Vector3(center.x, center.y, 0.0f);
    }

    public Vector2 GetCenterPosition() { return mSprite.GetCenterPosition(); }

    /// <summary>
    /// The waypoint on the building's cell.
    /// </summary>
    public RouteEngine.Location GetLocation()
    {
        return RouteEngine.Locations.Find(location => location.GridPosX == mGridX && location.GridPosY == mGridY);
    }

    public int GetTempleGoldTotal() { return mTempleGold; }

    public void UpdateTempleContentText()
    {
        InfoText = mInfo.Description + "\n" + mTempleGold;
    }

    /// <summary>
    /// Takes gold from what the temple holds, when it holds that much (a thief's payload).
    /// </summary>
    public bool TakeTempleGold(int gold)
    {
        if (gold > mTempleGold)
        {
            return false;
        }
        mTempleGold -= gold;
        return true;
    }

    /// <summary>
    /// A thief has reached the building; what he takes is his payload's (TakeTempleGold or the
    /// resources), so the building itself does not change.
    /// </summary>
    public void StartStealing()
    {
    }

    /// <summary>
    /// The workers and priests of the action under way that have come into the building.
    /// </summary>
    public int GetEaterCharacterCount() { return mEaterCharacters; }

    /// <summary>
    /// A worker or priest of the action has come in: once all are there, the action starts.
    /// </summary>
    public void OnCharacterArrived()
    {
        mEaterCharacters++;
        if (mEaterCharacters == mBusyBuilders + mBusyPriests)
        {
            StartAction();
        }
    }

    public float GetProgress() { return mState.GetProgress(); }
    public float GetTradeProgress()
    {
        MarketBuildingInfo market = mInfo as MarketBuildingInfo;
        return market == null || mState.Type != Building.BuildingState.Waiting ? mState.GetProgress() : Mathf.Clamp01(mRentTime / market.TimeBeforeDeal);
    }

    public float GetTradePortProgress() { return mState.GetProgress(); }

    public float GetRentProgress()
    {
        return mInfo.TimeBetweenCollectionInSeconds > 0 ? Mathf.Clamp01(mRentTime / mInfo.TimeBetweenCollectionInSeconds) : 0.0f;
    }

    public float GetTempleProgress()
    {
        TempleBuildingInfo temple = mInfo as TempleBuildingInfo;
        return temple == null || temple.MaximumGoldKept == 0 ? 0.0f : Mathf.Clamp01((float)mTempleGold / temple.MaximumGoldKept);
    }

    /// <summary>
    /// A click selects the building, unless the game is paused.
    /// </summary>
    private void OnHitByRayCast()
    {
        if (PauseManager.Instance().IsPauseActivated())
        {
            return;
        }
        ContinueScript.ClickingOnMenu = true;
        ContinueScript.ActionTrigerred = ContinueScript.ContinueOnNextFrame;
        ((BottomMenuGUI)FindObjectOfType(typeof(BottomMenuGUI))).SetCurrentMenu(this);
    }

    /// <summary>
    /// A waiting temple gains its COLLECTEDGOLD every TIMEBETWEENCOLLECTIONINSECONDS, up to what it
    /// may keep, and a waiting market goes on to its next deal every TimeBeforeDeal seconds (the
    /// deals shuffled again after the last); a port's offer comes, or the next replaces it, every
    /// TimeBetweenOffersInSeconds.
    /// </summary>
    private void Update()
    {
        if (mState.Type == Building.BuildingState.Waiting)
        {
            mRentTime += Time.deltaTime;
            TempleBuildingInfo temple = mInfo as TempleBuildingInfo;
            MarketBuildingInfo market = mInfo as MarketBuildingInfo;
            if (temple != null && GetRentProgress() >= 1.0f)
            {
                mRentTime = 0.0f;
                mTempleGold = Mathf.Min(mTempleGold + mInfo.CollectedGold, temple.MaximumGoldKept);
                UpdateTempleContentText();
            }
            else if (market != null && mRentTime >= market.TimeBeforeDeal)
            {
                mRentTime = 0.0f;
                if (++mDeal == market.DealsOrder.Length)
                {
                    mDeal = 0;
                    market.ShuffleDeals();
                }
                UpdateTradeText();
            }
        }
        else if (mState.Advance(Time.deltaTime))
        {
            if (mState.Type == Building.BuildingState.StatePortWaitingForTrade || mState.Type == Building.BuildingState.StatePortTradeAvailable)
            {
                string kind = PortOffers[UnityEngine.Random.Range(0, PortOffers.Length)];
                mPortOffer = kind + ":" + UnityEngine.Random.Range(1, kind.Contains("For") ? 13 : 4);
                mState = new Building.State(Building.BuildingState.StatePortTradeAvailable, ((PortBuildingInfo)mInfo).TimeBetweenOffersInSeconds);
                UpdateTradeText();
            }
            else
            {
                FinishAction();
            }
        }
    }

    /// <summary>
    /// Whether the action of a menu button can start now: the building waits (a port's exchange,
    /// for its offer) and a road reaches it, the resources it costs are there, the workers ride the
    /// camel or the elephant its building needs and, to collect, what it yields is ready.
    /// </summary>
    public bool CanDoAction(string action)
    {
        if (mState.Type != (action == "exchange" ? Building.BuildingState.StatePortTradeAvailable : Building.BuildingState.Waiting) || !IsAccessible())
        {
            return false;
        }
        int gold, stone, builders, priests;
        GetActionCost(action, out gold, out stone, out builders, out priests);
        ResourceManager resources = ResourceManager.Instance();
        if (gold > resources.GetGold() || stone > resources.GetStone() || builders > resources.GetAvailableBuilders() || priests > resources.GetAvailablePriests())
        {
            return false;
        }
        string[] words = action.Split(':');
        BuildingInfo needs = words[0] == "build" || words[0] == "upgrade" ? BuildingsInfoLoader.GetBuildingInfo(words[1]) : mInfo;
        CharacterType mount = CharacterManager.Instance().GetCurrentSpruceType();
        if ((needs.NeedCamel && mount < CharacterType.CharacterType_Camel) || (needs.NeedElephant && mount < CharacterType.CharacterType_Elephant))
        {
            return false;
        }
        switch (words[0])
        {
            case "collect": return GetRentProgress() >= 1.0f;
            case "hire_worker": return resources.GetBuilders() < ((SanctuaryBuildingInfo)mInfo).MaximumWorker;
            case "hire_priest": return resources.GetPriests() < ((SanctuaryBuildingInfo)mInfo).MaximumPriest;
            case "spruce_up": return mount == GetMount(words[1]) - 1;
            case "withdraw": return mTempleGold > 0;
            case "exchange":
                string kind = mPortOffer.Split(':')[0];
                return (kind != "Camel" && kind != "Elephant") || mount == GetMount(kind) - 1;
        }
        return true;
    }

    /// <summary>
    /// Starts the action of a menu button ("build:TYPE", "upgrade:TYPE", "hire_worker",
    /// "hire_priest", "collect", "demolish", "spruce_up:Camel" or "spruce_up:Elephant",
    /// "trade:1" to "trade:3", the temple's "withdraw", the market's "sell:1" to "sell:3", the
    /// port's "activate" and "exchange", "demolish_rock", "remove_crocodile", "pay_nomad", "open"),
    /// paying its cost and sending for its workers and priests (a port waits for its priest in its
    /// own states); false, and nothing done, when it cannot start (CanDoAction).
    /// </summary>
    public bool DoAction(string action)
    {
        if (!CanDoAction(action))
        {
            return false;
        }
        GetActionCost(action, out mSpentGold, out mSpentStone, out mBusyBuilders, out mBusyPriests);
        ResourceManager.Instance().Spend(mSpentGold, mSpentStone, mBusyBuilders, mBusyPriests);
        mAction = action;
        mActionMount = CharacterManager.Instance().GetCurrentSpruceType();
        if (mBusyBuilders + mBusyPriests == 0)
        {
            StartAction();
        }
        else
        {
            // No time runs out while they walk: OnCharacterArrived starts the action.
            Building.BuildingState waiting = mBusyBuilders > 0 ? Building.BuildingState.WaitingForWorker : Building.BuildingState.WaitingForPriest;
            if (mInfo.IsPort)
            {
                waiting = action == "activate" ? Building.BuildingState.StatePortWaitingForPriest : Building.BuildingState.StatePortWaitingForTradingPriest;
            }
            mState = new Building.State(waiting, float.PositiveInfinity);
            CharacterManager.Instance().DispatchWorkers(this, mBusyBuilders, mBusyPriests);
        }
        return true;
    }

    /// <summary>
    /// The action's timed state, once its workers and priests are in.
    /// </summary>
    private void StartAction()
    {
        string[] words = mAction.Split(':');
        SanctuaryBuildingInfo sanctuary = mInfo as SanctuaryBuildingInfo;
        switch (words[0])
        {
            case "build":
            case "upgrade":
                mPendingInfo = BuildingsInfoLoader.GetBuildingInfo(words[1]);
                mState = new Building.State(words[0] == "build" ? Building.BuildingState.InConstruction : Building.BuildingState.Upgrading, mPendingInfo.TimeToBuildInSeconds);
                break;
            case "hire_worker":
                mState = new Building.State(Building.BuildingState.InTraining, sanctuary.HireWorkerTimeInSecond);
                break;
            case "hire_priest":
                mState = new Building.State(Building.BuildingState.InTraining, sanctuary.HirePriestTimeInSecond);
                break;
            case "collect":
                mState = new Building.State(Building.BuildingState.Collecting, mInfo.TimeToCollectInSeconds);
                break;
            case "demolish":
                mPendingInfo = BuildingsInfoLoader.GetBuildingInfo(BuildingTypeID.BuildSite);
                mState = new Building.State(Building.BuildingState.Demolishing, mInfo.TimeToBuildInSeconds);
                break;
            case "spruce_up":
                mState = new Building.State(Building.BuildingState.SpruceUpTransition,
                    GetMount(words[1]) == CharacterType.CharacterType_Camel ? sanctuary.TimeToSpruceToCamel : sanctuary.TimeToSpruceToElephant);
                break;
            case "trade":
                int gold, stone, workers;
                float time;
                ((QuarryBuildingInfo)mInfo).GetTrade(int.Parse(words[1]), mActionMount, out gold, out stone, out workers, out time);
                mState = new Building.State(Building.BuildingState.ExtractingRessource_Level1 + int.Parse(words[1]) - 1, time);
                break;
            case "withdraw":
                mState = new Building.State(Building.BuildingState.Collecting, mInfo.TimeToCollectInSeconds);
                break;
            case "sell":
                int stones, earned;
                AchievementManager.Instance().OnEventStartedMarketDeal(GetMarketTrade(words[1], out stones, out earned));
                mState = new Building.State(Building.BuildingState.Collecting, mInfo.TimeToCollectInSeconds);
                break;
            case "activate":
                mState = new Building.State(Building.BuildingState.StatePortActivating, ((PortBuildingInfo)mInfo).TimeToActivateInSeconds);
                break;
            case "exchange":
                mState = new Building.State(Building.BuildingState.StatePortWaitingAndTrading, ((PortBuildingInfo)mInfo).TimeToExchangeInSeconds);
                break;
            case "demolish_rock":
                mPendingInfo = BuildingsInfoLoader.GetBuildingInfo(BuildingTypeID.BuildSite);
                mState = new Building.State(Building.BuildingState.DemolishingRock, mInfo.TimeToBuildInSeconds);
                break;
            case "remove_crocodile":
                mPendingInfo = BuildingsInfoLoader.GetBuildingInfo(BuildingTypeID.BuildSite);
                mState = new Building.State(Building.BuildingState.RemoveCrocodile, mInfo.TimeToBuildInSeconds);
                break;
            case "pay_nomad":
                mPendingInfo = BuildingsInfoLoader.GetBuildingInfo(BuildingTypeID.BuildSite);
                mState = new Building.State(Building.BuildingState.PayingNomad, mInfo.TimeToBuildInSeconds);
                break;
            case "open":
                mPendingInfo = BuildingsInfoLoader.GetBuildingInfo(BuildingTypeID.BuildSite);
                mState = new Building.State(Building.BuildingState.Collecting, mInfo.TimeToCollectInSeconds);
                break;
        }
    }

    /// <summary>
    /// The action's time is over: its workers and priests go back and it gives what it yields.
    /// </summary>
    private void FinishAction()
    {
        string[] words = mAction.Split(':');
        EndAction();
        switch (words[0])
        {
            case "build":
            case "upgrade":
                OnBuilt();
                if (mInfo.IsEmbelish)
                {
                    AchievementManager.Instance().OnEmbelishBuilt(mInfo.buildingTypeID);
                    ResourceManager.Instance().AddResources(0, 0, mInfo.JoyPerHouse, 0, 0);
                }
                else if (mInfo.buildingTypeID == BuildingTypeID.Bridge)
                {
                    AchievementManager.Instance().EventOnBridgeBuilt();
                }
                break;
            case "hire_worker":
                ResourceManager.Instance().AddResources(0, 0, 0, 1, 0);
                break;
            case "hire_priest":
                ResourceManager.Instance().AddResources(0, 0, 0, 0, 1);
                break;
            case "collect":
                mRentTime = 0.0f;
                ResourceManager.Instance().AddResources(mInfo.CollectedGold, mInfo.CollectedStone, mInfo.JoyPerHouse, 0, 0);
                break;
            case "demolish":
                AchievementManager.Instance().EventOnBuildingDestroyed(this);
                OnBuilt();
                break;
            case "spruce_up":
                CharacterManager.Instance().SpruceUp(GetMount(words[1]));
                AchievementManager.Instance().EventUpgradeToCamelOrElephant();
                break;
            case "trade":
                int gold, stone, workers;
                float time;
                ((QuarryBuildingInfo)mInfo).GetTrade(int.Parse(words[1]), mActionMount, out gold, out stone, out workers, out time);
                ResourceManager.Instance().AddResources(0, stone, 0, 0, 0);
                break;
            case "withdraw":
                int withdrawn = Mathf.Min(mTempleGold, ((TempleBuildingInfo)mInfo).MaximumGoldPerCollect);
                mTempleGold -= withdrawn;
                UpdateTempleContentText();
                ResourceManager.Instance().AddResources(withdrawn, 0, 0, 0, 0);
                AchievementManager.Instance().EventOnBankWithdrawal();
                break;
            case "sell":
                int stones, earned;
                GetMarketTrade(words[1], out stones, out earned);
                ResourceManager.Instance().AddResources(earned, 0, 0, 0, 0);
                AchievementManager.Instance().EventOnMarketTradeDone(this);
                break;
            case "activate":
                mState = new Building.State(Building.BuildingState.StatePortWaitingForTrade, ((PortBuildingInfo)mInfo).TimeBetweenOffersInSeconds);
                break;
            case "exchange":
                int paidGold, paidStone, gainedGold, gainedStone;
                string kind = GetPortOffer(out paidGold, out paidStone, out gainedGold, out gainedStone);
                ResourceManager.Instance().AddResources(gainedGold, gainedStone, 0, kind == "Worker" ? 1 : 0, kind == "Priest" ? 1 : 0);
                if (kind == "Camel" || kind == "Elephant")
                {
                    CharacterManager.Instance().SpruceUp(GetMount(kind));
                    AchievementManager.Instance().EventUpgradeToCamelOrElephant();
                }
                AchievementManager.Instance().EventOnDealWithPort();
                mPortOffer = null;
                UpdateTradeText();
                mState = new Building.State(Building.BuildingState.StatePortWaitingForTrade, ((PortBuildingInfo)mInfo).TimeBetweenOffersInSeconds);
                break;
            case "demolish_rock":
                AchievementManager.Instance().EventOnRockDestroyed();
                OnBuilt();
                break;
            case "remove_crocodile":
                AchievementManager.Instance().EventOnCrocodileScared();
                OnBuilt();
                break;
            case "pay_nomad":
                AchievementManager.Instance().EventOnNomadPayed(this);
                OnBuilt();
                break;
            case "open":
                ResourceManager.Instance().AddResources(mInfo.CollectedGold, mInfo.CollectedStone, 0, 0, 0);
                AchievementManager.Instance().EventOnTreasureOpened(this);
                OnBuilt();
                break;
        }
    }

    /// <summary>
    /// Gold, stones, builders and priests an action takes: a building's costs for building into
    /// it, the sanctuary's hiring and spruce-up costs, a trade's gold and workers, a sale's
    /// stones, the port's activation gold and its offer's price (each with the port's priests), an
    /// obstacle's or a treasure's own costs for clearing or opening it, nothing for the others.
    /// </summary>
    public void GetActionCost(string action, out int gold, out int stone, out int builders, out int priests)
    {
        gold = stone = builders = priests = 0;
        string[] words = action.Split(':');
        switch (words[0])
        {
            case "build":
            case "upgrade":
                BuildingInfo target = BuildingsInfoLoader.GetBuildingInfo(words[1]);
                gold = target.GoldCost;
                stone = target.StoneCost;
                builders = target.WorkersCost;
                priests = target.PriestCost;
                break;
            case "hire_worker":
                gold = ((SanctuaryBuildingInfo)mInfo).HireWorkerCost;
                break;
            case "hire_priest":
                gold = ((SanctuaryBuildingInfo)mInfo).HirePriestCost;
                break;
            case "spruce_up":
                gold = GetMount(words[1]) == CharacterType.CharacterType_Camel ? ((SanctuaryBuildingInfo)mInfo).CamelCost : ((SanctuaryBuildingInfo)mInfo).ElephantCost;
                break;
            case "trade":
                int yield;
                float time;
                ((QuarryBuildingInfo)mInfo).GetTrade(int.Parse(words[1]), CharacterManager.Instance().GetCurrentSpruceType(), out gold, out yield, out builders, out time);
                break;
            case "sell":
                GetMarketTrade(words[1], out stone, out yield);
                break;
            case "activate":
                gold = ((PortBuildingInfo)mInfo).ActivationCostInGold;
                priests = mInfo.PriestCost;
                break;
            case "exchange":
                int gainedGold, gainedStone;
                GetPortOffer(out gold, out stone, out gainedGold, out gainedStone);
                priests = mInfo.PriestCost;
                break;
            case "demolish_rock":
            case "remove_crocodile":
            case "pay_nomad":
            case "open":
                gold = mInfo.GoldCost;
                stone = mInfo.StoneCost;
                builders = mInfo.WorkersCost;
                priests = mInfo.PriestCost;
                break;
        }
    }

    /// <summary>
    /// A market's trade (1 to 3) at its deal: the stones it takes, its TRADE_N stone cost by the
    /// deal's stone percentage but at most STONECAP, and the gold it gives, its TRADE_N gold by the
    /// deal's gold multiplier; true when no deal gives more gold for that trade.
    /// </summary>
    private bool GetMarketTrade(string trade, out int stone, out int gold)
    {
        MarketBuildingInfo market = (MarketBuildingInfo)mInfo;
        string deal = Deals[market.DealsOrder[mDeal]];
        stone = Mathf.Min(market.StoneCap, Mathf.RoundToInt(GetInfoValue("Trade_" + trade + "_StoneCost") * GetInfoValue("Trade" + deal + "StonePercentage" + trade) / 100.0f));
        float multiplier = GetInfoValue("Trade" + deal + "GoldMultiplier" + trade);
        gold = Mathf.RoundToInt(GetInfoValue("Trade_" + trade + "_Gold") * multiplier);
        return Array.TrueForAll(Deals, other => GetInfoValue("Trade" + other + "GoldMultiplier" + trade) <= multiplier);
    }

    /// <summary>
    /// The port's offer at its tier: the gold and stones it takes and those it gives (stones for
    /// gold, gold for stones; a priest, a worker, a camel or an elephant costs both); its kind.
    /// </summary>
    private string GetPortOffer(out int gold, out int stone, out int gainedGold, out int gainedStone)
    {
        string[] offer = mPortOffer.Split(':');
        gold = stone = gainedGold = gainedStone = 0;
        switch (offer[0])
        {
            case "StoneForGold":
                stone = (int)GetInfoValue("StoneForGold_Stone_" + offer[1]);
                gainedGold = (int)GetInfoValue("StoneForGold_Gold_" + offer[1]);
                break;
            case "GoldForStone":
                gold = (int)GetInfoValue("GoldForStone_Gold_" + offer[1]);
                gainedStone = (int)GetInfoValue("GoldForStone_Stone_" + offer[1]);
                break;
            default:
                gold = (int)GetInfoValue("GoldFor" + offer[0] + "_" + offer[1]);
                stone = (int)GetInfoValue("StoneFor" + offer[0] + "_" + offer[1]);
                break;
        }
        return offer[0];
    }

    /// <summary>
    /// The field of that name of the building's info (its tiers and deals are numbered fields).
    /// </summary>
    private float GetInfoValue(string field)
    {
        return Convert.ToSingle(mInfo.GetType().GetField(field).GetValue(mInfo));
    }

    /// <summary>
    /// The building's text: its description, and the temple's gold, the market's deal or the
    /// port's offer.
    /// </summary>
    private void UpdateTradeText()
    {
        InfoText = mInfo.Description;
        if (mInfo is TempleBuildingInfo)
        {
            UpdateTempleContentText();
        }
        else if (mInfo is MarketBuildingInfo)
        {
            InfoText += "\n" + LocalizationManager.GetLocalizedText("MARKET_DEAL_" + Deals[((MarketBuildingInfo)mInfo).DealsOrder[mDeal]].ToUpperInvariant()).str;
        }
        else if (mPortOffer != null)
        {
            // Each offer takes or gives gold, and stones: the text shows both amounts.
            int gold, stone, gainedGold, gainedStone;
            string kind = GetPortOffer(out gold, out stone, out gainedGold, out gainedStone);
            InfoText += "\n" + LocalizationManager.GetLocalizedText("PORT_OFFER_" + kind.ToUpperInvariant()).str
                .Replace("%G", (gold + gainedGold).ToString()).Replace("%S", (stone + gainedStone).ToString());
        }
    }

    /// <summary>
    /// The mount a spruce-up action names: "Camel" or "Elephant".
    /// </summary>
    private static CharacterType GetMount(string name)
    {
        return (CharacterType)Enum.Parse(typeof(CharacterType), "CharacterType_" + name);
    }

    private void OnBuilt()
    {
        SetBuildingInfo(mPendingInfo);
        mPendingInfo = null;
        mRentTime = 0.0f;
        // Only the menu of this building changes; another's, rebuilt, would lose a button held down.
        BottomMenuGUI menu = (BottomMenuGUI)FindObjectOfType(typeof(BottomMenuGUI));
        if (menu.GetCurrentMenu() != 0 && menu.GetCurrentBuildingID() == mUniqueID)
        {
            menu.UpdateMenu();
        }
        if (mInfo.buildingTypeID != BuildingTypeID.BuildSite)
        {
            AchievementManager.Instance().EventOnBuildingsBuilt();
        }
    }

    /// <summary>
    /// The building waits again: the workers and priests of the action walk back to the
    /// sanctuary, where they are free again.
    /// </summary>
    private void EndAction()
    {
        CharacterManager.Instance().RecallWorkers(this);
        mAction = null;
        mState = new Building.StateWaiting();
        mBusyBuilders = mBusyPriests = mSpentGold = mSpentStone = mEaterCharacters = 0;
    }

    /// <summary>
    /// Stops the action running: what it cost is given back, which is no gain (a port's offer
    /// stands again).
    /// </summary>
    public void CancelAction()
    {
        if (mAction == null)
        {
            return;
        }
        bool exchange = mAction == "exchange";
        ResourceManager.Instance().GiveBack(mSpentGold, mSpentStone);
        mPendingInfo = null;
        EndAction();
        if (exchange)
        {
            mState = new Building.State(Building.BuildingState.StatePortTradeAvailable, ((PortBuildingInfo)mInfo).TimeBetweenOffersInSeconds);
        }
    }

    public enum BuildingState
    {
        Waiting, InConstruction, Upgrading, Demolishing, DemolishingRock, PayingNomad, RemoveCrocodile, InTraining, WaitingForWorker, WaitingForPriest, Collecting, SpruceUpTransition, ExtractingRessource_Level1, ExtractingRessource_Level2, ExtractingRessource_Level3, StatePortWaitingForPriest, StatePortWaitingAndTrading, StatePortActivating, StatePortWaitingForTradingPriest, StatePortWaitingForTrade, StatePortTradeAvailable
    }

    /// <summary>
    /// What the building is doing: an action of some seconds (its type and time, so that it can
    /// be kept as plain values); the building's action says what it does at the end.
    /// </summary>
    public class State
    {
        [SimpleAttribute]
        private Building.BuildingState mType;
        [SimpleAttribute]
        private float mDuration;
        [SimpleAttribute]
        private float mElapsed;

        public State(Building.BuildingState type, float duration)
        {
            mType = type;
            mDuration = duration;
        }

        public Building.BuildingState Type
        {
            get { return mType; }
        }

        /// <summary>
        /// True once the action's time is over.
        /// </summary>
        public bool Advance(float deltaTime)
        {
            mElapsed += deltaTime;
            return mElapsed >= mDuration;
        }

        public float GetProgress()
        {
            return mDuration > 0 ? Mathf.Clamp01(mElapsed / mDuration) : 0.0f;
        }
    }

    public class StateWaiting : Building.State
    {
        public StateWaiting() : base(Building.BuildingState.Waiting, 0.0f)
        {
        }
    }
}
