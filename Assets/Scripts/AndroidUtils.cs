using UnityEngine;

public static class AndroidUtils
{
    /// <summary>
    /// The package name of the game, as given by the build config.
    /// </summary>
    public static string BundleIdentifier
    {
        get
        {
            return ConfigSwitcher.BuildConfig.BundleIdentifier;
        }
    }
}
