// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelLoader
{
    public static LevelLoader Instance;
    public int GetCurrentLevel() { throw new System.NotImplementedException(); }
}
