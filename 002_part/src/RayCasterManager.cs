// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class RayCasterManager
{
    public static void OnLevelWasLoaded(int level) { throw new System.NotImplementedException(); }
}
