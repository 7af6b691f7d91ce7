// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class SpriteSet
{
    public static void Init() { throw new System.NotImplementedException(); }
    public static void Clear() { throw new System.NotImplementedException(); }
    public static void OnLevelWasLoaded(int level) { throw new System.NotImplementedException(); }
    public static void DoPreloadInGame() { throw new System.NotImplementedException(); }
    public static Sprite InstanciateSprite(string name) { throw new System.NotImplementedException(); }
    public static Sprite InstanciateAnimatedSprite(string name) { throw new System.NotImplementedException(); }
    public static SpriteInfo GetSpriteInfo(string name) { throw new System.NotImplementedException(); }
}
