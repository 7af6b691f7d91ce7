using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Characters in a level: level 3's thief, who hides in the palm (ThiefPalm, every 5 seconds, tree
/// skin, steals at most 100 gold in 3 seconds, carries 50, caught for at most 10 seconds) and
/// comes to the sanctuary by the road through M (the one through N is longer).
/// </summary>
public class CharacterTests
{
    const int Frame = 30;

    /// <summary>Level 3 loaded as the game loads it, its scenario's first dialog faded in.</summary>
    static GameRun LoadThiefLevel()
    {
        GameRun run = FreshGame.MenuWithProfile();
        EpisodesManager.Instance.SelectContent(EpisodesManager.Instance.ContentList[0]);
        ProgressManager.SetCurrentEpisode(EpisodesManager.Instance.SelectedContent.ProductIdentifier);
        LoadLevelHelper.LoadLevel(3);
        run.Frames(40);
        return run;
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
