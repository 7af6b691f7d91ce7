/*
 * Plays levels through the engine host. The helpers start a new profile's game of the first
 * episode at a chosen level and skip level 1's scenario. They also click build sites, menu buttons
 * and grid cells, and read from the screen listing and printed lines the HUD counters, the
 * worker's position and the scenes loaded. Tests count time in frames, 30 to a second, as the
 * waits here assume. They check costs, walking and building times, achievements reported, pause,
 * winning and losing, and the progress saved.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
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
    /// Until the scenario engine is merged, ScenarioManager throws on the paths these tests take.
    /// </summary>

    /// <summary>
    /// A new profile's game of the first episode in the level, loaded as the game loads one.
    /// </summary>
    static GameRun PlayLevel(int level, bool continued = false)
    {
        GameRun run = FreshGame.MenuWithProfile();
        // Selects content 0 and makes its product the current episode before loading, so progress
        // is saved to that episode.
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
        ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
        // The continue flag must be set before LoadLevel, since the level reads it while loading;
        // ten frames let the level's data load.
        LoadLevelHelper.GetOrCreateParamObject().mContinueGame = continued;
        LoadLevelHelper.LoadLevel(level);
        run.Frames(10);
        return run;
    }

    /// <summary>
    /// Level 1 with its scenario skipped, as the player skips it: until then its menus are locked.
    /// </summary>
    static GameRun PlayLevelOne()
    {
        GameRun run = PlayLevel(1);
        // Twenty more frames let the scenario's dialog appear; the assertion fails the test if its
        // Skip button was never shown.
        run.Frames(20);
        Assert.True(EngineHost.ClickText("Skip"));
        return run;
    }

    static string Text(float x, float y)
    {
        // Builds the prefix of a text at a point and returns what follows it without the closing
        // quote: for a line ending in (50, 758) "150", Text(50, 758) returns "150". It returns
        // null when nothing is shown there.
        string prefix = "(" + x + ", " + y + ") \"";
        string line = EngineHost.Screen().FirstOrDefault(l => l.Contains(prefix));
        return line == null ? null : line.Substring(line.IndexOf(prefix) + prefix.Length).TrimEnd('"');
    }

    /// <summary>
    /// The gold counter and the worker counter are read by their fixed HUD positions, so moving
    /// either label breaks these helpers.
    /// </summary>
    internal static string Gold() { return Text(50, 758); }
    internal static string Workers() { return Text(318, 758); }

    static bool Shows(string name)
    {
        // Matches the object name followed by its position, so "House1" does not match "House1_1".
        return EngineHost.Screen().Any(l => l.StartsWith(name + " ("));
    }

    /// <summary>
    /// The screen x of the worker shown, or null.
    /// </summary>
    static float? WorkerX()
    {
        string line = EngineHost.Screen().FirstOrDefault(l => l.StartsWith("Worker ("));
        // Splits on '(' and ',' and parses the second piece: "Worker (212.5, 300)" gives 212.5.
        return line == null ? null : float.Parse(line.Split('(', ',')[1]);
    }

    /// <summary>
    /// Clicks a build site (at screen x, y) and builds a house on it.
    /// </summary>
    internal static void BuildHouse(GameRun run, float x, float y)
    {
        EngineHost.Click(x, y);
        // Each step waits two frames for the next menu: first the site's menu, then the house
        // list, then the house is bought.
        run.Frames(2);
        EngineHost.ClickText("house_button");
        run.Frames(2);
        EngineHost.ClickText("house1_button");
        run.Frames(2);
    }

    [Fact]
    public void LevelOneShowsItsBuildingsObjectivesAndStartingResources()
    {
        PlayLevel(1);
        List<string> screen = EngineHost.Screen();
        // The listing's first line names the loaded scene.
        Assert.Equal("scene LevelLoader", screen[0]);
        Assert.Contains("Sanctuary (208, 464)", screen);
        Assert.Contains("BuildSite (400, 432)", screen);
        Assert.Contains("BuildSite (592, 432)", screen);
        Assert.Contains(screen, l => l.EndsWith("\"Build 2 houses\""));
        Assert.Contains(screen, l => l.EndsWith("\"Gather 200 gold\""));
        Assert.Equal("150", Gold());
        Assert.Equal("1/1", Workers());
        Assert.Contains(screen, l => l.EndsWith("\"Level 1\""));
        Assert.Contains(screen, l => l.StartsWith("BackgroundPC"));
    }

    [Fact]
    public void AContinuedGameSkipsTheLevelsBuildingsButNotTheRest()
    {
        PlayLevel(1, true);
        // A continued game leaves out the level's buildings but keeps the starting gold and both
        // objectives.
        Assert.False(Shows("BuildSite"));
        Assert.False(Shows("Sanctuary"));
        Assert.Equal("150", Gold());
        Assert.Equal(2, ObjectiveManager.GetObjectives().Count);
    }

    [Fact]
    public void TheFactoryDispatchesOnTheElementTypeAndLogsAnUnknownOne()
    {
        GameRun run = PlayLevel(1);
        // House1 at cell 20, 15 shows at screen (656, 272): 20 × 32 + 16 = 656, and 768 − (15 × 32
        // + 16) = 272.
        LevelElementFactory.CreateLevelElement(new Hashtable { { "TYPE", "BUILDING" }, { "BUILDINGTYPE", "House1" }, { "POSX", "20" }, { "POSY", "15" } });
        LevelElementFactory.CreateLevelElement(new Hashtable { { "TYPE", "OBJECTIVE" }, { "DESCRIPTION", "OBJ_GOLD" }, { "REQUIRED_GOLD", "5" } });
        LevelElementFactory.CreateLevelElement(new Hashtable { { "TYPE", "DECORS" }, { "SPRITE", "rock" }, { "POSX", "10.5" }, { "POSY", "20" }, { "LAYER", "2" } });
        LevelElementFactory.CreateLevelElement(new Hashtable { { "TYPE", "STARTINGRESOURCES" }, { "GOLD", "7" }, { "LEVELTIMEINSECOND", "60" } });
        // LAKE matches no element type, so it is only logged, as the last assertion checks.
        LevelElementFactory.CreateLevelElement(new Hashtable { { "TYPE", "LAKE" } });
        run.Frames(2);
        // The other three are the level's sanctuary and two build sites.
        Assert.Equal(3, BuildingManager.Instance().GetBuildings().Count(b => b.GetBuildingInfo().buildingType != "House1"));
        Assert.Single(BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.HousingLevel1, false));
        Assert.Contains("House1 (656, 272)", EngineHost.Screen());
        // Three objectives: the level's two and the gold one added here.
        Assert.Equal(3, ObjectiveManager.GetObjectives().Count);
        Assert.Equal(3, LevelElementFactory.DecorElements.Count);
        // The decor given at x 10.5 arrives with x 10.
        Assert.Equal(10, LevelElementFactory.DecorElements.Last().x);
        // The starting resources set gold to 7 rather than adding 7 to the level's 150.
        Assert.Equal("7", Gold());
        Assert.True(run.Printed("[Log] Unknown Element : LAKE"));
    }

    [Fact]
    public void BuildingTypesGetTheInfoClassOfTheirTypeID()
    {
        PlayLevel(1);
        Assert.IsType<SanctuaryBuildingInfo>(BuildingsInfoLoader.GetBuildingInfo("Sanctuary"));
        Assert.Equal(5, ((SanctuaryBuildingInfo)BuildingsInfoLoader.GetBuildingInfo(BuildingTypeID.Sanctuary)).MaximumWorker);
        QuarryBuildingInfo quarry = Assert.IsType<QuarryBuildingInfo>(BuildingsInfoLoader.GetBuildingInfo("Quarry"));
        Assert.Equal(60.0f, quarry.Trade_3_Elephant_Stone);
        // House1 gets a plain BuildingInfo, while Sanctuary and Quarry get their own subclasses
        // with extra fields.
        Assert.Equal(typeof(BuildingInfo), BuildingsInfoLoader.GetBuildingInfo("House1").GetType());
        Assert.Equal(BuildingTypeID.HousingLevel1, BuildingsInfoLoader.GetBuildingInfo("House1").buildingTypeID);
        Assert.Equal("BuildSite", BuildingsInfoLoader.GetBuildingInfo(BuildingTypeID.BuildSite).buildingType);
    }

    [Fact]
    public void BuildingAHouseTakesItsCostShowsItsProgressAndEndsBuilt()
    {
        GameRun run = PlayLevelOne();
        EngineHost.Click(400, 432);
        run.Frames(2);
        Assert.True(Shows("icon_buildsite"));
        Assert.True(Shows("house_button"));
        EngineHost.ClickText("house_button");
        run.Frames(2);
        EngineHost.ClickText("house1_button");
        run.Frames(2);
        // Gold drops from 150 to 100 and the only worker is taken, so the house costs 50 gold and
        // one worker.
        Assert.Equal("100", Gold());
        Assert.Equal("0/1", Workers());
        Assert.True(Shows("action_progress_bar"));
        Assert.True(Shows("cancel_button"));
        Building site = BuildingManager.Instance().GetBuildings().First(b => b.GetUniqueID() == ((BottomMenuGUI)Object.FindObjectOfType(typeof(BottomMenuGUI))).GetCurrentBuildingID());
        // The site waits for its worker, who walks the road from the sanctuary (x 208) to it (x 400)
        // in about 3 seconds; its bar's one segment fills as he comes in, and the building starts.
        Assert.Equal(Building.BuildingState.WaitingForWorker, site.GetCurrentState().Type);
        Assert.True(Shows("worker_split_empty"));
        Assert.InRange(WorkerX().Value, 208, 220);
        run.Frames(60);
        // After 60 frames (2 s), the worker is between the sanctuary and the site, and building
        // has not started.
        Assert.InRange(WorkerX().Value, 310, 330);
        Assert.Equal(0.0f, site.GetProgress());
        run.Frames(40);
        Assert.Null(WorkerX());
        Assert.True(Shows("worker_split"));
        Assert.Equal(Building.BuildingState.InConstruction, site.GetCurrentState().Type);
        run.Frames(60);
        // Progress is about 0.4 after 2 s of building, so a house takes about 5 s.
        Assert.InRange(site.GetProgress(), 0.35f, 0.45f);
        run.Frames(100);
        Assert.True(Shows("House1"));
        Assert.True(Shows("icon_house1"));
        Assert.True(Shows("rent_progress_bar"));
        Assert.True(run.Printed("reportAchievement BuildBuildings"));
        // The worker walks back; he is free again in the sanctuary.
        Assert.True(WorkerX() < 400);
        Assert.Equal("0/1", Workers());
        run.Frames(90);
        Assert.Null(WorkerX());
        Assert.Equal("1/1", Workers());
        // The second house meets the first objective: its checkmark and glow show.
        Assert.False(Shows("objective_completed"));
        BuildHouse(run, 592, 432);
        run.Frames(350);
        // The first objective, two houses, completes only once the second house is finished.
        Assert.True(Shows("objective_completed"));
        Assert.True(Shows("objective_glow"));
    }

    [Fact]
    public void AnActionIsRefusedWhileItsResourcesAreShortAndCancelGivesThemBack()
    {
        GameRun run = PlayLevelOne();
        BuildHouse(run, 400, 432);
        // The only worker builds the first house: the second site's house is refused.
        BuildHouse(run, 592, 432);
        // The refused house leaves its button disabled, takes no gold and leaves the second site
        // Waiting.
        Assert.True(Shows("house1_button_disable"));
        Assert.Equal("100", Gold());
        Assert.Equal(1, BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.BuildSite, false).Count(b => b.GetCurrentState().Type == Building.BuildingState.Waiting));
        // Cancelling the first one gives back its gold and worker, which is no gold earned.
        EngineHost.Click(400, 432);
        run.Frames(2);
        EngineHost.ClickText("cancel_button");
        run.Frames(2);
        Assert.Equal("150", Gold());
        // Money given back by a cancel does not count as money collected.
        Assert.False(run.Printed("reportAchievement CollectedMoney"));
        // The worker on his way turns back, and is free again in the sanctuary.
        Assert.Equal("0/1", Workers());
        // The worker is not free at once: he must first walk back to the sanctuary.
        run.Frames(20);
        Assert.Equal("1/1", Workers());
        Assert.True(Shows("house_button"));
        // Hiring a worker costs 30 gold: refused with less.
        ResourceManager.Instance().Spend(130, 0, 0, 0);
        EngineHost.Click(208, 464);
        run.Frames(2);
        Assert.True(Shows("hire_worker_button_disable"));
        EngineHost.ClickText("hire_worker_button_disable");
        run.Frames(2);
        // A click on the disabled hire button spends nothing.
        Assert.Equal("20", Gold());
    }

    [Fact]
    public void HiringCollectingAndDemolishingCostOrYieldTheirResources()
    {
        GameRun run = PlayLevelOne();
        EngineHost.Click(208, 464);
        run.Frames(2);
        EngineHost.ClickText("hire_worker_button");
        run.Frames(2);
        // Hiring takes 30 gold at once; the new worker counts after the 90-frame action.
        Assert.Equal("120", Gold());
        Assert.True(Shows("action_progress_bar"));
        run.Frames(90);
        Assert.Equal("2/2", Workers());
        Assert.True(Shows("hire_worker_button"));

        BuildHouse(run, 400, 432);
        // The wait covers the worker's walk, the construction and the time until rent can be
        // collected.
        run.Frames(100 + 150 + 300);
        EngineHost.Click(400, 432);
        run.Frames(2);
        EngineHost.ClickText("collect_button");
        run.Frames(2);
        // Gold stays at 70 right after the click and reaches 110 thirty frames later, so the 40
        // collected arrive with a delay.
        Assert.Equal("70", Gold());
        run.Frames(30);
        Assert.Equal("110", Gold());
        Assert.True(Shows("collect_button_disable"));

        EngineHost.ClickText("demolish_button");
        run.Frames(160);
        // Demolishing gives back the build site, so the level again has two.
        Assert.True(Shows("BuildSite"));
        Assert.False(Shows("House1"));
        Assert.Equal(2, BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.BuildSite, false).Count);
    }

    /// <summary>
    /// Clicks the building on a grid cell (its waypoint's, 32 screen units a cell from the top-left).
    /// </summary>
    static void ClickCell(GameRun run, int x, int y)
    {
        // Cells are counted from the top-left, while clicks use a y that runs the other way: cell
        // (15, 14) is clicked at (496, 304).
        EngineHost.Click(x * 32 + 16, 768 - (y * 32 + 16));
        run.Frames(2);
    }

    static Building At(int x, int y)
    {
        // Building positions use the cell's y without the flip: cell (15, 14) is at (496, 464).
        return BuildingManager.Instance().GetBuildings().First(b => b.GetPosition() == new Vector3(x * 32 + 16, y * 32 + 16, 0));
    }

    /// <summary>
    /// Runs the action of the button of the building on a cell, and waits the frames of its walk and time.
    /// </summary>
    static void ActOn(GameRun run, int x, int y, string button, int frames)
    {
        ClickCell(run, x, y);
        // The assertion makes a missing button fail the test here, rather than as a later timeout.
        Assert.True(EngineHost.ClickText(button));
        run.Frames(frames);
    }

    [Fact]
    public void AnEmbellishmentSiteBuildsAFountainForItsJoyItsButtonsPopupsShowWhilePressedAndAnAnimalAnswersAClick()
    {
        GameRun run = PlayLevel(7);
        ClickCell(run, 15, 14);
        EngineHost.Hold(420, 38);
        // The popups show only while the button is held, with its cost of 60 and its joy.
        Assert.True(Shows("resource_popup"));
        Assert.Contains(EngineHost.Screen(), l => l.EndsWith("\"60\""));
        Assert.Contains(EngineHost.Screen(), l => l.EndsWith("\"Brings 10 joy.\""));
        EngineHost.Release();
        Assert.False(Shows("resource_popup"));
        Assert.False(Shows("text_popup"));
        // The worker walks from the sanctuary by A and D to the site, then builds for 5 seconds.
        run.Frames(420);
        Assert.True(Shows("Fountain"));
        // Fourteen seconds cover the walk and the 5 s build.
        Assert.Equal("140", Gold());
        Assert.Equal(10, ResourceManager.Instance().GetJoy());
        Assert.True(run.Printed("reportAchievement BuildEveryEmbelish_android 16.66"));
        Assert.True(run.Printed("reportAchievement CollectJoy_android 0.2"));
        // Objective index 2 of this level is the one the fountain meets.
        Assert.True(ObjectiveManager.GetObjectives()[2].IsCompleted());

        Assert.True(EngineHost.ClickText("fennec"));
        // Clicking an animal on the map reports its achievement.
        Assert.True(run.Printed("reportAchievement ClickedAllAnimals_android 25"));
    }

    [Fact]
    public void AMenuButtonHeldWhileAnotherBuildingIsBuiltActsOnItsRelease()
    {
        GameRun run = PlayLevel(6);
        ActOn(run, 15, 14, "special_button", 2);
        Assert.True(EngineHost.ClickText("temple_button"));
        run.Frames(2);
        // (336, 464) is cell (10, 9); building a house there occupies one of the two workers.
        BuildHouse(run, 336, 464);
        // This and the loop below are capped at 600 frames so a stuck state fails the test instead
        // of hanging it.
        for (int i = 0; i < 600 && Workers() != "1/2"; i++)
        {
            run.Frames(1);
        }
        ClickCell(run, 15, 9);
        Assert.True(EngineHost.ClickText("house_button"));
        run.Frames(2);
        // Held from before the temple is built until after it: its menu is not this site's.
        Assert.True(EngineHost.HoldText("house1_button"));
        Assert.NotEqual(BuildingTypeID.Temple, At(15, 14).GetBuildingInfo().buildingTypeID);
        for (int i = 0; i < 600 && At(15, 14).GetBuildingInfo().buildingTypeID != BuildingTypeID.Temple; i++)
        {
            run.Frames(1);
        }
        run.Frames(2);
        EngineHost.Release();
        run.Frames(1);
        // Releasing the button after the temple was built acted on the site at (15, 9), where the
        // press began, and sent it to WaitingForWorker.
        Assert.Equal(Building.BuildingState.WaitingForWorker, At(15, 9).GetCurrentState().Type);
    }

    [Fact]
    public void ObstaclesClearedAndABridgeBuiltOpenTheRoadsTheyBlockAndTreasuresGiveWhatTheyHold()
    {
        GameRun run = PlayLevel(9);
        Assert.False(At(5, 14).IsAccessible());
        // The site shown meanwhile goes from the inaccessible text to its own menu.
        ActOn(run, 5, 12, "rock_button", 2);
        ClickCell(run, 5, 14);
        // While the rock blocks the site, its menu offers no house.
        Assert.False(Shows("house_button"));
        run.Frames(200);
        // Clearing the rock opens the road, and the menu already shown switches to the house
        // choice.
        Assert.True(At(5, 14).IsAccessible());
        Assert.True(Shows("house_button"));
        Assert.Equal(BuildingTypeID.BuildSite, At(5, 12).GetBuildingInfo().buildingTypeID);
        Assert.True(run.Printed("reportAchievement RocksDestroyed_android 2"));

        // A priest, hired first, scares the crocodile away.
        run = PlayLevel(10);
        Assert.False(At(20, 9).IsAccessible());
        ActOn(run, 5, 9, "hire_priest_button", 130);
        ActOn(run, 17, 9, "crocodile_button", 360);
        Assert.True(At(20, 9).IsAccessible());
        Assert.True(run.Printed("reportAchievement CrocodilesScared_android 5"));

        run = PlayLevel(11);
        ActOn(run, 17, 9, "nomad_button", 2);
        // Gold changes as soon as the nomad action starts, and the road opens 70 frames later.
        Assert.Equal("300", Gold());
        run.Frames(70);
        Assert.True(At(20, 9).IsAccessible());
        Assert.True(run.Printed("reportAchievement MoneySpentOnNomads_android 2"));

        run = PlayLevel(13);
        Assert.False(At(15, 14).IsAccessible());
        ActOn(run, 15, 12, "bridge_button", 420);
        Assert.True(Shows("Bridge"));
        Assert.True(At(15, 14).IsAccessible());
        Assert.True(run.Printed("reportAchievement BridgesBuilt_android 10"));

        // A treasure's 150 gold, a hidden one's 200 gold and 20 stones.
        run = PlayLevel(14);
        ActOn(run, 20, 14, "open_button", 2);
        ActOn(run, 10, 4, "open_button", 420);
        // The third HUD counter shows the 20 stones from the hidden treasure.
        Assert.Equal("20", Text(177, 758));
        Assert.True(run.Printed("reportAchievement CollectedMoney_android 3.5"));
        Assert.True(run.Printed("reportAchievement TreasuresOpened_android 10"));
        Assert.True(run.Printed("reportAchievement HiddenTreasures_android 10"));
    }

    [Fact]
    public void MenuItemsAboveTheCurrentLevelShowTheKeyholeAndDoNothing()
    {
        GameRun run = PlayLevelOne();
        EngineHost.Click(400, 432);
        run.Frames(2);
        Assert.False(Shows("special_button"));
        EngineHost.ClickText("key_hole_button");
        run.Frames(2);
        // Clicking a keyhole leaves the build site's menu where it was.
        Assert.Equal((int)BottomMenuGUI.MenuUniqueID.MenuBuildSite, ((BottomMenuGUI)Object.FindObjectOfType(typeof(BottomMenuGUI))).GetCurrentMenu());
        EngineHost.ClickText("house_button");
        run.Frames(2);
        // Inside the house list, items above the current level are also shown as keyholes.
        Assert.True(Shows("house1_button"));
        Assert.False(Shows("quarry_button"));
        Assert.True(Shows("key_hole_button"));
    }

    [Fact]
    public void TheBackKeyPausesTheLevelAndTheMenuButtonLeavesForTheMenu()
    {
        GameRun run = PlayLevelOne();
        BuildHouse(run, 400, 432);
        run.Frames(100);
        Building site = BuildingManager.Instance().GetBuildings().First(b => b.GetCurrentState().Type == Building.BuildingState.InConstruction);
        float progress = site.GetProgress();
        int elapsed = ResourceManager.Instance().GetElapsedSeconds();
        EngineHost.Key(KeyCode.Escape);
        run.Frames(90);
        Assert.True(PauseManager.Instance().IsPauseActivated());
        // During 90 paused frames, construction progress, elapsed seconds and the level timer all
        // stand still.
        Assert.Equal(progress, site.GetProgress(), 2);
        Assert.Equal(elapsed, ResourceManager.Instance().GetElapsedSeconds());
        Assert.False(ResourceManager.Instance().IsTimeRunning());
        // A click on the other site is ignored while paused.
        EngineHost.Click(592, 432);
        run.Frames(2);
        // The click on the other site is ignored, so the first site's menu with its cancel button
        // stays open.
        Assert.True(Shows("cancel_button"));
        EngineHost.Key(KeyCode.Escape);
        run.Frames(30);
        // A second Escape resumes the level, and construction moves on.
        Assert.True(site.GetProgress() > progress);

        EngineHost.ClickText("Menu");
        run.Frames(10);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Leaving from the pause menu must leave the time scale at 1 for the next scene.
        Assert.Equal(1.0f, Time.timeScale);
    }

    /// <summary>
    /// Plays level 1 to its end: two houses (each with the worker's walk there and back), then their
    /// taxes until 200 gold.
    /// </summary>
    static void WinLevelOne(GameRun run)
    {
        BuildHouse(run, 400, 432);
        run.Frames(350);
        BuildHouse(run, 592, 432);
        run.Frames(350);
        // Up to six rounds, each waiting 150 frames for rent and then collecting from both houses.
        // The loop stops as soon as the level is won, so a slow win fails the assertions that
        // follow rather than looping forever.
        for (int i = 0; i < 6 && !ObjectiveManager.LevelCompleted; i++)
        {
            run.Frames(150);
            foreach (float x in new[] { 400f, 592f })
            {
                EngineHost.Click(x, 432);
                run.Frames(2);
                EngineHost.ClickText("collect_button");
                run.Frames(40);
            }
        }
    }

    [Fact]
    public void MeetingEveryObjectiveWinsTheLevelAndGoesBackToTheWorldMap()
    {
        GameRun run = PlayLevelOne();
        // With cinematic 1 marked as played, the scenes after the win are only EpisodeInit and
        // MetaGoal_0.
        ProgressManager.CurrentProgress.OnCinematicPlayed(1);
        WinLevelOne(run);
        Assert.True(ObjectiveManager.LevelCompleted);
        SaveGameProfileEpisode episode = SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode;
        Assert.Equal(1, episode.LevelCompleted[1]);
        Assert.Equal(1, episode.HighestLevelCompleted);
        // The time saved for level 1 lies between 30 and 60 seconds, and its gold flag is set.
        Assert.InRange(episode.levelTime[1], 30, 60);
        Assert.Equal(1, episode.Gold[1]);
        Assert.True(run.Printed("LEVEL_TIME_1"));
        // Through EpisodeInit, which opens the city for the gold just won.
        run.Frames(100);
        Assert.Equal(new[] { "EpisodeInit", "MetaGoal_0" }, ScenesAfterTheLevel(run));
    }

    [Fact]
    public void TheTimersLastSecondsSoundAndTimeRunningOutLosesTheGold()
    {
        GameRun run = PlayLevel(1);
        // The sound waits while the scenario's dialog shows.
        run.Frames(20);
        Assert.True(EngineHost.ClickText("Skip"));
        // After 160 s of the level, the sound of the timer's last seconds is playing.
        run.Frames(30 * 160);
        Assert.True(TimerSound().isPlaying);
        run.Frames(30 * 21);
        // After 181 s, the time is used up and the sound has stopped.
        Assert.True(ResourceManager.Instance().GetProgress() >= 1.0f);
        Assert.False(TimerSound().isPlaying);
        WinLevelOne(run);
        Assert.True(ObjectiveManager.LevelCompleted);
        // The level still counts as won, but without its gold.
        Assert.Equal(0, SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Gold[1]);
        Assert.Equal(1, SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.LevelCompleted[1]);
        run.Frames(100);
        Assert.True(run.Printed("[Scene] EpisodeInit loaded"));
    }

    /// <summary>
    /// The scenes loaded since the level.
    /// </summary>
    static IEnumerable<string> ScenesAfterTheLevel(GameRun run)
    {
        // Takes the scene name from each "[Scene] name loaded" line and keeps those after the
        // first LevelLoader, leaving LevelLoader itself out.
        return run.Lines.Where(l => l.StartsWith("[Scene] ")).Select(l => l.Split(' ')[1]).SkipWhile(l => l != "LevelLoader").Skip(1);
    }

    [Fact]
    public void WinningAChaptersLastLevelPlaysItsNewCinematicThenOpensTheCityThenTheMapOffersThePostAndPostsTheChaptersTime()
    {
        GameRun run = PlayLevel(12);
        // Levels 1 to 11 won with gold, in a minute each, after the first cinematic.
        ProgressManager.CurrentProgress.OnCinematicPlayed(1);
        for (int level = 1; level < 12; level++)
        {
            // Each of levels 1 to 11 is recorded as won with gold in 60 s.
            ProgressManager.OnLevelCompleted(level, true, 60);
        }
        foreach (string house in new[] { "House1", "House1", "House1", "House1", "House1_1" })
        {
            Building.CreateBuilding(house, 25, 14);
        }
        // These five houses and 300 gold meet level 12's objectives within a single frame.
        ResourceManager.Instance().AddResources(300, 0, 0, 0, 0);
        run.Frames(1);
        Assert.True(ObjectiveManager.LevelCompleted);
        Assert.Equal(12, SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.HighestLevelCompleted);

        // Cinematic 2 has no picture of its own: the first one's plays.
        LoadingAndCinematicTests.FramesUntil("Cinematique", 200);
        Assert.Equal(2, CinematicParamsObject.GetOrCreate().cinematicIndex);
        Assert.Equal("Cinematics/Cinematique1", CinematicParamsObject.GetOrCreate().AssetToLoad);
        run.Frames(2);
        EngineHost.ClickText("CinematicSkip");
        LoadingAndCinematicTests.FramesUntil("MetaGoal_0", 10);
        Assert.Equal(2, ProgressManager.CurrentProgress.HighestCinematicPlayed);
        run.Frames(200);
        EngineHost.ClickText("Continue");
        LoadingAndCinematicTests.FramesUntil("WorldMap_0", 10);
        run.Frames(20);
        Assert.Equal(new[] { "EpisodeInit", "LoadingScreen", "Cinematique", "EpisodeInit", "MetaGoal_0", "EpisodeInit", "WorldMap_0" }, ScenesAfterTheLevel(run));
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("ScreenText (") && l.Contains("Chapter 1 is done!"));
        // The score of 660 is the 11 × 60 s recorded for levels 1 to 11, with level 12 won within
        // its first second.
        Assert.True(run.Printed("GameCenter: reportScore 660 CHAP_1_android"));
    }

    /// <summary>
    /// The looping sound of the timer's last seconds.
    /// </summary>
    static AudioSource TimerSound()
    {
        // Single requires exactly one audio source with this clip; none, or more than one, fails
        // the test.
        return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(s => s.clip != null && s.clip.name == "60_temps_ecoule(loop)");
    }

    [Fact]
    public void LevelCompletionKeepsTheBestTimeGoldOnceAndReportsTheChapterEnd()
    {
        PlayLevel(1);
        SaveGameProfileEpisode episode = SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode;
        Assert.False(ProgressManager.OnLevelCompleted(1, false, 90));
        // A slower time keeps the best one, 90 s, and a win without gold reports no change.
        Assert.False(ProgressManager.OnLevelCompleted(1, false, 120));
        Assert.Equal(90, episode.levelTime[1]);
        // The first win with gold reports true and records its 60 s.
        Assert.True(ProgressManager.OnLevelCompleted(1, true, 60));
        Assert.Equal(60, episode.levelTime[1]);
        // A second win with gold reports false, and the gold flag stays 1.
        Assert.False(ProgressManager.OnLevelCompleted(1, true, 50));
        Assert.Equal(1, episode.Gold[1]);
        Assert.False(ProgressManager.CurrentProgress.OnLevelCompletedLevel(11, 100));
        // Only completing level 12 reports the chapter's end, and the highest level completed
        // becomes 12.
        Assert.True(ProgressManager.CurrentProgress.OnLevelCompletedLevel(12, 100));
        Assert.Equal(12, episode.HighestLevelCompleted);
    }
}
