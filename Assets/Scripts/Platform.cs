using UnityEngine;

/// <summary>
/// The platforms the game is built for; each has its resource folders in ResourceRootFolders.
/// </summary>
public enum Platform
{
    None,
    Mac,
    PC,
    WindowsTool,
    Web,
    iPhone_HD,
    iPhone_LD,
    Android
}
