// Stand-in for the publisher's BFG SDK splash (cross-promotion) binding: nothing is shown; the call is logged.
using UnityEngine;

public static class BFGSplashBinding
{
    public static void StartSplash()
    {
        Debug.Log("BFG: Splash StartSplash");
    }
}
