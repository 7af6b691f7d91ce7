// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BFGConfig
{
    public static bool AppleDemoBuild;
    public static bool GetBool(string key, bool defaultValue) { throw new System.NotImplementedException(); }
}
