// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveGameGlobals
{
    public static SaveGameGlobals Instance;
    public SaveGameProfile CurrentProfile;
    public int CurrentProfileIndex;
    public Dictionary<int, SaveGameProfile> Profiles;
    public int[] DLCPurchased;
    public int isFreemium;
    public int PlayerWantsGameCenter;
    public int HasRatedGame;
    public int SoundVolume;
    public int MusicVolume;
    public string Language;
    public bool IsCorrupted;
    public void Save() { throw new System.NotImplementedException(); }
    public void PushTags() { throw new System.NotImplementedException(); }
}
