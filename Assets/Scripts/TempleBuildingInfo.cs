/*
 * Holds the two temple limits that the loader reads from MAXIMUMGOLDKEPT and
 * MAXIMUMGOLDPERCOLLECT.
 */
using UnityEngine;

public class TempleBuildingInfo : BuildingInfo
{	
	public int MaximumGoldKept;
	public int MaximumGoldPerCollect;
}
