using UnityEngine;

public static class AutoRotateUtils
{
    /// <summary>
    /// Native on iOS only; an Android build takes its landscape orientation from its manifest, so
    /// nothing is done here.
    /// </summary>
    public static void ConfigureLandscapeAutorotate()
    {
    }
}
