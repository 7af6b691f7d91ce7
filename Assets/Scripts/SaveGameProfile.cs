using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player's save, kept under "name/Profile", with the progress of each episode under
/// "name/Episodes/episode". Renaming the profile moves all of it to the new name.
/// </summary>
public class SaveGameProfile : SavableData
{
    private const string KeySuffix = "/Profile";

    /// <summary>
    /// The profile slot, 0 to 3.
    /// </summary>
    [NonSerialized]
    public int Index;
    [NonSerialized]
    public SaveGameProfileEpisode CurrentEpisode;
    /// <summary>
    /// The progress of every episode, by product identifier.
    /// </summary>
    [NonSerialized]
    public Dictionary<string, SaveGameProfileEpisode> Episodes = new Dictionary<string, SaveGameProfileEpisode>();

    private string mProfileName;

    // A game in progress, to resume from the menu.
    public int GameStateLevelToLoad;
    public int GameStateEpisodeToLoad;
    public string GameSaved = "None";
    public bool IsValidResume;

    // Achievement counters.
    public int AnimalClicks;
    public int[] AnimalsClicked = new int[4];
    public int[] EmbelishBuilt = new int[6];
    public int BridgesBuilt;
    public int BuildBuildings;
    public int BuildingsDestroyed;
    public int CharactersHired;
    public int CollectJoy;
    public int CollectedMoney;
    public int CollectedMoreJoy;
    public int CollectedMoreMoney;
    public int CollectedMoreStones;
    public int CollectedStones;
    public int CrocodilesScared;
    public int HiddenTreasures;
    public int MoneySpentOnNomads;
    public int MoneyTakenFromThieves;
    public int MountUpgradesDone;
    public int NomadsPaid;
    public int PurrPurrKittyTimes;
    public int RocksDestroyed;
    public int TempleWithdrawals;
    public int ThievesStopped;
    public int TotalDeals;
    public int TreasuresOpened;

    /// <summary>
    /// Loads the profile saved under name and the progress of each episode, the default episode
    /// being current.
    /// </summary>
    public SaveGameProfile(string name)
        : base(new WSPlayerPrefs(name + KeySuffix, new byte[16]))
    {
        mProfileName = name;
        Load();
        foreach (EpisodesManager.GameContent content in EpisodesManager.Instance.ContentList)
        {
            Episodes[content.ProductIdentifier] = new SaveGameProfileEpisode(name, ConfigSwitcher.BuildConfig.GetEpisodeName(content.ProductIdentifier));
        }
        SetCurrentEpisode(ProgressManager.DefaultEpisodeProductIdentifier);
    }

    public string ProfileName
    {
        get
        {
            return mProfileName;
        }
        set
        {
            Preferences.Move(value + KeySuffix);
            foreach (KeyValuePair<string, SaveGameProfileEpisode> episode in Episodes)
            {
                episode.Value.OnProfileNameChanged(value, ConfigSwitcher.BuildConfig.GetEpisodeName(episode.Key));
            }
            mProfileName = value;
        }
    }

    public void SetCurrentEpisode(string productIdentifier)
    {
        CurrentEpisode = Episodes[productIdentifier];
    }

    /// <summary>
    /// Also records the profile in its slot of the globals, so it is found at the next start, and
    /// under the slot's own key (SaveGames.SlotKey), so it is found without the globals too.
    /// </summary>
    public override void Save()
    {
        base.Save();
        PlayerPrefs.SetString(SaveGames.SlotKey(Index), mProfileName);
        SaveGameGlobals.Instance.ProfileNames[Index] = mProfileName;
        SaveGameGlobals.Instance.Save();
    }

    /// <summary>
    /// Removes the profile's save and its episodes' saves.
    /// </summary>
    public void Delete()
    {
        Preferences.Delete();
        foreach (SaveGameProfileEpisode episode in Episodes.Values)
        {
            episode.Preferences.Delete();
        }
    }
}
