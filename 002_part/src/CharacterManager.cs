// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterManager
{
    public static CharacterManager Instance() { throw new System.NotImplementedException(); }
    public static void OnLevelWasLoaded(int level) { throw new System.NotImplementedException(); }
    public CharacterType GetCurrentSpruceType() { throw new System.NotImplementedException(); }
    public bool IsPositionNearAnyCharacter(Vector2 position, float sqrDistance) { throw new System.NotImplementedException(); }
}
