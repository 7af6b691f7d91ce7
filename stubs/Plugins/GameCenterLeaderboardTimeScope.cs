// Stand-in for Prime31 GameCenter's leaderboard time scope.
public enum GameCenterLeaderboardTimeScope
{
    AllTime
}
