/*
 * Maps each Platform value to an ordered array of resource folder paths, built once when the class
 * is first used. Several platforms share trailing entries such as "Platform/Common". The
 * iPhone_HD, iPhone_LD and Android lists take their audio folder from one private field, so
 * changing that field changes all three.
 */
using System.Collections.Generic;

/// <summary>
/// A static class which has a collection of resource folders for each platform
/// </summary>
public static class ResourceRootFolders
{
    /// <summary>
    /// This must stay declared above Folders. Static field initializers run in text order, so if it
    /// were moved below, the three arrays that read it would hold null instead of "Platform/Mono".
    /// </summary>
    private static string iOSAudioUsed = "Platform/Mono";

    /// <summary>
    /// Indexing with a Platform that has no entry here throws KeyNotFoundException. Platform.None
    /// has an entry but maps to null, so a caller gets null rather than an array for it. The
    /// readonly modifier only stops the dictionary from being reassigned; its entries can still be
    /// changed.
    /// </summary>
    public static readonly Dictionary<Platform, string[]> Folders = new Dictionary<Platform, string[]>()
    {
        {
            Platform.Mac,
            new string[]
            {
                "Platform/OSX",
                "Platform/PC",
                "SpriteSets/PC",
                "SVN",
                "Platform/Stereo",
                "Platform/Common"
            }
        },
        {
            Platform.PC,
            new string[]
            {
                "Platform/Windows",
                "Platform/PC",
                "SpriteSets/PC",
                "SVN",
                "Platform/Stereo",
                "Platform/Common"
            }
        },
        {
            Platform.WindowsTool,
            new string[]
            {
                "Tool",
                "Platform/Windows",
                "Platform/PC",
                "SpriteSets/PC",
                "SVN",
                "Platform/Stereo",
                "Platform/Common"
            }
        },
        {
            Platform.Web,
            new string[]
            {
                "Platform/Web",
                "Platform/Windows",
                "Platform/PC",
                "SpriteSets/PC",
                "SVN",
                "Platform/Stereo",
                "Platform/Common"
            }
        },
        {
            Platform.iPhone_HD,
            new string[]
            {
                "Platform/iOS_HiDef",
                "Platform/iOS",
                "SpriteSets/iOS_HiDef",
                "Platform/Mobile",
                "SVN",
                iOSAudioUsed,
                "Platform/Common"
            }
        },
        {
            Platform.iPhone_LD,
            new string[]
            {
                "Platform/iOS_LowDef",
                "Platform/iOS",
                "Platform/Mobile",
                "SpriteSets/iOS_LowDef",
                "SVN",
                iOSAudioUsed,
                "Platform/Common"
            }
        },
        {
            Platform.Android,
            new string[]
            {
                "Platform/Android",
                "Platform/iPad",
                "Platform/iOS",
                iOSAudioUsed,
                "Platform/Common"
            }
        },
        {
            Platform.None,
            null
        }
    };
}
