// Stand-in for Prime31 GameCenter's event manager: the GameCenter stand-in's answers, raised at the start of the next frame as a native callback would be.
using System;
using UnityEngine;

public static class GameCenterManager
{
    public static event Action playerAuthenticated;
    public static event Action<string> playerFailedToAuthenticate;
    public static event Action<string> reportAchievementFinished;

    internal static void PostPlayerAuthenticated()
    {
        EngineHost.Post(() => playerAuthenticated?.Invoke());
    }

    internal static void PostReportAchievementFinished(string achievementId)
    {
        EngineHost.Post(() => reportAchievementFinished?.Invoke(achievementId));
    }
}
