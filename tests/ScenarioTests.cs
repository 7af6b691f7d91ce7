/*
 * Runs level 1's scripted scenario and the first world map's tutorial through ScenarioManager:
 * dialog pages, hint arrows, skip, locks and listeners. Level1 registers lock, begin and end
 * listeners that write short descriptions into mReceived, so a test can compare the exact order of
 * events. Continue clicks and waits 40 frames so each new page can fade in. Because
 * ScenarioManager keeps its state in statics, tests skip, reset or check that state explicitly.
 * LockCounter is a component whose lock handler counts calls, for checking listener deduplication
 * and removal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Scenario dialogs and the tutorial: level 1's scenario and the first world map's first visit.
/// </summary>
public class ScenarioTests : System.IDisposable
{
    /// <summary>
    /// Entries read "lock &lt;type&gt;", "begin &lt;target&gt; &lt;anim&gt;" or "end &lt;target&gt;
    /// &lt;anim&gt;", in the order ScenarioManager sent them.
    /// </summary>
    private readonly List<string> mReceived = new List<string>();

    /// <summary>
    /// ScenarioManager is static: a scenario left running would go on in the next test's level.
    /// </summary>
    public void Dispose()
    {
        ScenarioManager.SkipScenario();
    }

    /// <summary>
    /// Level 1 of a new profile, loaded as the game loads it, its scenario's dialog faded in.
    /// </summary>
    private GameRun Level1()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
        ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
        // Loads level 1 through LoadLevelHelper, the way the game does, rather than loading the
        // scene directly.
        LoadLevelHelper.LoadLevel(1);
        run.Frames(1);
        // The listeners are added only after the first frame, so anything sent before then is not
        // in mReceived.
        ScenarioManager.RegisterLock(unlock => mReceived.Add("lock " + unlock.GetType().Name));
        ScenarioManager.RegisterBeginEvent(e => mReceived.Add("begin " + Describe(e)));
        ScenarioManager.RegisterEndEvent(e => mReceived.Add("end " + Describe(e)));
        // 50 frames let the first page fade in before the test clicks.
        run.Frames(50);
        return run;
    }

    /// <summary>
    /// The first world map of a new profile whose first cinematic is played, entered with the main
    /// menu's Play, its tutorial not yet seen.
    /// </summary>
    private static GameRun WorldMap()
    {
        GameRun run = FreshGame.MenuWithProfile();
        ProgressManager.CurrentProgress.OnCinematicPlayed(1);
        EngineHost.ClickText("Play");
        // 40 frames take Play through EpisodeInit to WorldMap_0 with the tutorial's first page up.
        run.Frames(40);
        return run;
    }

    private static string Describe(ScenarioManager.ScenarioEvent e)
    {
        // An event with no target gives "-"; otherwise the target's type name and animation, e.g.
        // "HUD arrow_down".
        return e.Target == null ? "-" : e.Target.GetType().Name + " " + e.AnimType;
    }

    private static bool Shows(string text)
    {
        // Matches either a line whose quoted text is exactly text or an object whose name is text.
        return EngineHost.Screen().Any(l => l.EndsWith("\"" + text + "\"") || l.StartsWith(text + " ("));
    }

    /// <summary>
    /// A click on the level's ground or on the map, away from the pause area, then the next page's fade.
    /// </summary>
    private static void Continue(GameRun run)
    {
        // (512, 300) is away from the pause area.
        EngineHost.Click(512, 300);
        run.Frames(40);
    }

    private static bool MenuControlled()
    {
        // A BottomMenuGUI must be in the scene; the cast and call fail when there is none.
        return ((BottomMenuGUI)Object.FindObjectOfType(typeof(BottomMenuGUI))).IsMenuControlled();
    }

    [Fact]
    public void Level1OpensWithItsDialogAClickContinuesOneOnThePauseAreaNotAndSkipEndsItAtOnce()
    {
        GameRun run = Level1();
        Assert.True(Shows("Welcome! This empty land is waiting for a city."));
        Assert.True(Shows("Tap to continue"));
        Assert.True(ScenarioManager.ScenarioDisplayed);

        Continue(run);
        Assert.True(Shows("Gold pays for every building. Keep an eye on it up here."));
        // This click on the pause area does not advance the page.
        EngineHost.Click(300, 500);
        run.Frames(40);
        Assert.True(Shows("Gold pays for every building. Keep an eye on it up here."));

        EngineHost.ClickText("Skip");
        run.Frames(2);
        // Skip ends the scenario within two frames and removes its text, its Skip button and its
        // arrow, and gives the menu back.
        Assert.False(ScenarioManager.ScenarioActivated);
        Assert.True(ScenarioManager.SkippedOnce);
        Assert.False(Shows("Gold pays for every building. Keep an eye on it up here."));
        Assert.False(Shows("Skip"));
        Assert.False(Shows("arrow_on_top_up_left"));
        Assert.False(MenuControlled());
    }

    [Fact]
    public void OneClickOnTapToContinueShowsOnlyTheNextStepAlsoBetweenStepsOfOneCharacter()
    {
        GameRun run = Level1();
        EngineHost.ClickText("Tap to continue");
        run.Frames(40);
        Assert.True(Shows("Gold pays for every building. Keep an eye on it up here."));
        EngineHost.ClickText("Tap to continue");
        run.Frames(40);
        Assert.True(Shows("These are the goals of this level. Meet them all to win."));
    }

    [Fact]
    public void WhileTheMenuIsLockedABuildSitesItemsDoNothingNoMenuClickContinuesTheDialogAndSkipOpensThem()
    {
        GameRun run = Level1();
        // While the menu is locked, these clicks neither open the house item nor advance the
        // dialog.
        EngineHost.ClickText("BuildSite");
        EngineHost.ClickText("house_button");
        EngineHost.ClickText("close_button");
        run.Frames(40);
        Assert.True(Shows("Welcome! This empty land is waiting for a city."));
        Assert.True(Shows("house_button"));

        EngineHost.ClickText("Skip");
        // After Skip, the same click on house_button opens its houses.
        EngineHost.ClickText("house_button");
        Assert.True(Shows("house1_button"));
    }

    [Fact]
    public void Level1UnlocksOnlyTheHouseItemAndPointsAtItInTheOpenBuildSiteMenu()
    {
        GameRun run = Level1();
        // Three Continues reach the page that asks for the build site to be tapped.
        for (int i = 0; i < 3; i++)
        {
            Continue(run);
        }
        Assert.True(Shows("Tap a building site to open its menu."));
        EngineHost.ClickText("BuildSite");
        Continue(run);
        Assert.True(Shows("Tap the house to see the houses you can build."));
        // The arrow points down at x 460, at the house item in the open menu.
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("arrow_on_top_down (460, "));

        EngineHost.ClickText("close_button");
        EngineHost.ClickText("house_button");
        run.Frames(40);
        Assert.True(Shows("house1_button"));
        Assert.True(Shows("Tap the house to see the houses you can build."));
    }

    [Fact]
    public void TheWorldMapsTutorialLocksTheMapPointsAtLevelOneThenAtPlayAndIsSeenOnce()
    {
        GameRun run = WorldMap();
        // The tutorial's dialog is at x 728.
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("ScenarioDisplay(Clone) (728, ") && l.EndsWith("\"This is the map of your journey.\""));
        // This first Play is locked and does not leave the map; it only advances the tutorial.
        EngineHost.ClickText("Play");
        run.Frames(40);
        Assert.Equal("WorldMap_0", Application.loadedLevelName);
        Assert.True(Shows("Each level waits on the map. Start with the first one."));
        Assert.True(Shows("worldmap_level_selected"));
        // The first arrow is at x 232, at level one; the next one is at x 924, at Play.
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("arrow_on_top_down (232, "));
        Continue(run);
        Assert.True(Shows("Press Play to begin."));
        // This tutorial has no Skip button.
        Assert.False(Shows("Skip"));
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("arrow_on_top_down (924, "));

        Continue(run);
        Assert.False(ScenarioManager.ScenarioActivated);
        Assert.False(Shows("arrow_on_top_down"));
        // Ending the tutorial marks it as played in the episode save, so it is not shown again.
        Assert.True(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.WorldmapTutorialPlayed);
        EngineHost.ClickText("Play");
        // Once the tutorial is over, Play leads to the level loader within 200 frames.
        run.Frames(200);
        Assert.Equal("LevelLoader", Application.loadedLevelName);
    }

    [Fact]
    public void Level1SendsItsStepsEventsAndLocksHidesItsHintsInPauseWaitsForItsTriggersAndTheLastTimeThenPlayGoesOn()
    {
        GameRun run = Level1();
        Assert.True(MenuControlled());
        Continue(run);
        Assert.True(Shows("arrow_on_top_up_left"));
        // Pause (Escape) hides the arrow; pressing it again brings it back on the next page.
        EngineHost.Key(KeyCode.Escape);
        Assert.False(Shows("arrow_on_top_up_left"));
        Continue(run);
        Assert.True(Shows("Gold pays for every building. Keep an eye on it up here."));
        EngineHost.Key(KeyCode.Escape);
        Assert.True(Shows("arrow_on_top_up_left"));
        for (int i = 0; i < 4; i++)
        {
            Continue(run);
        }
        Assert.True(Shows("Now it is up to you. Build from the menu below!"));
        // The arrow points down at the menu below.
        Assert.True(Shows("arrow_down"));

        Continue(run);
        Assert.False(Shows("arrow_down"));
        Assert.False(Shows("Now it is up to you. Build from the menu below!"));
        // Right after the last page, the scenario is still running and still holds the menu.
        Assert.True(ScenarioManager.ScenarioActivated);
        Assert.True(MenuControlled());
        // After 30 more frames it ends by itself without a skip, and the menu is freed.
        run.Frames(30);
        Assert.False(ScenarioManager.ScenarioActivated);
        Assert.False(ScenarioManager.SkippedOnce);
        Assert.False(MenuControlled());
        // The full order: each page's lock, then begin and end for each arrow, "end -" for a page
        // without a target, and "lock Everything" last.
        Assert.Equal(new[] {
            "lock None", "end -", "begin HUD arrow_down", "end HUD arrow_down", "begin HUD arrow_down", "end HUD arrow_down", "end -",
            "lock Menu", "begin Button arrow_on_top_down", "end Button arrow_on_top_down",
            "lock Menu", "begin Misc arrow_down", "end Misc arrow_down", "end -", "lock Everything" }, mReceived);
    }

    [Fact]
    public void ContinueScriptSendsTheClickOnTheNextFrameUnlessAnActionWasTriggeredInBetween()
    {
        GameRun run = WorldMap();
        // When an action is flagged before the click, that click is not sent; the flag is cleared
        // instead.
        ContinueScript.ActionTrigerred = true;
        Continue(run);
        Assert.True(Shows("This is the map of your journey."));
        Assert.False(ContinueScript.ActionTrigerred);

        Continue(run);
        Assert.True(Shows("Each level waits on the map. Start with the first one."));
        // On the world map, a click at (700, 500) does not advance the page.
        EngineHost.Click(700, 500);
        run.Frames(40);
        Assert.True(Shows("Each level waits on the map. Start with the first one."));
    }

    [Fact]
    public void ATriggerCountsOnlyOnceTheDialogHasFadedInAndNotOnTheFrameItsPageBegan()
    {
        GameRun run = Level1();
        // This trigger moves to the second page; after 5 frames that page is still fading in.
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        run.Frames(5);
        Assert.False(ScenarioManager.ScenarioCanContinue);
        // A trigger during the fade is ignored: after 35 more frames the second page is still
        // shown.
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        run.Frames(35);
        Assert.True(Shows("Gold pays for every building. Keep an eye on it up here."));

        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        // Calling Update directly applies the trigger at once, so the third page begins on this
        // step.
        ScenarioManager.Update();
        Assert.True(Shows("These are the goals of this level. Meet them all to win."));
        Assert.False(ScenarioManager.ScenarioCanContinue);
        // A trigger on the same frame a page began does not count; 40 frames later the third page
        // is still shown.
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        run.Frames(40);
        Assert.True(Shows("These are the goals of this level. Meet them all to win."));
    }

    [Fact]
    public void SkipEndsTheStepAndOpensEverythingOnlyWhileAScenarioRunsAndTheNextSceneForgetsIt()
    {
        GameRun run = Level1();
        // Five Continues reach the last page, the one with arrow_down.
        for (int i = 0; i < 5; i++)
        {
            Continue(run);
        }
        Assert.True(Shows("arrow_down"));
        ScenarioManager.SkipScenario();
        run.Frames(2);
        Assert.False(Shows("arrow_down"));
        // Skip sends the last arrow's end and then "lock Everything", in that order.
        Assert.Equal(new[] { "end Misc arrow_down", "lock Everything" }, mReceived.Skip(mReceived.Count - 2));
        Assert.True(ScenarioManager.SkippedOnce);

        int sent = mReceived.Count;
        // A second skip with no scenario running sends nothing.
        ScenarioManager.SkipScenario();
        Assert.Equal(sent, mReceived.Count);
        // ResetScenario clears the SkippedOnce flag.
        ScenarioManager.ResetScenario();
        Assert.False(ScenarioManager.SkippedOnce);
    }

    [Fact]
    public void ListenersOfADestroyedObjectAreDroppedAndOneRegisteredTwiceIsCalledOnce()
    {
        GameRun run = Level1();
        LockCounter gone = new GameObject("Gone").AddComponent<LockCounter>();
        LockCounter kept = new GameObject("Kept").AddComponent<LockCounter>();
        ScenarioManager.RegisterLock(gone.OnScenarioLock);
        ScenarioManager.RegisterLock(kept.OnScenarioLock);
        // Registering the same handler twice still gives one call per lock.
        ScenarioManager.RegisterLock(kept.OnScenarioLock);
        Object.Destroy(gone.gameObject);
        // Unity destroys the object at the end of the frame, so one frame must pass before the
        // lock is sent.
        run.Frames(1);

        ScenarioManager.SkipScenario();
        Assert.Equal(0, gone.Count);
        Assert.Equal(1, kept.Count);
    }
}

/// <summary>
/// Counts the lock notifications it gets, so a test can see whether and how many times its handler
/// ran.
/// </summary>
public class LockCounter : MonoBehaviour
{
    public int Count;

    public void OnScenarioLock(ScenarioManager.ScenarioUnlocked unlock)
    {
        Count++;
    }
}
