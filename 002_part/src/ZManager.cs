// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ZManager
{
    public static void OnLevelWasLoaded(int level) { throw new System.NotImplementedException(); }
    public static void RemoveObject(GameObject obj) { throw new System.NotImplementedException(); }
    public static void AddGameObject(GameObject obj, Sprite sprite) { throw new System.NotImplementedException(); }
}
