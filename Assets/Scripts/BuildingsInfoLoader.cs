/*
 * Builds a static table of building settings, keyed by each building's type string, from a
 * sectioned config, and answers lookups by name or by type ID. On Awake, LoadBuildings reads a
 * local text asset through AssetLoader and ConfigManager and passes the resulting node list to
 * ParseConfig. It then sends BuildingsInfoLoaderCompleted to the components on the same
 * GameObject. The table is static, so it outlives each loader; if it already holds entries,
 * LoadBuildings only sends the message. The getConfig coroutine follows the same parse-and-notify
 * path, using the text of www once that request finishes. ParseConfig gathers the value nodes of
 * each section and, at the end of every BUILDING section, builds a settings object whose class
 * depends on the type ID, fills the shared fields and stores it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class BuildingsInfoLoader : MonoBehaviour, IDisposable {

	/// <summary>
	/// Request whose text getConfig parses; Dispose(true) disposes it and sets the field to null,
	/// so a second Dispose does nothing.
	/// </summary>
	private WWW www;
	
	public readonly string DEV_LOADING_PATH = "http://dev.studio.example/pyramid/";

	//Json loading
	private static Dictionary<string, BuildingInfo> BuildingsInfo = new Dictionary<string, BuildingInfo>();

	
	/// <summary>
	/// The dictionary indexer throws when the key is absent, or when the key is null, and the catch
	/// turns either case into a log line and a null result. Callers must check for null, which is
	/// also what they get before any config has been parsed.
	/// </summary>
	public static BuildingInfo GetBuildingInfo(string buildingName)
	{
		try
		{

			return BuildingsInfo[buildingName];
		}
		catch
		{
			Debug.Log("Unknown Building");
		}

		return null;
	}
	
	/// <summary>
	/// Linear scan over every stored entry that returns the first one with a matching ID. If two
	/// building types share an ID, the dictionary's enumeration order decides which one is
	/// returned. With no match it logs the ID and returns null.
	/// </summary>
	public static BuildingInfo GetBuildingInfo(BuildingTypeID buildingtype)
	{
		foreach (BuildingInfo building in BuildingsInfo.Values)
		{
			if (building.buildingTypeID == buildingtype)
				return building;
		}
		
		Debug.Log("Unknown Building : " + buildingtype);
		
		return null;
	}

	/// <summary>
	/// Returns a new list built from the keys, so callers can change it without touching the shared
	/// table.
	/// </summary>
	public static List<string> GetListOfTypeNames()
	{
		return new List<string>(BuildingsInfo.Keys);
	}
	
	IEnumerator getConfig()
	{
		yield return www; 
		string configstring = www.text;
		List<Node> config_array = new List<Node>();
		config_array = ConfigManager.getConfig(configstring);
		ParseConfig(config_array);
		// Unity's SendMessage calls a method of this name on every MonoBehaviour of this
		// GameObject; with the default options it logs an error when no component has one.
		SendMessage("BuildingsInfoLoaderCompleted");
	}

	
	private void LoadBuildings()
	{
		// The table is static, so a later loader, for example in a new scene, finds it filled.
		// Skipping the parse here also keeps ParseConfig from adding the same keys again, which
		// would make Dictionary.Add throw.
		if (BuildingsInfo.Count > 0)
		{
			SendMessage("BuildingsInfoLoaderCompleted");
			return;
		}
		TextAsset txt = AssetLoader.Load<TextAsset>("Configs/Buildings");
		

		List<Node> config_array = new List<Node>();
		// If the asset is not found, the list stays empty and ParseConfig adds nothing. The
		// completion message is still sent, and every later lookup returns null.
		if(txt != null)
		{
			config_array = ConfigManager.getConfig(txt);
		}
		ParseConfig(config_array);
		SendMessage("BuildingsInfoLoaderCompleted");

	}
	
	
	/// <summary>
	/// Walks the flat node list in order and treats each BUILDING section as one record. Every key
	/// that a branch reads must be present with the expected node type. A missing key makes the
	/// indexer throw, and a node of another type makes the as-cast give null, so reading its value
	/// throws. Neither exception is caught here, so parsing stops at that record, and the buildings
	/// already added stay in the table.
	/// </summary>
	private static void ParseConfig(List<Node> config_array)
	{
		// Holds the values of the section being read, keyed by node name. A repeated name within
		// one section keeps only its last value.
		Dictionary<string, ValueNode> buffer = new Dictionary<string, ValueNode>();
		foreach (Node node in config_array)
		{
			if (node is BeginSectionNode)
			{
				// Every section start clears the buffer, including a section nested inside a
				// BUILDING section, so values read before a nested section are lost to the
				// enclosing record.
				buffer.Clear();
			}
			else if (node is ValueNode)
			{
				buffer[node.name] = node as ValueNode;
			}
			else if (node is EndSectionNode && node.name == "BUILDING")
			{
				// Only the end of a section named BUILDING produces a record. The end of any other
				// section leaves the buffer as it is until the next section starts.
				BuildingInfo childInfo;
				// The integer read from BUILDINGTYPEID is cast to the enum without a range check.
				// A value that matches no named case reaches the default branch and is then sorted
				// by its numeric range.
				BuildingTypeID typeID = (BuildingTypeID)(buffer["BUILDINGTYPEID"] as IntNode).intValue;
				
				switch (typeID)
				{
				case BuildingTypeID.Sanctuary:
					// Sanctuary records read ten keys for hiring priests and workers and for
					// converting to camels and elephants; the integer and float types must match
					// the casts used here.
					childInfo = new SanctuaryBuildingInfo()
					{
						MaximumPriest 						= (buffer["MAXIMUM_PRIEST"] as IntNode).intValue,
						MaximumWorker 						= (buffer["MAXIMUM_WORKER"] as IntNode).intValue,
						HirePriestTimeInSecond 				= (buffer["HIREPRIESTTIMEINSECOND"] as FloatNode).floatValue,
						HireWorkerTimeInSecond 				= (buffer["HIREWORKERTIMEINSECOND"] as FloatNode).floatValue,
						HirePriestCost 						= (buffer["HIREPRIESTCOST"] as IntNode).intValue,
						HireWorkerCost 						= (buffer["HIREWORKERCOST"] as IntNode).intValue,
						CamelCost 							= (buffer["CAMELCOST"] as IntNode).intValue,
						ElephantCost 						= (buffer["ELEPHANTCOST"] as IntNode).intValue,
						TimeToSpruceToCamel 				= (buffer["TIMETOSPRUCETOCAMELINSECONDS"] as FloatNode).floatValue,
						TimeToSpruceToElephant 				= (buffer["TIMETOSPRUCETOELEPHANTINSECONDS"] as FloatNode).floatValue
					};
					break;
				case BuildingTypeID.Quarry:
					// Quarry records read 36 keys: three trade tiers, each with a plain, a camel
					// and an elephant variant, and four values per trade.
					childInfo = new QuarryBuildingInfo()
					{
						Trade_1_TimeInSecond 				= (buffer["TRADE_1_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_1_GoldCost 					= (buffer["TRADE_1_GOLDCOST"] as IntNode).intValue,
						Trade_1_Stone 						= (buffer["TRADE_1_STONE"] as IntNode).intValue,
						Trade_1_Required_Worker				= (buffer["TRADE_1_REQUIRED_WORKER"] as IntNode).intValue,
						
						Trade_2_TimeInSecond 				= (buffer["TRADE_2_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_2_GoldCost 					= (buffer["TRADE_2_GOLDCOST"] as IntNode).intValue,
						Trade_2_Stone 						= (buffer["TRADE_2_STONE"] as IntNode).intValue,
						Trade_2_Required_Worker				= (buffer["TRADE_2_REQUIRED_WORKER"] as IntNode).intValue,
						
						Trade_3_TimeInSecond 				= (buffer["TRADE_3_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_3_GoldCost 					= (buffer["TRADE_3_GOLDCOST"] as IntNode).intValue,
						Trade_3_Stone 						= (buffer["TRADE_3_STONE"] as IntNode).intValue,
						Trade_3_Required_Worker				= (buffer["TRADE_3_REQUIRED_WORKER"] as IntNode).intValue,
						
						
						
						Trade_1_Camel_TimeInSecond 			= (buffer["TRADE_1_CAMEL_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_1_Camel_GoldCost 				= (buffer["TRADE_1_CAMEL_GOLDCOST"] as IntNode).intValue,
						Trade_1_Camel_Stone 				= (buffer["TRADE_1_CAMEL_STONE"] as IntNode).intValue,
						Trade_1_Camel_Required_Worker		= (buffer["TRADE_1_CAMEL_REQUIRED_WORKER"] as IntNode).intValue,
						
						Trade_2_Camel_TimeInSecond 			= (buffer["TRADE_2_CAMEL_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_2_Camel_GoldCost 				= (buffer["TRADE_2_CAMEL_GOLDCOST"] as IntNode).intValue,
						Trade_2_Camel_Stone 				= (buffer["TRADE_2_CAMEL_STONE"] as IntNode).intValue,
						Trade_2_Camel_Required_Worker		= (buffer["TRADE_2_CAMEL_REQUIRED_WORKER"] as IntNode).intValue,
						
						Trade_3_Camel_TimeInSecond 			= (buffer["TRADE_3_CAMEL_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_3_Camel_GoldCost 				= (buffer["TRADE_3_CAMEL_GOLDCOST"] as IntNode).intValue,
						Trade_3_Camel_Stone 				= (buffer["TRADE_3_CAMEL_STONE"] as IntNode).intValue,
						Trade_3_Camel_Required_Worker		= (buffer["TRADE_3_CAMEL_REQUIRED_WORKER"] as IntNode).intValue,
						
						
						Trade_1_Elephant_TimeInSecond 		= (buffer["TRADE_1_ELEPHANT_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_1_Elephant_GoldCost 			= (buffer["TRADE_1_ELEPHANT_GOLDCOST"] as IntNode).intValue,
						Trade_1_Elephant_Stone 				= (buffer["TRADE_1_ELEPHANT_STONE"] as IntNode).intValue,
						Trade_1_Elephant_Required_Worker	= (buffer["TRADE_1_ELEPHANT_REQUIRED_WORKER"] as IntNode).intValue,
						
						Trade_2_Elephant_TimeInSecond 		= (buffer["TRADE_2_ELEPHANT_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_2_Elephant_GoldCost 			= (buffer["TRADE_2_ELEPHANT_GOLDCOST"] as IntNode).intValue,
						Trade_2_Elephant_Stone 				= (buffer["TRADE_2_ELEPHANT_STONE"] as IntNode).intValue,
						Trade_2_Elephant_Required_Worker	= (buffer["TRADE_2_ELEPHANT_REQUIRED_WORKER"] as IntNode).intValue,
						
						Trade_3_Elephant_TimeInSecond 		= (buffer["TRADE_3_ELEPHANT_TIMEINSECOND"] as FloatNode).floatValue,
						Trade_3_Elephant_GoldCost 			= (buffer["TRADE_3_ELEPHANT_GOLDCOST"] as IntNode).intValue,
						Trade_3_Elephant_Stone 				= (buffer["TRADE_3_ELEPHANT_STONE"] as IntNode).intValue,
						Trade_3_Elephant_Required_Worker	= (buffer["TRADE_3_ELEPHANT_REQUIRED_WORKER"] as IntNode).intValue
					};
					break;
				case BuildingTypeID.Temple:
					// Temple records read only its two gold limits on top of the common fields.
					childInfo = new TempleBuildingInfo()
					{
						MaximumGoldKept					= (buffer["MAXIMUMGOLDKEPT"] as IntNode).intValue,
						MaximumGoldPerCollect			= (buffer["MAXIMUMGOLDPERCOLLECT"] as IntNode).intValue
					};
					break;
				case BuildingTypeID.Market:
					// The MarketBuildingInfo constructor has already shuffled DealsOrder, so each
					// market record gets its random deal order once, at parse time.
					childInfo = new MarketBuildingInfo()
					{
						TimeBeforeDeal						= (buffer["TIMEBEFOREDEAL"] as FloatNode).floatValue,
						TradeBadStonePercentage1			= (buffer["TRADEBADSTONEPERCENTAGE1"] as FloatNode).floatValue,
						TradeBadStonePercentage2			= (buffer["TRADEBADSTONEPERCENTAGE2"] as FloatNode).floatValue,
						TradeBadStonePercentage3			= (buffer["TRADEBADSTONEPERCENTAGE3"] as FloatNode).floatValue,
						
						TradeBadGoldMultiplier1				= (buffer["TRADEBADGOLDMULTIPLIER1"] as FloatNode).floatValue,
						TradeBadGoldMultiplier2				= (buffer["TRADEBADGOLDMULTIPLIER2"] as FloatNode).floatValue,
						TradeBadGoldMultiplier3				= (buffer["TRADEBADGOLDMULTIPLIER3"] as FloatNode).floatValue,
						
						TradeBestStonePercentage1			= (buffer["TRADEBESTSTONEPERCENTAGE1"] as FloatNode).floatValue,
						TradeBestStonePercentage2			= (buffer["TRADEBESTSTONEPERCENTAGE2"] as FloatNode).floatValue,
						TradeBestStonePercentage3			= (buffer["TRADEBESTSTONEPERCENTAGE3"] as FloatNode).floatValue,
						
						TradeBestGoldMultiplier1			= (buffer["TRADEBESTGOLDMULTIPLIER1"] as FloatNode).floatValue,
						TradeBestGoldMultiplier2			= (buffer["TRADEBESTGOLDMULTIPLIER2"] as FloatNode).floatValue,
						TradeBestGoldMultiplier3			= (buffer["TRADEBESTGOLDMULTIPLIER3"] as FloatNode).floatValue,
						
						TradeMaxStonePercentage1			= (buffer["TRADEMAXSTONEPERCENTAGE1"] as FloatNode).floatValue,
						TradeMaxStonePercentage2			= (buffer["TRADEMAXSTONEPERCENTAGE2"] as FloatNode).floatValue,
						TradeMaxStonePercentage3			= (buffer["TRADEMAXSTONEPERCENTAGE3"] as FloatNode).floatValue,

						TradeMaxGoldMultiplier1				= (buffer["TRADEMAXGOLDMULTIPLIER1"] as FloatNode).floatValue,
						TradeMaxGoldMultiplier2				= (buffer["TRADEMAXGOLDMULTIPLIER2"] as FloatNode).floatValue,
						TradeMaxGoldMultiplier3				= (buffer["TRADEMAXGOLDMULTIPLIER3"] as FloatNode).floatValue,

						Trade_1_StoneCost 					= (buffer["TRADE_1_STONECOST"] as IntNode).intValue,
						Trade_1_Gold 						= (buffer["TRADE_1_GOLD"] as IntNode).intValue,

						Trade_2_StoneCost 					= (buffer["TRADE_2_STONECOST"] as IntNode).intValue,
						Trade_2_Gold 						= (buffer["TRADE_2_GOLD"] as IntNode).intValue,

						Trade_3_StoneCost 					= (buffer["TRADE_3_STONECOST"] as IntNode).intValue,
						Trade_3_Gold 						= (buffer["TRADE_3_GOLD"] as IntNode).intValue,

						StoneCap						= (buffer["STONECAP"] as IntNode).intValue
					};
					break;
				default:
					// IDs from 4001 to 4050, both ends included, become thieves. For example, 4050
					// is a thief, and 4051 goes on to the port test and then to the plain
					// BuildingInfo.
					if ((int)typeID >= 4001 && (int)typeID <= 4050)
					{
						// Built in steps instead of with an object initializer because the skin
						// chances go into the four-slot array that ThiefBuildingInfo's field
						// initializer already created. Slots 0 to 3 follow the order Normal, Tree,
						// Camel, Croco, which GetRandomSkin relies on.
						ThiefBuildingInfo thiefBuildingInfo = new ThiefBuildingInfo();
						thiefBuildingInfo.Speed = (buffer["SPEED"] as FloatNode).floatValue;
						thiefBuildingInfo.MinimumFrequencyInSeconds = (buffer["MINIMUMFREQUENCYINSECONDS"] as FloatNode).floatValue;
						thiefBuildingInfo.MaximumFrequencyInSeconds = (buffer["MAXIMUMFREQUENCYINSECONDS"] as FloatNode).floatValue;
						thiefBuildingInfo.TimeToStealInSeconds = (buffer["TIMETOSTEALINSECONDS"] as FloatNode).floatValue;
						thiefBuildingInfo.GoldPossesed = (buffer["GOLDPOSSESED"] as IntNode).intValue;
						thiefBuildingInfo.TimeToGetBackMoneyInSeconds = (buffer["TIMETOGETBACKMONEYINSECONDS"] as FloatNode).floatValue;
						thiefBuildingInfo.MaximumGoldStolen = (buffer["MAXIMUMGOLDSTOLEN"] as IntNode).intValue;
						
						thiefBuildingInfo.ThiefSkinChances[0] = (buffer["NORMALSKINCHANCES"] as IntNode).intValue;
						thiefBuildingInfo.ThiefSkinChances[1] = (buffer["TREESKINCHANCES"] as IntNode).intValue;
						thiefBuildingInfo.ThiefSkinChances[2] = (buffer["CAMELSKINCHANCES"] as IntNode).intValue;
						thiefBuildingInfo.ThiefSkinChances[3] = (buffer["CROCOSKINCHANCES"] as IntNode).intValue;
						childInfo = thiefBuildingInfo;
					}
					else if ((int)typeID >= 8001 && (int)typeID <= 8006)
					{
						// IDs from 8001 to 8006 become ports. IsPort is set to true here in code
						// instead of being read from the config.
						childInfo = new PortBuildingInfo()
						{
							IsPort								= true,
							ActivationCostInGold 				= (buffer["ACTIVATIONCOSTINGOLD"] as IntNode).intValue,
							TimeToActivateInSeconds 			= (buffer["TIMETOACTIVATEINSECONDS"] as FloatNode).floatValue,
							TimeToExchangeInSeconds 			= (buffer["TIMETOEXCHANGEINSECONDS"] as FloatNode).floatValue,
							TimeBetweenOffersInSeconds 			= (buffer["TIMEBETWEENOFFERSINSECONDS"] as FloatNode).floatValue,
							
							GoldForPriest_1 					= (buffer["GOLDFORPRIEST_1"] as IntNode).intValue,
							GoldForPriest_2 					= (buffer["GOLDFORPRIEST_2"] as IntNode).intValue,
							GoldForPriest_3 					= (buffer["GOLDFORPRIEST_3"] as IntNode).intValue,
							StoneForPriest_1 					= (buffer["STONEFORPRIEST_1"] as IntNode).intValue,
							StoneForPriest_2 					= (buffer["STONEFORPRIEST_2"] as IntNode).intValue,
							StoneForPriest_3 					= (buffer["STONEFORPRIEST_3"] as IntNode).intValue,
							
							GoldForWorker_1 					= (buffer["GOLDFORWORKER_1"] as IntNode).intValue,
							GoldForWorker_2 					= (buffer["GOLDFORWORKER_2"] as IntNode).intValue,
							GoldForWorker_3 					= (buffer["GOLDFORWORKER_3"] as IntNode).intValue,
							StoneForWorker_1 					= (buffer["STONEFORWORKER_1"] as IntNode).intValue,
							StoneForWorker_2 					= (buffer["STONEFORWORKER_2"] as IntNode).intValue,
							StoneForWorker_3 					= (buffer["STONEFORWORKER_3"] as IntNode).intValue,
							
							StoneForGold_Gold_1 				= (buffer["STONEFORGOLD_GOLD_1"] as IntNode).intValue,
							StoneForGold_Stone_1 				= (buffer["STONEFORGOLD_STONE_1"] as IntNode).intValue,
							StoneForGold_Gold_2 				= (buffer["STONEFORGOLD_GOLD_2"] as IntNode).intValue,
							StoneForGold_Stone_2 				= (buffer["STONEFORGOLD_STONE_2"] as IntNode).intValue,
							StoneForGold_Gold_3 				= (buffer["STONEFORGOLD_GOLD_3"] as IntNode).intValue,
							StoneForGold_Stone_3 				= (buffer["STONEFORGOLD_STONE_3"] as IntNode).intValue,
							StoneForGold_Gold_4 				= (buffer["STONEFORGOLD_GOLD_4"] as IntNode).intValue,
							StoneForGold_Stone_4 				= (buffer["STONEFORGOLD_STONE_4"] as IntNode).intValue,
							StoneForGold_Gold_5 				= (buffer["STONEFORGOLD_GOLD_5"] as IntNode).intValue,
							StoneForGold_Stone_5 				= (buffer["STONEFORGOLD_STONE_5"] as IntNode).intValue,
							StoneForGold_Gold_6 				= (buffer["STONEFORGOLD_GOLD_6"] as IntNode).intValue,
							StoneForGold_Stone_6 				= (buffer["STONEFORGOLD_STONE_6"] as IntNode).intValue,
							StoneForGold_Gold_7 				= (buffer["STONEFORGOLD_GOLD_7"] as IntNode).intValue,
							StoneForGold_Stone_7 				= (buffer["STONEFORGOLD_STONE_7"] as IntNode).intValue,
							StoneForGold_Gold_8 				= (buffer["STONEFORGOLD_GOLD_8"] as IntNode).intValue,
							StoneForGold_Stone_8 				= (buffer["STONEFORGOLD_STONE_8"] as IntNode).intValue,
							StoneForGold_Gold_9 				= (buffer["STONEFORGOLD_GOLD_9"] as IntNode).intValue,
							StoneForGold_Stone_9 				= (buffer["STONEFORGOLD_STONE_9"] as IntNode).intValue,
							StoneForGold_Gold_10 				= (buffer["STONEFORGOLD_GOLD_10"] as IntNode).intValue,
							StoneForGold_Stone_10 				= (buffer["STONEFORGOLD_STONE_10"] as IntNode).intValue,
							StoneForGold_Gold_11 				= (buffer["STONEFORGOLD_GOLD_11"] as IntNode).intValue,
							StoneForGold_Stone_11 				= (buffer["STONEFORGOLD_STONE_11"] as IntNode).intValue,
							StoneForGold_Gold_12 				= (buffer["STONEFORGOLD_GOLD_12"] as IntNode).intValue,
							StoneForGold_Stone_12 				= (buffer["STONEFORGOLD_STONE_12"] as IntNode).intValue,
							
							GoldForStone_Stone_1 				= (buffer["GOLDFORSTONE_STONE_1"] as IntNode).intValue, 
							GoldForStone_Gold_1 				= (buffer["GOLDFORSTONE_GOLD_1"] as IntNode).intValue,
							GoldForStone_Stone_2 				= (buffer["GOLDFORSTONE_STONE_2"] as IntNode).intValue,
							GoldForStone_Gold_2 				= (buffer["GOLDFORSTONE_GOLD_2"] as IntNode).intValue,
							GoldForStone_Stone_3 				= (buffer["GOLDFORSTONE_STONE_3"] as IntNode).intValue,
							GoldForStone_Gold_3 				= (buffer["GOLDFORSTONE_GOLD_3"] as IntNode).intValue,
							GoldForStone_Stone_4 				= (buffer["GOLDFORSTONE_STONE_4"] as IntNode).intValue,
							GoldForStone_Gold_4 				= (buffer["GOLDFORSTONE_GOLD_4"] as IntNode).intValue,
							GoldForStone_Stone_5 				= (buffer["GOLDFORSTONE_STONE_5"] as IntNode).intValue,
							GoldForStone_Gold_5 				= (buffer["GOLDFORSTONE_GOLD_5"] as IntNode).intValue,
							GoldForStone_Stone_6 				= (buffer["GOLDFORSTONE_STONE_6"] as IntNode).intValue,
							GoldForStone_Gold_6 				= (buffer["GOLDFORSTONE_GOLD_6"] as IntNode).intValue,
							GoldForStone_Stone_7 				= (buffer["GOLDFORSTONE_STONE_7"] as IntNode).intValue,
							GoldForStone_Gold_7 				= (buffer["GOLDFORSTONE_GOLD_7"] as IntNode).intValue,
							GoldForStone_Stone_8 				= (buffer["GOLDFORSTONE_STONE_8"] as IntNode).intValue,
							GoldForStone_Gold_8 				= (buffer["GOLDFORSTONE_GOLD_8"] as IntNode).intValue,
							GoldForStone_Stone_9 				= (buffer["GOLDFORSTONE_STONE_9"] as IntNode).intValue,
							GoldForStone_Gold_9 				= (buffer["GOLDFORSTONE_GOLD_9"] as IntNode).intValue,
							GoldForStone_Stone_10 				= (buffer["GOLDFORSTONE_STONE_10"] as IntNode).intValue,
							GoldForStone_Gold_10 				= (buffer["GOLDFORSTONE_GOLD_10"] as IntNode).intValue,
							GoldForStone_Stone_11 				= (buffer["GOLDFORSTONE_STONE_11"] as IntNode).intValue,
							GoldForStone_Gold_11 				= (buffer["GOLDFORSTONE_GOLD_11"] as IntNode).intValue,
							GoldForStone_Stone_12 				= (buffer["GOLDFORSTONE_STONE_12"] as IntNode).intValue,
							GoldForStone_Gold_12 				= (buffer["GOLDFORSTONE_GOLD_12"] as IntNode).intValue,
							
							GoldForCamel_1 						= (buffer["GOLDFORCAMEL_1"] as IntNode).intValue,
							GoldForCamel_2 						= (buffer["GOLDFORCAMEL_2"] as IntNode).intValue,
							GoldForCamel_3 						= (buffer["GOLDFORCAMEL_3"] as IntNode).intValue,
							StoneForCamel_1 					= (buffer["STONEFORCAMEL_1"] as IntNode).intValue,
							StoneForCamel_2 					= (buffer["STONEFORCAMEL_2"] as IntNode).intValue,
							StoneForCamel_3 					= (buffer["STONEFORCAMEL_3"] as IntNode).intValue,

							GoldForElephant_1 					= (buffer["GOLDFORELEPHANT_1"] as IntNode).intValue,
							GoldForElephant_2 					= (buffer["GOLDFORELEPHANT_2"] as IntNode).intValue,
							GoldForElephant_3 					= (buffer["GOLDFORELEPHANT_3"] as IntNode).intValue,
							StoneForElephant_1 					= (buffer["STONEFORELEPHANT_1"] as IntNode).intValue,
							StoneForElephant_2 					= (buffer["STONEFORELEPHANT_2"] as IntNode).intValue,
							StoneForElephant_3 					= (buffer["STONEFORELEPHANT_3"] as IntNode).intValue
						};
					}
					else
					{
						// Any other ID gets a plain BuildingInfo that carries only the common
						// fields set below.
						childInfo = new BuildingInfo();
					}

					break;
				}
				// Runs for every branch, so every record, whatever its subclass, must also contain
				// all of the common keys that follow.
				childInfo.buildingTypeID 			= typeID;
				// This string becomes the dictionary key at the Add below and is the name that
				// GetBuildingInfo(string) looks up.
				childInfo.buildingType				= (buffer["BUILDINGTYPE"] as StringNode).stringValue;
				childInfo.displayName				= (buffer["DISPLAYNAME"] as StringNode).stringValue;
				childInfo.GoldCost 					= (buffer["GOLDCOST"] as IntNode).intValue;
				childInfo.StoneCost 				= (buffer["STONECOST"] as IntNode).intValue;
				childInfo.WorkersCost 				= (buffer["WORKERSCOST"] as IntNode).intValue;
				childInfo.PriestCost 				= (buffer["PRIESTCOST"] as IntNode).intValue;
				childInfo.TimeToBuildInSeconds 		= (buffer["TIMETOBUILDINSECONDS"] as FloatNode).floatValue;
				
				childInfo.SelectionScaleMin 		= (buffer["SELECT_SCALE_MIN"] as FloatNode).floatValue;
				childInfo.SelectionScaleMax 		= (buffer["SELECT_SCALE_MAX"] as FloatNode).floatValue;
				childInfo.SelectionOffsetX 			= (buffer["SELECT_OFFSET_X"] as FloatNode).floatValue;
				childInfo.SelectionOffsetY 			= (buffer["SELECT_OFFSET_Y"] as FloatNode).floatValue;
				childInfo.TimeToCollectInSeconds 	= (buffer["TIMETOCOLLECTINSECONDS"] as FloatNode).floatValue;
				childInfo.TimeBetweenCollectionInSeconds = (buffer["TIMEBETWEENCOLLECTIONINSECONDS"] as FloatNode).floatValue;
				childInfo.CollectedGold 			= (buffer["COLLECTEDGOLD"] as IntNode).intValue;
				childInfo.CollectedStone 			= (buffer["COLLECTEDSTONE"] as IntNode).intValue;
				childInfo.IconOffsetX 				= (buffer["ICONOFFSETX"] as FloatNode).floatValue;
				childInfo.IconOffsetY 				= (buffer["ICONOFFSETY"] as FloatNode).floatValue;
				childInfo.IconName 					= (buffer["ICONNAME"] as StringNode).stringValue;
				childInfo.ProgressbarOffsetX 		= (buffer["PROGRESSBAROFFSETX"] as FloatNode).floatValue;
				childInfo.ProgressbarOffsetY 		= (buffer["PROGRESSBAROFFSETY"] as FloatNode).floatValue;
				childInfo.JoyPerHouse 				= (buffer["JOYPERHOUSE"] as IntNode).intValue;
				childInfo.NeedCamel 				= (buffer["NEED_CAMEL"] as BoolNode).boolValue;
				childInfo.NeedElephant 				= (buffer["NEED_ELEPHANT"] as BoolNode).boolValue;
				childInfo.ColliderOffsetX 			= (buffer["COLLIDER_OFFSETX"] as FloatNode).floatValue;
				childInfo.ColliderOffsetY 			= (buffer["COLLIDER_OFFSETY"] as FloatNode).floatValue;
				childInfo.ColliderScaleX 			= (buffer["COLLIDER_SCALEX"] as FloatNode).floatValue;
				childInfo.ColliderScaleY 			= (buffer["COLLIDER_SCALEY"] as FloatNode).floatValue;
				// Turns each "@@" in the description into a line break, so "Line one@@Line two"
				// becomes two lines.
				childInfo.Description 				= (buffer["DESCRIPTION"] as StringNode).stringValue.Replace("@@", "\n");
				// The kinds that the achievements, objectives and roads tell apart follow from the
				// type ID.
				childInfo.IsEmbelish				= typeID >= BuildingTypeID.Fountain && typeID <= BuildingTypeID.Wall_Level3;
				// Only these four IDs are obstacles; the flag is computed and never read from the
				// config.
				childInfo.IsObstacle				= typeID == BuildingTypeID.Rock || typeID == BuildingTypeID.Crocodile || typeID == BuildingTypeID.Nomad || typeID == BuildingTypeID.BridgeSite;
				childInfo.IsHiddenTreasure			= typeID == BuildingTypeID.HiddenTreasure;
				childInfo.IsSpecial					= typeID == BuildingTypeID.Pyramid;

				// Dictionary.Add throws on a building type that is already present, which stops
				// the parse. Two BUILDING sections must therefore never share a BUILDINGTYPE.
				BuildingsInfo.Add(childInfo.buildingType, childInfo);
			}
		}
	}
	
	/// <summary>
	/// Empties the shared table, so the next LoadBuildings parses the asset again instead of only
	/// sending the completion message.
	/// </summary>
	private static void ClearBuildings()
	{
		BuildingsInfo.Clear();
	}
	
	/// <summary>
	/// Unity calls Awake once per component instance, so each loader either parses the config or,
	/// when the table is already filled, just re-sends the completion message.
	/// </summary>
	public void Awake()
    {
		LoadBuildings();
	}

	/// <summary>
	/// During finalization the www reference may already have been finalized, so Dispose(false)
	/// leaves it alone.
	/// </summary>
	~BuildingsInfoLoader()
	{
		Dispose(false);
	}
	
	/// <summary>
	/// After www has been released there is nothing left for the finalizer to do, so
	/// SuppressFinalize skips it.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	
	private void Dispose(bool disposing)
	{
		if (disposing)
		{
			if ((null != www))
			{
				www.Dispose();
				www = null;
			}
		}
	}
}
