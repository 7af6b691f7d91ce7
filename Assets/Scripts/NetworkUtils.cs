using UnityEngine;

/// <summary>
/// Reports only whether a network route exists, not whether a server can be reached.
/// </summary>
public static class NetworkUtils
{
	// Checks if the network is reachable
	public static bool isNetworkAvailable ()
	{
		return (Application.internetReachability != NetworkReachability.NotReachable);
	}
}
