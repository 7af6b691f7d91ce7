// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager
{
    public static ResourceManager Instance() { throw new System.NotImplementedException(); }
    public void SetInitialResources(int gold, int stones, int joy, int priests, int builders, int levelTimeInSecond, int timerSoundThreshold) { throw new System.NotImplementedException(); }
    public int GetGold() { throw new System.NotImplementedException(); }
    public int GetStone() { throw new System.NotImplementedException(); }
    public int GetJoy() { throw new System.NotImplementedException(); }
    public int GetPriests() { throw new System.NotImplementedException(); }
    public int GetBuilders() { throw new System.NotImplementedException(); }
    public int GetAvailablePriests() { throw new System.NotImplementedException(); }
    public int GetAvailableBuilders() { throw new System.NotImplementedException(); }
    public float GetProgress() { throw new System.NotImplementedException(); }
    public bool IsSoundThresholdReached() { throw new System.NotImplementedException(); }
    public bool IsTimeRunning() { throw new System.NotImplementedException(); }
}
