using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A level left unfinished and continued, the achievements' counters kept across starts, and the
/// profiles kept when the globals are lost.
/// </summary>
public class ContinueTests
{
    /// <summary>
    /// Level 1 started from the world map, its scenario skipped and a house built on the first site
    /// (its worker walking back), then left with the HUD's Menu button; the level's elapsed seconds.
    /// </summary>
    static int HouseThenMenu(GameRun run)
    {
        EngineHost.ClickText("Play");
        InLevel(run);
        Assert.True(EngineHost.ClickText("Skip"));
        LevelTests.BuildHouse(run, 400, 432);
        run.Frames(300);
        int elapsed = ResourceManager.Instance().GetElapsedSeconds();
        EngineHost.ClickText("Menu");
        run.Frames(60);
        return elapsed;
    }

    /// <summary>
    /// Runs the loading screen until the level is in place.
    /// </summary>
    static void InLevel(GameRun run)
    {
        for (int i = 0; i < 600 && Application.loadedLevelName != "LevelLoader"; i++)
        {
            run.Frames(1);
        }
        run.Frames(40);
    }

    [Fact]
    public void ALevelLeftUnfinishedIsAskedToContinueAtTheNextStartYesPutsItBackAndALevelStartedFromTheMapEndsIt()
    {
        GameRun run = WorldMapTests.Map();
        int elapsed = HouseThenMenu(run);
        EngineHost.Quit();

        run = MenuScreen.Start(run.SaveDir);
        EngineHost.ClickText("Play");
        run.Frames(2);
        Assert.True(MenuScreen.Shows("CONTINUE_QUESTION", "Continue level 1 of\\nMy City?"));
        EngineHost.ClickText("Yes");
        InLevel(run);
        Assert.Contains("House1 (400, 432)", EngineHost.Screen());
        Assert.Contains("BuildSite (592, 432)", EngineHost.Screen());
        Assert.Equal("100", LevelTests.Gold());
        Assert.InRange(ResourceManager.Instance().GetElapsedSeconds(), elapsed, elapsed + 2);
        // The worker who was walking back comes home and is free again.
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("Worker ("));
        run.Frames(90);
        Assert.Equal("1/1", LevelTests.Workers());

        EngineHost.ClickText("Menu");
        run.Frames(60);
        EngineHost.ClickText("Play");
        run.Frames(2);
        EngineHost.ClickText("No");
        run.Frames(60);
        EngineHost.ClickText("Play");
        InLevel(run);
        Assert.Contains("BuildSite (400, 432)", EngineHost.Screen());
        Assert.Equal("150", LevelTests.Gold());
        Assert.False(SaveGameGlobals.Instance.CurrentProfile.IsValidResume);
    }

    [Fact]
    public void TheAchievementsCountersAreKeptForTheNextStart()
    {
        GameRun run = WorldMapTests.Map();
        HouseThenMenu(run);
        EngineHost.Quit();

        run = MenuScreen.Start(run.SaveDir);
        EngineHost.ClickText("Play");
        run.Frames(2);
        EngineHost.ClickText("Yes");
        InLevel(run);
        EngineHost.ClickText("Skip");
        LevelTests.BuildHouse(run, 592, 432);
        run.Frames(400);
        Assert.True(run.Printed("reportAchievement BuildBuildings_android 2"));
    }

    [Fact]
    public void AGlobalsSaveAlteredByHandKeepsTheProfiles()
    {
        GameRun run = MenuScreen.StartWithProfile("Ann");
        EngineHost.ClickText("Change profile");
        EngineHost.ClickText("----------");
        EngineHost.Type("Bob");
        EngineHost.ClickText("OK");
        string prefs = Path.Combine(run.SaveDir, "PlayerPrefs.txt");
        File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("\"SoundVolume\":10", "\"SoundVolume\":3"));

        MenuScreen.Start(run.SaveDir);
        Assert.True(MenuScreen.Shows("SAVE_ERROR_GLOBAL", "The game settings\\nwere damaged and have\\nbeen reset.\\n"));
        EngineHost.ClickText("OK");
        EngineHost.ClickText("Change profile");
        Assert.True(MenuScreen.Shows("Label", "Ann - 0%"));
        Assert.True(MenuScreen.Shows("Label", "Bob - 0%"));
    }
}
