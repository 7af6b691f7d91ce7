// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class SaveGames
{
    public static void Init() { throw new System.NotImplementedException(); }
    public static void SetCurrentProfile(int index) { throw new System.NotImplementedException(); }
    public static int GetCurrentProfile() { throw new System.NotImplementedException(); }
    public static void DeleteProfile(int index) { throw new System.NotImplementedException(); }
}
