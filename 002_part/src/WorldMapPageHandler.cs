// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldMapPageHandler
{
    public static WorldMapPageHandler Instance() { throw new System.NotImplementedException(); }
    public void UpdateCinematicUnlockValue() { throw new System.NotImplementedException(); }
    public bool IsLastCinematicJustUnlocked() { throw new System.NotImplementedException(); }
    public bool IsNewLevelJustUnlocked() { throw new System.NotImplementedException(); }
}
