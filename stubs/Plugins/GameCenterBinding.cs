// Stand-in for Prime31 GameCenter: available; signed out until authenticateLocalPlayer; keeps each achievement's best percent and each leaderboard's last score for the run; its sheets are NativeDialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameCenterBinding
{
    private static bool authenticated;
    private static readonly Dictionary<string, float> achievements = new Dictionary<string, float>();
    private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public static bool isGameCenterAvailable()
    {
        // Fixed true here, where the real check depends on the device.
        return true;
    }

    public static bool isPlayerAuthenticated()
    {
        return authenticated;
    }

    public static void authenticateLocalPlayer()
    {
        Debug.Log("GameCenter: authenticateLocalPlayer");
        // Succeeds at once with no sign-in UI; playerFailedToAuthenticate is never raised here.
        authenticated = true;
        GameCenterManager.PostPlayerAuthenticated();
    }

    public static void reportScore(long score, string leaderboardId)
    {
        Debug.Log("GameCenter: reportScore " + score + " " + leaderboardId);
        // Replaces any earlier score even if lower, while Game Center keeps the player's best.
        scores[leaderboardId] = score;
    }

    /// <summary>
    /// A lower percent than the one kept does not lower it.
    /// </summary>
    public static void reportAchievement(string achievementId, float percentComplete)
    {
        Debug.Log("GameCenter: reportAchievement " + achievementId + " " + percentComplete);
        achievements[achievementId] = Math.Max(getAchievementPercent(achievementId), percentComplete);
        GameCenterManager.PostReportAchievementFinished(achievementId);
    }

    public static float getAchievementPercent(string achievementId)
    {
        float percent;
        achievements.TryGetValue(achievementId, out percent);
        return percent;
    }

    public static void resetAchievements()
    {
        Debug.Log("GameCenter: resetAchievements");
        achievements.Clear();
    }

    public static void showAchievements()
    {
        Debug.Log("GameCenter: showAchievements");
        ShowSheet("Achievements", achievements.Select(a => a.Key + " " + a.Value + "%"));
    }

    public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
    {
        Debug.Log("GameCenter: showLeaderboardWithTimeScope " + timeScope);
        ShowSheet("Leaderboards (" + timeScope + ")", scores.Select(s => s.Key + " " + s.Value));
    }

    private static void ShowSheet(string title, IEnumerable<string> lines)
    {
        EngineHost.ShowDialog(new NativeDialog { Title = title, Message = string.Join(", ", lines), Buttons = new[] { "Done" }, OnButton = (button, text) => { } });
    }
}
