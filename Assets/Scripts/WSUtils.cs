using UnityEngine;

public static class WSUtils
{
    /// <summary>
    /// The version of the installed game: the version tag read at start-up.
    /// </summary>
    public static string GetBundleVersion()
    {
        return AppInit.VersionTag;
    }
}
