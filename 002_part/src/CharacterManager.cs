// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterManager
{
    private static CharacterManager mInstance;

    public static CharacterManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new CharacterManager();
        }
        return mInstance;
    }

    public static void OnLevelWasLoaded(int level)
    {
        mInstance = null;
    }
    public CharacterType GetCurrentSpruceType() { throw new System.NotImplementedException(); }
    public bool IsPositionNearAnyCharacter(Vector2 position, float sqrDistance) { throw new System.NotImplementedException(); }
}
