// Stand-in for the publisher's BFG SDK more-games binding: the call is logged.
using UnityEngine;

public static class BFGMoreGamesBinding
{
    public static void Init()
    {
        Debug.Log("BFG: MoreGames Init");
    }
}
