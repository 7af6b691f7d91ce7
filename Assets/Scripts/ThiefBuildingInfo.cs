/*
 * Holds a thief's movement, timing and gold settings from the loader and picks a skin by a
 * weighted draw over four chance values.
 */
using UnityEngine;

public class ThiefBuildingInfo : BuildingInfo
{
	public float Speed;
	public float MinimumFrequencyInSeconds;
	public float MaximumFrequencyInSeconds;
	public float TimeToStealInSeconds;
	public int GoldPossesed;
	public float TimeToGetBackMoneyInSeconds;
	public int MaximumGoldStolen;
	//CHances: Normal Tree Camel Croco
	public int[] ThiefSkinChances = new int[4];
	
	public enum ThiefSkin
	{
		Normal, Tree, Camel, Croco, None
	};
	
	public ThiefSkin GetRandomSkin()
	{
		// The integer Random.Range excludes its upper bound, so the draw is 0 to 100 inclusive.
		// The tests below compare it with running sums of the chances: with 50, 30, 20 and 0, a
		// draw of 0–50 gives Normal, 51–80 gives Tree, and 81–100 gives Camel.
		int random = Random.Range(0, 101);
		
		if (ThiefSkinChances[0] != 0 && random <= ThiefSkinChances[0])
			return ThiefSkin.Normal;
		
		if (ThiefSkinChances[1] != 0 && random <= ThiefSkinChances[0] + ThiefSkinChances[1])
			return ThiefSkin.Tree;
		
		if (ThiefSkinChances[2] != 0 && random <= ThiefSkinChances[0] + ThiefSkinChances[1] + ThiefSkinChances[2])
			return ThiefSkin.Camel;
		
		// Croco is the fallback for any draw above the earlier sums, so it is returned even when
		// its own chance is 0, for example with chances of 30, 30, 30 and 0 and a draw of 95.
		return ThiefSkin.Croco;
	}
}
