// Stand-in for the publisher's BFG SDK ad binding: there are no ads; the call is logged.
using UnityEngine;

public static class BFGAdBinding
{
    public static void Stop()
    {
        Debug.Log("BFG: Ad Stop");
    }
}
