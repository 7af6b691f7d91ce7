// Stand-in for the publisher's BFG SDK dashboard binding: the call is logged.
using UnityEngine;

public static class BFGDashboardBinding
{
    public static void Init()
    {
        Debug.Log("BFG: Dashboard Init");
    }
}
