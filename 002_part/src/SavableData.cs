// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SavableData
{
    protected SavableData(WSPlayerPrefs preferences) { throw new System.NotImplementedException(); }
    public WSPlayerPrefs Preferences;
    public bool IsCorrupted;
    public void Load() { throw new System.NotImplementedException(); }
    public void Save() { throw new System.NotImplementedException(); }
    protected virtual void InitValues() { throw new System.NotImplementedException(); }
}
