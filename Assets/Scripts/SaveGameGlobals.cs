using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The save shared by all profiles, kept under "Globals": settings, purchases and which profile
/// slots are in use. The profiles themselves are loaded by SaveGames.Init.
/// </summary>
public class SaveGameGlobals : SavableData
{
    public static SaveGameGlobals Instance;

    [NonSerialized]
    public SaveGameProfile CurrentProfile;
    [NonSerialized]
    public Dictionary<int, SaveGameProfile> Profiles = new Dictionary<int, SaveGameProfile>();

    public int CurrentProfileIndex;
    /// <summary>
    /// Name of the saved profile in each of the four slots; null for an empty slot.
    /// </summary>
    public string[] ProfileNames = new string[4];
    /// <summary>
    /// Indexed by EpisodesManager.GameContent.SaveGameIndex; 1 = bought.
    /// </summary>
    public int[] DLCPurchased = new int[2];
    public int PlayerWantsGameCenter;
    public int HasRatedGame;
    public int SoundVolume = 10;
    public int MusicVolume = 10;
    /// <summary>
    /// Empty until LocalizationManager.Init or the language menu sets it.
    /// </summary>
    public string Language = string.Empty;

    public SaveGameGlobals()
        : base(new WSPlayerPrefs("Globals", new byte[16]))
    {
        Load();
    }

    /// <summary>
    /// 1 while the full game (the first content) is not bought: the free part only.
    /// </summary>
    public int isFreemium
    {
        get
        {
            return DLCPurchased[0] == 0 ? 1 : 0;
        }
    }

    /// <summary>
    /// Also saves the current profile's current episode: its callers set a value of the episode
    /// (its Facebook post) and then save the globals.
    /// </summary>
    public override void Save()
    {
        base.Save();
        if (CurrentProfile != null)
        {
            CurrentProfile.CurrentEpisode.Save();
        }
    }

    /// <summary>
    /// Hands the language and the contents bought to the push system, when one is running, as its
    /// tags.
    /// </summary>
    public void PushTags()
    {
        foreach (PushSystemScript pushSystem in UnityEngine.Object.FindObjectsOfType(typeof(PushSystemScript)))
        {
            List<string> tags = new List<string>();
            tags.Add(Language);
            for (int i = 0; i < DLCPurchased.Length; i++)
            {
                if (DLCPurchased[i] == 1)
                {
                    tags.Add("DLC" + i);
                }
            }
            pushSystem.tags = tags.ToArray();
        }
    }
}
