using UnityEngine;

/// <summary>
/// Loads the save games at start-up, and switches and deletes profiles.
/// </summary>
public static class SaveGames
{
    /// <summary>
    /// The PlayerPrefs key that keeps the name of the profile in a slot, beside the globals.
    /// </summary>
    public static string SlotKey(int index)
    {
        return "Slot" + index;
    }

    /// <summary>
    /// Loads the globals and every profile they list; a slot they do not name (the globals lost or
    /// reset as corrupted) takes the profile its own key names. The current profile stays null
    /// when its slot is empty.
    /// </summary>
    public static void Init()
    {
        SaveGameGlobals globals = new SaveGameGlobals();
        for (int i = 0; i < globals.ProfileNames.Length; i++)
        {
            if (globals.ProfileNames[i] == null && PlayerPrefs.HasKey(SlotKey(i)))
            {
                globals.ProfileNames[i] = PlayerPrefs.GetString(SlotKey(i));
            }
            if (globals.ProfileNames[i] != null)
            {
                SaveGameProfile profile = new SaveGameProfile(globals.ProfileNames[i]);
                profile.Index = i;
                globals.Profiles[i] = profile;
            }
        }
        globals.Profiles.TryGetValue(globals.CurrentProfileIndex, out globals.CurrentProfile);
        SaveGameGlobals.Instance = globals;
    }

    /// <summary>
    /// Makes the slot current; the current profile is null when the slot is empty.
    /// </summary>
    public static void SetCurrentProfile(int index)
    {
        SaveGameGlobals globals = SaveGameGlobals.Instance;
        globals.CurrentProfileIndex = index;
        globals.Profiles.TryGetValue(index, out globals.CurrentProfile);
        globals.Save();
    }

    public static int GetCurrentProfile()
    {
        return SaveGameGlobals.Instance.CurrentProfileIndex;
    }

    public static void DeleteProfile(int index)
    {
        SaveGameGlobals globals = SaveGameGlobals.Instance;
        globals.Profiles[index].Delete();
        globals.Profiles.Remove(index);
        globals.ProfileNames[index] = null;
        PlayerPrefs.DeleteKey(SlotKey(index));
        if (index == globals.CurrentProfileIndex)
        {
            globals.CurrentProfile = null;
        }
        globals.Save();
    }
}
