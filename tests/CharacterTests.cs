using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Characters in a level: level 3's thief, who hides in the palm (ThiefPalm, every 5 seconds, tree
/// skin, steals at most 100 gold in 3 seconds, carries 50, caught for at most 10 seconds) and
/// comes to the sanctuary by the road through M (the one through N is longer); the workers who walk
/// from the sanctuary (level 2's A) by the road through B and C to the quarry's site E.
/// </summary>
public class CharacterTests
{
    const int Frame = 30;

    static GameRun LoadThiefLevel()
    {
        return FreshGame.Level(3);
    }

    /// <summary>Clicks a building at screen x, y, then each of the buttons.</summary>
    static void Order(GameRun run, float x, float y, params string[] buttons)
    {
        EngineHost.Click(x, y);
        run.Frames(2);
        foreach (string button in buttons)
        {
            Assert.True(EngineHost.ClickText(button), button);
            run.Frames(2);
        }
    }

    static List<WorkerCharacter> Workers()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(WorkerCharacter)).Cast<WorkerCharacter>().ToList();
    }

    static string Hud(float x)
    {
        return EngineHost.Screen().First(l => l.StartsWith("TextLithosBlack(Clone) (" + x + ", 758) \"")).Split('"')[1];
    }

    static Building Quarry()
    {
        return BuildingManager.Instance().GetBuildings().Single(b => b.GetBuildingInfo().buildingType == "Quarry" || b.GetPendingBuildingInfo() != null);
    }

    /// <summary>Level 3 with its scenario skipped, as the player skips it.</summary>
    static GameRun PlayThiefLevel()
    {
        GameRun run = LoadThiefLevel();
        Assert.True(EngineHost.ClickText("Skip"));
        return run;
    }

    static ThiefCharacter Thief()
    {
        return (ThiefCharacter)UnityEngine.Object.FindObjectOfType(typeof(ThiefCharacter));
    }

    /// <summary>Runs frames until the thief is in a state of that type; the frames it took.</summary>
    static int Until<T>(GameRun run, int maxFrames = 40 * Frame)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (Thief() != null && Thief().State is T)
            {
                return i;
            }
            run.Frames(1);
        }
        throw new InvalidOperationException("the thief is not " + typeof(T).Name + " after " + maxFrames + " frames");
    }

    static string Gold()
    {
        string line = EngineHost.Screen().First(l => l.StartsWith("TextLithosBlack(Clone) (50, 758) \""));
        return line.Split('"')[1];
    }

    /// <summary>The thief shown on screen, at its screen position.</summary>
    static Vector2? ThiefShown()
    {
        string line = EngineHost.Screen().FirstOrDefault(l => l.StartsWith("ThiefTree ("));
        if (line == null)
        {
            return null;
        }
        string[] xy = line.Split('(')[1].Split(')')[0].Split(',');
        return new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
    }

    /// <summary>Grabs the thief and drags it 600 to the right, then 600 to the left: five shakes of 200.</summary>
    static void GrabAndShake()
    {
        Vector2 at = ThiefShown().Value;
        EngineHost.Drag(at.x, at.y, at.x + 300, at.y, 10);
        at = ThiefShown().Value;
        EngineHost.Drag(at.x, at.y, at.x - 300, at.y, 10);
        EngineHost.Drag(at.x, at.y, at.x - 300, at.y, 10);
    }

    static Vector2 Waypoint(string id)
    {
        return RouteEngine.FindLocation(id).Position;
    }

    [Fact]
    public void LeftAloneTheThiefStepsOutOfItsPalmWalksTheShortRoadStealsAndGoesBack()
    {
        GameRun run = PlayThiefLevel();
        Until<ThiefCharacter.CharacterStateStepOut>(run, 6 * Frame);
        Assert.Equal(new Vector2(856, 304), ThiefShown());
        Until<Character.CharacterStateRunning>(run);

        // It walks the road through M at 60 units a second (the step-out spot to M, then M to
        // the sanctuary's waypoint S), its feet on the road, never near N.
        Vector2 feet = new Vector2(0, 32);
        List<Vector2> walk = new List<Vector2>();
        for (int i = 0; i < 5 * Frame; i++)
        {
            walk.Add(Thief().CenterPosition + feet);
            run.Frames(1);
        }
        Thief().Restore();
        Assert.IsType<Character.CharacterStateRunning>(Thief().State);
        while (Thief().State is Character.CharacterStateRunning)
        {
            walk.Add(Thief().CenterPosition + feet);
            run.Frames(1);
        }
        float length = (Waypoint("M") - walk[0]).magnitude + (Waypoint("S") - Waypoint("M")).magnitude;
        Assert.InRange(walk.Count, length * Frame / 60 - 2, length * Frame / 60 + 2);
        Assert.Contains(walk, p => (p - Waypoint("M")).magnitude < 1);
        Assert.DoesNotContain(walk, p => (p - Waypoint("N")).magnitude < 200);
        Assert.True(run.Printed("Flurry: LogEvent SUCCESSFUL_THEFT"));

        // In the sanctuary for 3 seconds, hidden; then out with the most it may take.
        Assert.IsType<Character.CharacterStateInAction>(Thief().State);
        Assert.Null(ThiefShown());
        Assert.Equal("150", Gold());
        Assert.InRange(Until<Character.CharacterStateRunning_Backhome>(run), 3 * Frame - 1, 3 * Frame + 1);
        run.Frames(1);
        Assert.Equal("50", Gold());
        Assert.NotNull(ThiefShown());

        // Back at the palm it vanishes in its tornado, and the gold stays taken.
        Until<ThiefCharacter.CharacterStateThiefDisapear>(run);
        Assert.True((Thief().CenterPosition + feet - Waypoint("T")).magnitude < 1);
        Until<Character.CharacterStateInvisible>(run, 2 * Frame);
        Assert.Null(ThiefShown());
        Assert.Equal("50", Gold());

        // His next outing is 5 seconds after his return.
        Assert.InRange(Until<ThiefCharacter.CharacterStateStepOut>(run), 5 * Frame - 2, 5 * Frame + 1);
    }

    [Fact]
    public void TheThiefWhistlesWhenHeMeetsAWorkerOnTheRoad()
    {
        // A house ordered on W, off M, as the thief walks to M: the worker walks S, M, W. Near him
        // the thief stops to whistle (his idle) for 2 seconds, then walks on.
        GameRun run = PlayThiefLevel();
        Until<Character.CharacterStateRunning>(run);
        Order(run, 400, 272, "house_button", "house1_button");
        Until<ThiefCharacter.CharacterStateThiefIdle>(run, 10 * Frame);
        Assert.True((Thief().CenterPosition - Workers().Single().CenterPosition).sqrMagnitude < 10000);
        Until<Character.CharacterStateRunning>(run, 2 * Frame + 2);
    }

    [Fact]
    public void ABuildingThatNoRoadReachesShowsSoAndDoesNothing()
    {
        GameRun run = PlayThiefLevel();
        Order(run, 656, 592);
        Assert.Contains(EngineHost.Screen(), l => l.EndsWith("\"No road leads here from the sanctuary.\""));
        Assert.False(EngineHost.ClickText("house_button"));
        Building site = BuildingManager.Instance().GetBuildings().Single(b => b.GetLocation() == null);
        Assert.False(site.IsAccessible());
        Assert.False(site.DoAction("build:House1"));
        Order(run, 400, 272, "house_button");
        Assert.True(EngineHost.ClickText("house1_button"));
    }

    [Fact]
    public void AWorkerWalksTheRoadToTheSiteAndTheQuarrysTradesSendTheirWorkersAndYieldStones()
    {
        // The quarry's worker walks A, B, C, E (the road, not straight across), his feet on it.
        GameRun run = FreshGame.Level(2);
        Order(run, 464, 304, "house_button", "quarry_button");
        Vector2 feet = new Vector2(0, 24);
        List<Vector2> walk = new List<Vector2>();
        while (Workers().Single().State is Character.CharacterStateRunning)
        {
            walk.Add(Workers().Single().CenterPosition + feet);
            run.Frames(1);
        }
        Assert.InRange(walk[0].x, Waypoint("A").x, Waypoint("A").x + 8);
        float length = (Waypoint("B") - walk[0]).magnitude + (Waypoint("C") - Waypoint("B")).magnitude + (Waypoint("E") - Waypoint("C")).magnitude;
        Assert.InRange(walk.Count, length * Frame / 60 - 2, length * Frame / 60 + 2);
        Assert.Contains(walk, p => p == Waypoint("B"));
        Assert.Contains(walk, p => p == Waypoint("C"));
        run.Frames(15 * Frame);

        // Trade 3 takes 30 gold and two workers: refused with one, then a second one hired.
        Order(run, 464, 304);
        Assert.True(EngineHost.ClickText("trade3_button_disable"));
        Assert.Equal("140", Hud(50));
        Order(run, 176, 464, "hire_worker_button");
        run.Frames(4 * Frame);
        Order(run, 464, 304, "trade3_button");
        Assert.Equal("80", Hud(50));
        Assert.Equal("0/2", Hud(318));
        Assert.Equal(Building.BuildingState.WaitingForWorker, Quarry().GetCurrentState().Type);
        Assert.Equal(2, Workers().Count(w => w.State is Character.CharacterStateRunning));
        Assert.Equal(0, Quarry().GetEaterCharacterCount());

        // Both in, the quarry extracts for 12 seconds; its 30 stones, then the workers go back.
        run.Frames(walk.Count + 2);
        Assert.Equal(2, Quarry().GetEaterCharacterCount());
        Assert.Equal(Building.BuildingState.ExtractingRessource_Level3, Quarry().GetCurrentState().Type);
        Assert.Equal("0", Hud(177));
        run.Frames(12 * Frame);
        Assert.Equal("30", Hud(177));
        Assert.Equal(0, Quarry().GetEaterCharacterCount());
        Assert.Equal(2, Workers().Count(w => w.State is Character.CharacterStateRunning_Backhome));
        run.Frames(walk.Count + 2);
        Assert.Equal("2/2", Hud(318));
    }

    [Fact]
    public void TheSanctuarySprucesTheWorkersUpToCamelsAndTheQuarryRunsItsCamelTrade()
    {
        // Camels cost 100 gold and 5 seconds, during which the sanctuary shows no menu; elephants
        // wait for level 3.
        GameRun run = FreshGame.Level(2);
        Order(run, 176, 464);
        Assert.True(EngineHost.ClickText("key_hole_button"));
        Order(run, 176, 464, "camel_button");
        Assert.Equal("100", Hud(50));
        Building sanctuary = BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.Sanctuary, false)[0];
        Assert.Equal(Building.BuildingState.SpruceUpTransition, sanctuary.GetCurrentState().Type);
        Assert.DoesNotContain(EngineHost.Screen(), l => l.StartsWith("hire_worker_button"));
        run.Frames(5 * Frame);
        Assert.Equal(CharacterType.CharacterType_Camel, CharacterManager.Instance().GetCurrentSpruceType());
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("camel_resource_icon (284, 748)"));
        Assert.True(run.Printed("reportAchievement MountUpgradesDone"));

        // The quarry's camel trade 1: 10 gold for 15 stones in 3 seconds, the worker on his camel.
        Order(run, 464, 304, "house_button", "quarry_button");
        run.Frames(24 * Frame);
        Order(run, 464, 304, "trade1_button");
        Assert.Equal("30", Hud(50));
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("WorkerCamel ("));
        run.Frames(262 + 3 * Frame + 2);
        Assert.Equal("15", Hud(177));
    }

    [Fact]
    public void TheLargeHouseWaitsForCamelsAndElephantsComeOnlyAfterThem()
    {
        // The large house's stones come by camel.
        FreshGame.Level(41);
        Building sanctuary = BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.Sanctuary, false)[0];
        Building site = BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.BuildSite, false)[0];
        ResourceManager.Instance().AddResources(100, 20, 0, 0, 0);
        Assert.False(site.CanDoAction("build:House1_1"));
        Assert.False(sanctuary.CanDoAction("spruce_up:Elephant"));
        Assert.True(sanctuary.DoAction("spruce_up:Camel"));
        EngineHost.RunFrames(5 * Frame + 1);
        Assert.True(site.CanDoAction("build:House1_1"));
        Assert.False(sanctuary.CanDoAction("spruce_up:Camel"));
        Assert.True(sanctuary.DoAction("spruce_up:Elephant"));
    }

    [Fact]
    public void TheScenariosLockMakesTheThiefVanishAndAfterItsEndHeComesOutAgain()
    {
        // Level 3's scenario tells of the thief; 6 seconds in, as he walks, its second dialog locks
        // (lock = None): he stops and vanishes in his tornado, and the gold he carried is left.
        GameRun run = LoadThiefLevel();
        Until<Character.CharacterStateRunning>(run);
        Until<ThiefCharacter.CharacterStateThiefDisapear>(run);
        Assert.Contains(EngineHost.Screen(), l => l.EndsWith("\"Speak of him and he is gone! When he comes back, click him and shake him.\""));
        Until<Character.CharacterStateInvisible>(run, 2 * Frame);
        run.Frames(1);
        Assert.Null(ThiefShown());
        Assert.Equal("200", Gold());

        // A click ends the scenario and unlocks; he steps out of his palm again.
        EngineHost.Click(512, 300);
        run.Frames(1);
        Assert.False(ScenarioManager.ScenarioActivated);
        Until<ThiefCharacter.CharacterStateStepOut>(run, 5 * Frame);
        Assert.Equal(new Vector2(856, 304), ThiefShown());
        Assert.DoesNotContain(EngineHost.Screen(), l => l.StartsWith("material ThiefTree ") && l.Contains(" color "));
    }

    [Fact]
    public void TheThiefClickedAndShakenFiveTimesIsBeatenAndGivesUpTheGoldHeCarries()
    {
        GameRun run = PlayThiefLevel();
        Until<Character.CharacterStateRunning>(run);
        run.Frames(2 * Frame);

        EngineHost.ClickText("ThiefTree");
        Assert.IsType<ThiefCharacter.CharacterStateGetCaught>(Thief().State);
        Assert.True(run.Printed("Flurry: LogEvent THIEF_CAUGHT_BEFORE"));
        GrabAndShake();
        run.Frames(1);

        // A fifth of his 50 a shake, counted as money taken from thieves; then he is beaten.
        Assert.Equal("200", Gold());
        Assert.True(run.Printed("GameCenter: reportAchievement MoneyTakenFromThieves_android"));
        Assert.True(run.Printed("GameCenter: reportAchievement ThievesStopped_android"));
        Until<Character.CharacterStateInvisible>(run, 2 * Frame);
        Assert.Null(ThiefShown());
        Assert.Equal("200", Gold());
    }

    [Fact]
    public void TheCatchRules()
    {
        GameRun run = PlayThiefLevel();

        // Not inside the building.
        Until<Character.CharacterStateInAction>(run);
        Vector3 inside = Camera.allCameras[0].WorldToScreenPoint(new Vector3(Thief().CenterPosition.x, -Thief().CenterPosition.y, 0));
        EngineHost.Click(inside.x, inside.y);
        Assert.IsType<Character.CharacterStateInAction>(Thief().State);

        // After the theft, each shake gives back a fifth of what he took, not counted as taken from
        // thieves.
        Until<Character.CharacterStateRunning_Backhome>(run);
        run.Frames(Frame);
        Assert.Equal("50", Gold());
        EngineHost.ClickText("ThiefTree");
        GrabAndShake();
        Assert.Equal("150", Gold());
        Assert.True(run.Printed("Flurry: LogEvent THIEF_CAUGHT_AFTER"));
        Assert.False(run.Printed("MoneyTakenFromThieves"));
        Until<Character.CharacterStateInvisible>(run, 2 * Frame);

        // Caught and not shaken, he gets away after 10 seconds with his own gold, nothing given.
        Until<Character.CharacterStateRunning>(run);
        EngineHost.ClickText("ThiefTree");
        Assert.InRange(Until<ThiefCharacter.CharacterStateThiefDisapear>(run), 10 * Frame - 4, 10 * Frame);
        Until<Character.CharacterStateInvisible>(run, 2 * Frame);
        Assert.Equal("150", Gold());
    }

    [Fact]
    public void APathIsTheCheapestChainOfRoadsAndALocationKnowsItsCell()
    {
        PlayThiefLevel();
        Assert.Equal(new[] { "T", "M", "S" }, RouteEngine.FindPath(RouteEngine.FindLocation("T"), RouteEngine.FindLocation("S")).Select(l => l.Identifier));
        Assert.Equal(new[] { "N", "S", "M" }, RouteEngine.FindPath(RouteEngine.FindLocation("N"), RouteEngine.FindLocation("M")).Select(l => l.Identifier));
        Assert.Equal(new[] { "S" }, RouteEngine.FindPath(RouteEngine.FindLocation("S"), RouteEngine.FindLocation("S")).Select(l => l.Identifier));

        RouteEngine.Location away = new RouteEngine.Location("Away", new Vector2(100, 700));
        Assert.Equal(new Vector2(3, 21), away.GridCoord);
        Assert.Null(RouteEngine.FindPath(RouteEngine.FindLocation("S"), away));
        Assert.Equal(15, RouteEngine.FindLocation("N").GridPosX);
        Assert.Equal(3, RouteEngine.FindLocation("N").GridPosY);
    }
}
