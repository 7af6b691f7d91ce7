/*
 * Plain data for a port building: activation cost and timings, and three tiers of gold and stone
 * prices for priests, workers, camels and elephants. It also holds twelve stone-for-gold and
 * twelve gold-for-stone exchange pairs. The loader sets every field from the upper-case config key
 * of the same name when the type ID lies between 8001 and 8006, and it also sets IsPort to true.
 */
using UnityEngine;

public class PortBuildingInfo : BuildingInfo
{	
	/// <summary>
	/// Read as an integer, while the three timings that follow are read as floats, so the config
	/// entries must use those types.
	/// </summary>
	public int ActivationCostInGold;
	public float TimeToActivateInSeconds;
	public float TimeToExchangeInSeconds;
	public float TimeBetweenOffersInSeconds;
	
	public int GoldForPriest_1;
	public int GoldForPriest_2;
	public int GoldForPriest_3;
	public int StoneForPriest_1;
	public int StoneForPriest_2;
	public int StoneForPriest_3;
	
	public int GoldForWorker_1;
	public int GoldForWorker_2;
	public int GoldForWorker_3;
	public int StoneForWorker_1;
	public int StoneForWorker_2;
	public int StoneForWorker_3;
	
	/// <summary>
	/// Fields with the same number form one pair, and the loader reads pairs 1 through 12.
	/// </summary>
	public int StoneForGold_Gold_1;
	public int StoneForGold_Stone_1;
	public int StoneForGold_Gold_2;
	public int StoneForGold_Stone_2;
	public int StoneForGold_Gold_3;
	public int StoneForGold_Stone_3;
	public int StoneForGold_Gold_4;
	public int StoneForGold_Stone_4;
	public int StoneForGold_Gold_5;
	public int StoneForGold_Stone_5;
	public int StoneForGold_Gold_6;
	public int StoneForGold_Stone_6;
	public int StoneForGold_Gold_7;
	public int StoneForGold_Stone_7;
	public int StoneForGold_Gold_8;
	public int StoneForGold_Stone_8;
	public int StoneForGold_Gold_9;
	public int StoneForGold_Stone_9;
	public int StoneForGold_Gold_10;
	public int StoneForGold_Stone_10;
	public int StoneForGold_Gold_11;
	public int StoneForGold_Stone_11;
	public int StoneForGold_Gold_12;
	public int StoneForGold_Stone_12;
	
	/// <summary>
	/// This block lists Stone before Gold, the opposite of the block above. The loader assigns each
	/// field by name, so the order here has no effect.
	/// </summary>
	public int GoldForStone_Stone_1;
	public int GoldForStone_Gold_1;
	public int GoldForStone_Stone_2;
	public int GoldForStone_Gold_2;
	public int GoldForStone_Stone_3;
	public int GoldForStone_Gold_3;
	public int GoldForStone_Stone_4;
	public int GoldForStone_Gold_4;
	public int GoldForStone_Stone_5;
	public int GoldForStone_Gold_5;
	public int GoldForStone_Stone_6;
	public int GoldForStone_Gold_6;
	public int GoldForStone_Stone_7;
	public int GoldForStone_Gold_7;
	public int GoldForStone_Stone_8;
	public int GoldForStone_Gold_8;
	public int GoldForStone_Stone_9;
	public int GoldForStone_Gold_9;
	public int GoldForStone_Stone_10;
	public int GoldForStone_Gold_10;
	public int GoldForStone_Stone_11;
	public int GoldForStone_Gold_11;
	public int GoldForStone_Stone_12;
	public int GoldForStone_Gold_12;
	
	/// <summary>
	/// Camel and elephant prices each come in three numbered tiers, with the gold and stone values
	/// of the same tier sharing its number.
	/// </summary>
	public int GoldForCamel_1;
	public int GoldForCamel_2;
	public int GoldForCamel_3;
	public int StoneForCamel_1;
	public int StoneForCamel_2;
	public int StoneForCamel_3;
	
	public int GoldForElephant_1;
	public int GoldForElephant_2;
	public int GoldForElephant_3;
	public int StoneForElephant_1;
	public int StoneForElephant_2;
	public int StoneForElephant_3;
}
