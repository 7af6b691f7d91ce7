/*
 * Holds inspector-editable development and production key and secret strings plus a boolean; this
 * class never reads them itself.
 */
using UnityEngine;


public class UrbanAirshipIOSTestLogic : MonoBehaviour
{
	public bool inProduction;
	public string developmentAppKey = string.Empty;
	public string developmentAppSecret = string.Empty;
	public string productionAppKey = string.Empty;
	public string productionAppSecret = string.Empty;
}
