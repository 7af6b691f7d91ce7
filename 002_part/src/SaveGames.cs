using UnityEngine;

/// <summary>
/// Loads the save games at start-up, and switches and deletes profiles.
/// </summary>
public static class SaveGames
{
    /// <summary>
    /// Loads the globals and every profile they list; the current profile stays null when its slot
    /// is empty.
    /// </summary>
    public static void Init()
    {
        SaveGameGlobals globals = new SaveGameGlobals();
        for (int i = 0; i < globals.ProfileNames.Length; i++)
        {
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
        if (index == globals.CurrentProfileIndex)
        {
            globals.CurrentProfile = null;
        }
        globals.Save();
    }
}
