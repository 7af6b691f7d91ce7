/*
 * Drives the world map from a fresh profile's main menu and checks what it shows and where its
 * controls lead: level and cinematic buttons, the panel's gold and best times, scrolling, My City,
 * back navigation, rating prompts, chapter posts and the free part's limit. Map builds each scene
 * and runs the optional setup before Play is clicked, so progress written in setup is what the map
 * reads when it loads. Complete writes level completions and catches up cinematics. Time and
 * ClickLevel read and drive the level panel through the screen listing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldMapTests
{
    /// <summary>WorldMapGUI calls ScenarioManager first of all, still a skeleton on this branch: null once the
    /// scenario helper's ScenarioManager is merged.</summary>

    /// <summary>The world map of a new profile whose first cinematic is played, after setup (progress written
    /// through ProgressManager, as playing does), entered with the main menu's Play.</summary>
    public static GameRun Map(Action setup = null)
    {
        GameRun run = FreshGame.MenuWithProfile();
        // Cinematic 1 is marked played before setup runs, so setup writes on top of a started
        // episode.
        ProgressManager.CurrentProgress.OnCinematicPlayed(1);
        // The map's first-visit tutorial is the scenario's own, taken as seen here.
        SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.WorldmapTutorialPlayed = true;
        // Setup runs while the main menu is still up, so the map reads its result when it loads.
        setup?.Invoke();
        EngineHost.ClickText("Play");
        // Ten frames let the world map scene load before the caller inspects it.
        run.Frames(10);
        return run;
    }

    private static void Complete(int first, int last, int time)
    {
        // The first content is selected on each call, so the completions go to the first episode.
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
        for (int level = first; level <= last; level++)
        {
            // Every level from first to last gets the same time. For example, Complete(1, 3, 200)
            // records 200 for levels 1, 2 and 3, and the panel shows that as 03'20.
            ProgressManager.CurrentProgress.OnLevelCompletedLevel(level, time);
        }
        // Playing the highest playable cinematic keeps cinematics caught up with the levels just
        // completed.
        ProgressManager.CurrentProgress.OnCinematicPlayed(ProgressManager.CurrentProgress.HighestCinematicPlayable);
    }

    /// <summary>The panel's text shown at the x of the gold time (0) or of the best time (1).</summary>
    private static string Time(int row)
    {
        // Screen lines are filtered by the panel text's x of 768, and the text is taken from
        // between the first pair of double quotes. ElementAt throws when fewer rows are on screen.
        return EngineHost.Screen().Where(l => l.StartsWith("ButtonText(Clone) (768, ")).Select(l => l.Split('"')[1]).ElementAt(row);
    }

    private static void ClickLevel(int level)
    {
        // Clicks the screen line of the LevelNumber label whose text is the level number.
        MenuScreen.Click(MenuScreen.Line("LevelNumber", level.ToString()));
    }

    [Fact]
    public void TheMapShowsThePlayableLevelsAndCinematicsWithTheGoldTimeAndScrollsUnderTheFinger()
    {
        GameRun run = Map();
        Assert.True(run.Printed("[Scene] WorldMap_0 loaded"));
        Assert.True(MenuScreen.Shows("LevelNumber", "1"));
        Assert.False(MenuScreen.Shows("LevelNumber", "2"));
        Assert.NotNull(GameObject.Find("RadioButtonsAndFriends/CinematicRadioButton1"));
        Assert.Null(GameObject.Find("CinematicRadioButton2"));
        // Level 1 has not been completed yet, so its best time shows as dashes.
        Assert.Equal(new[] { "03'00", "--'--" }, new[] { Time(0), Time(1) });
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("worldmap_arrow_right ("));
        Assert.DoesNotContain(EngineHost.Screen(), l => l.StartsWith("worldmap_arrow_left ("));

        // The first coordinate of level 1's label is kept, to check after the drag that the label
        // moved left or left the screen.
        float before = MenuScreen.Position(MenuScreen.Line("LevelNumber", "1"))[0];
        // A leftward drag of 500 pixels in 10 steps moves the map's camera to the right.
        EngineHost.Drag(800f, 400f, 300f, 400f, 10);
        run.Frames(30);
        Assert.True(GameObject.Find("AutoAdjustingCamera_menu").transform.position.x > 900f);
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("worldmap_arrow_left ("));
        // Passes if level 1 is off screen or now lies left of where it was.
        Assert.False(MenuScreen.Shows("LevelNumber", "1") && MenuScreen.Position(MenuScreen.Line("LevelNumber", "1"))[0] >= before);
        Assert.Equal(new[] { "03'00", "--'--" }, new[] { Time(0), Time(1) });
    }

    [Fact]
    public void ALevelClickedShowsItsTimesAndPlayLoadsItThroughTheLoadingScreen()
    {
        GameRun run = Map(() => Complete(1, 3, 200));
        // Completing levels 1 to 3 opens level 4 as well.
        Assert.Equal(new[] { "1", "2", "3", "4" }, EngineHost.Screen().Where(l => l.StartsWith("LevelNumber (")).Select(l => l.Split('"')[1]));

        ClickLevel(2);
        // Level 2 shows a gold time of 04'00 and a best time of 200 s, which is 3 × 60 + 20, shown
        // as 03'20.
        Assert.Equal(new[] { "04'00", "03'20" }, new[] { Time(0), Time(1) });
        Assert.True(MenuScreen.Shows("ButtonText(Clone)", "2"));
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("worldmap_panel_norecord0 ("));

        EngineHost.ClickText("Play");
        run.Frames(3);
        Assert.True(run.Printed("[Scene] LoadingScreen loaded"));
        // The clicked level reaches LoadLevelHelper's param object as the level to load.
        Assert.Equal(2, LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad);
    }

    [Fact]
    public void MyCityOpensTheEpisodesCityWithNothingToRevealWhoseButtonLeavesIt()
    {
        GameRun run = Map();
        // Scrolled so that the map's camera sees the Play control's place under My City: the click is My City's.
        EngineHost.Drag(800f, 400f, 570f, 400f, 10);
        run.Frames(30);
        EngineHost.ClickText("worldmap_mycity0");
        LoadingAndCinematicTests.FramesUntil("MetaGoal_0", 3);
        run.Frames(2);
        // A new profile has nothing unlocked out of the 40.
        Assert.True(MenuScreen.Shows("UnlockTotalLabel", "0 / 40"));
        Assert.True(MenuScreen.Shows("Label", "Continue"));
        EngineHost.ClickText("Continue");
        LoadingAndCinematicTests.FramesUntil("Menu", 3);
    }

    [Fact]
    public void ACinematicClickedShowsTheCinematicPanelAndPlaysIt()
    {
        GameRun run = Map();
        MenuScreen.Click(EngineHost.Screen().First(l => l.StartsWith("worldmap_cinematic (")));
        Assert.True(MenuScreen.Shows("ButtonText(Clone)", "Cinematic"));
        // The cinematic panel has no gold time label.
        Assert.DoesNotContain(EngineHost.Screen(), l => l.Contains("\"Gold time\""));
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("worldmap_panel_cinematic0 ("));
        run.Frames(2);
        Assert.True(run.Printed("Playing Cinematic"));
    }

    [Fact]
    public void BackLeavesForTheMainMenuInTheFreePartElseForTheEpisodes()
    {
        GameRun run = Map();
        // Escape acts as back, and the 60 frames that follow let the menu scene load.
        EngineHost.Key(KeyCode.Escape);
        run.Frames(10);
        run.Frames(50);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(MenuScreen.Shows("Title", "Main menu"));

        // Buying the first DLC takes the profile out of the free part, so back now leads to the
        // Episodes screen.
        SaveGameGlobals.Instance.DLCPurchased[0] = 1;
        LoadLevelHelper.LoadWorldMap();
        run.Frames(10);
        EngineHost.Key(KeyCode.Escape);
        run.Frames(60);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(MenuScreen.Shows("Title", "Episodes"));
    }

    [Fact]
    public void OnArrivingTheFlaggedRatingPromptAndTheReviewPromptAskAndSaveTheAnswers()
    {
        GameRun run = Map(() =>
        {
            // The flag is set and the RateApp prefab is instantiated before Play, so both prompts
            // appear as the map arrives.
            RatingPromptLauncher.ShowPromptRatingOnNextWorldMap = true;
            UnityEngine.Object.Instantiate(AssetLoader.Load<UnityEngine.Object>("RateApp"));
        });
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("dialog \"Rate this game\""));
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("dialog \"Rate the game\""));
        // The flag is consumed on arrival.
        Assert.False(RatingPromptLauncher.ShowPromptRatingOnNextWorldMap);

        // Declines the rating prompt and accepts the review prompt. The answers land in BFGConfig
        // and in the globals that a new SaveGameGlobals reads back.
        EngineHost.Press("No, thanks");
        EngineHost.Press("Rate it now");
        run.Frames(2);
        Assert.True(BFGConfig.GetBool("kbfgRatingDeclinedToRate", false));
        Assert.Equal(1, new SaveGameGlobals().HasRatedGame);
    }

    [Fact]
    public void AfterAChaptersLastLevelTheMapAsksToPostItAndUpdatesTheChaptersLeaderboard()
    {
        GameRun run = Map();
        // Levels 1 to 12 are completed in 100 s each, so the reported 1200 is the chapter's total
        // of 12 × 100.
        LoadLevelHelper.LoadLevel(12);
        run.Frames(3);
        Complete(1, 12, 100);
        LoadLevelHelper.LoadWorldMap();
        run.Frames(20);
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("ScreenText (") && l.Contains("Chapter 1 is done!"));
        Assert.True(run.Printed("GameCenter: reportScore 1200 CHAP_1_android"));

        EngineHost.ClickText("Post");
        EngineHost.Press("Log In");
        run.Frames(2);
        Assert.True(run.Printed("Facebook: GraphRequest POST feed"));
        // Posting closes the modal screen.
        Assert.Null(GameObject.Find("ModalScreen"));

        // The post is kept with the episode: after a restart it is neither offered nor sent again.
        EngineHost.Quit();
        // Restarting from the same save directory reloads what was saved on quit.
        run = MenuScreen.Start(run.SaveDir);
        EngineHost.ClickText("Play");
        run.Frames(10);
        LoadLevelHelper.LoadLevel(12);
        run.Frames(3);
        // Only level 12 is completed again, so the chapter end is reached a second time.
        Complete(12, 12, 100);
        LoadLevelHelper.LoadWorldMap();
        run.Frames(20);
        Assert.DoesNotContain(EngineHost.Screen(), l => l.Contains("Chapter 1 is done!"));
        Assert.True(SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.FacebookPostSent[1]);
    }

    [Fact]
    public void FormatTimeShowsMinutesAndSecondsOrDashesAndABestTimeEqualToAGoldNotWonOneSecondSlower()
    {
        Map(() =>
        {
            Complete(1, 1, 59);
            Complete(2, 2, 267);
            Complete(3, 3, 300);
            Complete(4, 4, 240);
            // Gold is won for level 4 only.
            ProgressManager.CurrentProgress.OnLevelCompletedGold(4, true);
            // The city scene shows the new gold once, then the map comes back.
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LastLevelGoldJustUnlocked = false;
        });
        ClickLevel(1);
        Assert.Equal("00'59", Time(1));
        ClickLevel(2);
        // 267 s is 4 × 60 + 27, shown as 04'27.
        Assert.Equal("04'27", Time(1));
        ClickLevel(3);
        // Level 3 took 300 s, equal to its 05'00 gold, but gold was not won, so the best time
        // shows one second slower.
        Assert.Equal(new[] { "05'00", "05'01" }, new[] { Time(0), Time(1) });
        ClickLevel(4);
        // With gold won, the best time equals the gold time and the record panel is shown.
        Assert.Equal(new[] { "04'00", "04'00" }, new[] { Time(0), Time(1) });
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("worldmap_panel_record0 ("));
        ClickLevel(5);
        // Level 5 is open but unplayed, so its best time shows as dashes.
        Assert.Equal("--'--", Time(1));
    }

    [Fact]
    public void TheLevelButtonsStopAtTheLastFreeLevelInTheFreePartAndAtTheEpisodesLastLevel()
    {
        GameRun run = Map();
        // Completing 15 levels in the free part still shows no button past level 12.
        Complete(1, 15, 100);
        LoadLevelHelper.LoadWorldMap();
        run.Frames(10);
        Assert.NotNull(GameObject.Find("LevelButton12"));
        Assert.Null(GameObject.Find("LevelButton13"));

        SaveGameGlobals.Instance.DLCPurchased[0] = 1;
        // After the purchase, the episode's last level, 40, has the last button.
        Complete(16, 40, 100);
        LoadLevelHelper.LoadWorldMap();
        run.Frames(10);
        Assert.NotNull(GameObject.Find("LevelButton40"));
        Assert.Null(GameObject.Find("LevelButton41"));
    }

    [Fact]
    public void TheSecondMapReadsItsGoldTimesAfterTheFirstMapsForty()
    {
        GameRun run = Map();
        // Making the second content the current episode loads WorldMap_1, whose first gold time is
        // 03'20.
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[1]);
        ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
        LoadLevelHelper.LoadWorldMap();
        run.Frames(10);
        Assert.True(run.Printed("[Scene] WorldMap_1 loaded"));
        Assert.Equal(new[] { "03'20", "--'--" }, new[] { Time(0), Time(1) });
    }
}
