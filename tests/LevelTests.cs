using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level: the LevelLoader scene loading a level's data, its buildings and their menus,
/// the HUD, winning and losing, pause and quit.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// A new profile's game in the level, loaded as the game loads one (LoadLevelHelper).
    /// </summary>
    static GameRun PlayLevel(int level)
    {
        GameRun run = FreshGame.MenuWithProfile();
        LoadLevelHelper.LoadLevel(level);
        run.Frames(10);
        return run;
    }

    static List<string> Shown()
    {
        return EngineHost.Screen();
    }

    [Fact]
    public void LevelOneShowsItsBuildingsObjectivesAndStartingResources()
    {
        PlayLevel(1);
        List<string> screen = Shown();
        Assert.Equal("scene LevelLoader", screen[0]);
        Assert.Contains("Sanctuary (208, 464)", screen);
        Assert.Contains("BuildSite (400, 432)", screen);
        Assert.Contains("BuildSite (592, 432)", screen);
        Assert.Contains(screen, l => l.EndsWith("\"Build 2 houses\""));
        Assert.Contains(screen, l => l.EndsWith("\"Gather 200 gold\""));
        Assert.Contains(screen, l => l.StartsWith("TextLithosBlack(Clone) (50, 758)") && l.EndsWith("\"150\""));
        Assert.Contains(screen, l => l.EndsWith("\"1/1\""));
        Assert.Contains(screen, l => l.EndsWith("\"Level 1\""));
        Assert.Contains(screen, l => l.StartsWith("BackgroundPC"));
    }
}
