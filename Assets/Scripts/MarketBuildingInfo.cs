/*
 * Holds a market's trade settings, which the building loader reads from the config, and a random
 * order for its three deals. The constructor calls ShuffleDeals, so each new instance starts with
 * a permutation of 0, 1 and 2 in DealsOrder.
 */
using UnityEngine;

public class MarketBuildingInfo : BuildingInfo
{
	//TRADE
	public float TimeBeforeDeal;
	public int StoneCap;

	public float TradeBadStonePercentage1;
	public float TradeBadStonePercentage2;
	public float TradeBadStonePercentage3;
	
	public float TradeBadGoldMultiplier1;
	public float TradeBadGoldMultiplier2;
	public float TradeBadGoldMultiplier3;
	
	public float TradeBestStonePercentage1;
	public float TradeBestStonePercentage2;
	public float TradeBestStonePercentage3;
	
	public float TradeBestGoldMultiplier1;
	public float TradeBestGoldMultiplier2;
	public float TradeBestGoldMultiplier3;
	
	public float TradeMaxStonePercentage1;
	public float TradeMaxStonePercentage2;
	public float TradeMaxStonePercentage3;
	
	
	public float TradeMaxGoldMultiplier1;
	public float TradeMaxGoldMultiplier2;
	public float TradeMaxGoldMultiplier3;
	
	public int Trade_1_StoneCost;
	public int Trade_1_Gold;
	
	public int Trade_2_StoneCost;
	public int Trade_2_Gold;
	
	public int Trade_3_StoneCost;
	public int Trade_3_Gold;
	
	/// <summary>
	/// Contains 0, 1 and 2 in random order after each shuffle.
	/// </summary>
	public int[] DealsOrder;
	
	public MarketBuildingInfo()
	{
		ShuffleDeals();
	}
	
	public void ShuffleDeals()
	{
		// Each call makes a new array, so code that kept the old array still sees the old order.
		DealsOrder = new int[3] {0, 1, 2};
		
		for (int i = 0; i < DealsOrder.Length; ++i)
		{
			// The integer overload of Random.Range excludes its upper bound: the partner is one of
			// the indices from i to the last, so each order is equally likely.
			int random = Random.Range(i, DealsOrder.Length);
			int tmp = DealsOrder[i];
			DealsOrder[i] = DealsOrder[random];
			DealsOrder[random] = tmp;
		}
	}
}
