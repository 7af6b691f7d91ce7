// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCenterBinding
{
    public static bool isGameCenterAvailable() { throw new System.NotImplementedException(); }
    public static bool isPlayerAuthenticated() { throw new System.NotImplementedException(); }
    public static void authenticateLocalPlayer() { throw new System.NotImplementedException(); }
    public static void reportScore(long score, string leaderboardId) { throw new System.NotImplementedException(); }
    public static void reportAchievement(string achievementId, float percentComplete) { throw new System.NotImplementedException(); }
    public static float getAchievementPercent(string achievementId) { throw new System.NotImplementedException(); }
    public static void resetAchievements() { throw new System.NotImplementedException(); }
    public static void showAchievements() { throw new System.NotImplementedException(); }
    public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope) { throw new System.NotImplementedException(); }
}
