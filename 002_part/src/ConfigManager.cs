// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ConfigManager
{
    public static List<Node> getConfig(TextAsset asset) { throw new System.NotImplementedException(); }
    public static List<Node> getConfig(string text) { throw new System.NotImplementedException(); }
}
