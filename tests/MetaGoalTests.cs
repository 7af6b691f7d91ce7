using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The meta goal screen (issue 13), from the main menu of a new profile "Ann" with cinematic 1
/// played and gold won on the given levels, written through ProgressManager, who pressed Play.
/// From EpisodeInit the scene is loaded as EpisodeInitState loads it when a gold level was just
/// unlocked (its world-map page handler is not in yet).
/// </summary>
public class MetaGoalTests : IDisposable
{
    public void Dispose()
    {
        FreshGame.ForgetStandIns();
    }

    private static GameRun MetaGoalWithGold(params int[] levels)
    {
        GameRun run = FreshGame.MenuWithProfile();
        ProgressManager.CurrentProgress.OnCinematicPlayed(1);
        foreach (int level in levels)
        {
            ProgressManager.CurrentProgress.OnLevelCompletedGold(level, true);
        }
        EngineHost.ClickText("Play");
        if (levels.Length > 0)
        {
            // EpisodeInitState goes to the city when a gold was just won.
            LoadingAndCinematicTests.FramesUntil("MetaGoal_0");
            EngineHost.RunFrames(1);
        }
        else
        {
            LoadingAndCinematicTests.FramesUntil("WorldMap_0");
            LoadMetaGoal();
        }
        return run;
    }

    private static void LoadMetaGoal()
    {
        LoadLevelHelper.LoadLevel("MetaGoal_" + EpisodesManager.Instance.SelectedContent.SaveGameIndex);
        // Loaded at the end of the first frame, started on the second.
        EngineHost.RunFrames(2);
        Assert.Equal("MetaGoal_0", Application.loadedLevelName);
    }

    private static string Shown(string name)
    {
        return EngineHost.Screen().FirstOrDefault(l => l.StartsWith(name + " ("));
    }

    private static bool SavedFlag()
    {
        return PlayerPrefs.GetString("Ann/Episodes/Default").Contains("\"LastLevelGoldJustUnlocked\":true");
    }

    private static Sprite UnlockedSprite()
    {
        MetaGoalGUI gui = (MetaGoalGUI)UnityEngine.Object.FindObjectOfType(typeof(MetaGoalGUI));
        return (Sprite)typeof(MetaGoalGUI).GetField("mUnlockedSprite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gui);
    }

    [Fact]
    public void AGoldJustWonShowsTheCityWithItsCountThenRevealsTheNewPieceAndWaitsForAClickToGoToTheWorldMap()
    {
        GameRun run = MetaGoalWithGold(1, 2);

        Assert.Equal("CityNameLabel (765, 53) \"The city of\\nAnn\"", Shown("CityNameLabel"));
        Assert.Equal("UnlockTotalLabel (958, 49) \"2 / 40\"", Shown("UnlockTotalLabel"));
        Assert.NotNull(Shown("worldmap_button_disable"));
        Assert.Null(Shown("Beetle"));
        // The second gold builds the first house: it fades in over the reveal.
        Sprite hut = UnlockedSprite();
        Assert.Equal("Simple_Hut1", hut.Name);
        Assert.Equal(0f, hut.GetColor().a);
        Assert.Null(Shown("Simple_Hut1"));

        run.Frames(20);
        GameObject unlock = GameObject.Find("MetaGoalUnlockAnimation");
        Assert.Equal(hut.GetCenterPosition() + new Vector2(50, 0), new Vector2(unlock.transform.position.x, -unlock.transform.position.y));
        Assert.Equal(new Vector3(128f, 128f, 1f), GameObject.Find("Glow").transform.localScale);
        Assert.NotNull(Shown("Beetle"));
        Assert.NotNull(Shown("FairyDust"));

        // Half a second into the last second: half faded, the dust stopped.
        for (int i = 0; i < 150 && GameObject.Find("FairyDust") != null; i++)
        {
            EngineHost.RunFrame();
        }
        run.Frames(15);
        Assert.InRange(GameObject.Find("Beetle").renderer.material.color.a, 0.4f, 0.6f);
        Assert.InRange(hut.GetColor().a, 0.4f, 0.6f);
        Assert.NotNull(Shown("worldmap_button_disable"));

        run.Frames(20);
        Assert.InRange(hut.GetColor().a, 0.99f, 1f);
        Assert.Contains("material Simple_Hut1 Default-Material (Instance) color 0 0 0 1", EngineHost.Screen());
        Assert.NotNull(Shown("worldmap_button_up"));
        run.Frames(150);
        Assert.Equal("MetaGoal_0", Application.loadedLevelName);

        EngineHost.ClickText("Continue");
        LoadingAndCinematicTests.FramesUntil("EpisodeInit", 3);
        Assert.Equal(1, run.Lines.Count(l => l == "[Scene] Menu loaded"));
    }

    [Fact]
    public void TheCountIsTheGoldWonAndTheJustUnlockedFlagIsClearedAtOnceSoTheRevealPlaysOnce()
    {
        MetaGoalWithGold(1, 2, 3, 4, 5, 6, 7);
        Assert.Equal("UnlockTotalLabel (958, 49) \"7 / 40\"", Shown("UnlockTotalLabel"));
        Assert.False(ProgressManager.CurrentProgress.LastLevelGoldJustUnlocked);
        Assert.False(SavedFlag());
        Assert.Equal("Simple_Hut4", UnlockedSprite().Name);

        // Left before the reveal and opened again: nothing more to reveal, the way out is open.
        LoadMetaGoal();
        Assert.Null(UnlockedSprite());
        Assert.Equal("UnlockTotalLabel (958, 49) \"7 / 40\"", Shown("UnlockTotalLabel"));
        Assert.NotNull(Shown("worldmap_button_up"));
    }

    [Fact]
    public void ContinueGoesToTheLevelLoaderWhenTheLevelFlowAskedForItElseBackAndEscapeGoToTheMenu()
    {
        GameRun run = MetaGoalWithGold(1);
        LoadLevelHelper.GetOrCreateParamObject().mSceneToLoad = "LevelLoader";
        run.Frames(170);
        EngineHost.ClickText("Continue");
        LoadingAndCinematicTests.FramesUntil("LoadingScreen", 3);
        Assert.NotNull(Shown("LoadingDefaultTextures"));
        LoadingAndCinematicTests.FramesUntil("LevelLoader", 90);

        // Nothing just unlocked: the button is MetaGoalBackButton's way back to the menu.
        LoadMetaGoal();
        EngineHost.ClickText("Continue");
        LoadingAndCinematicTests.FramesUntil("Menu", 3);

        LoadMetaGoal();
        EngineHost.Key(KeyCode.Escape);
        LoadingAndCinematicTests.FramesUntil("Menu", 3);
    }

    [Fact]
    public void TheGameFinishedFromTheMenuRevealsThePyramidOnceThenReturnsToTheMenu()
    {
        GameRun run = MetaGoalWithGold();
        // As the credits do when the last cinematic was just unlocked.
        LoadLevelHelper.GetOrCreateParamObject().mGameFinished = true;
        LoadMetaGoal();

        Assert.Equal("Pyramid", UnlockedSprite().Name);
        Assert.True(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.PyramidAlreadyUnlocked);
        run.Frames(20);
        Assert.Null(Shown("Beetle"));
        Assert.NotNull(Shown("Glow"));
        run.Frames(150);
        EngineHost.ClickText("Continue");
        LoadingAndCinematicTests.FramesUntil("Menu", 3);
        Assert.False(LoadLevelHelper.GetOrCreateParamObject().mGameFinished);
    }
}
