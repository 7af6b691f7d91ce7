using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Stands in for the level's update until the level loader lands: calls ScenarioManager.Update from
/// FixedUpdate, as WorldmapGUI does.
/// </summary>
public class ScenarioUpdater : MonoBehaviour
{
    private void FixedUpdate()
    {
        ScenarioManager.Update();
    }
}

public class ScenarioTests
{
    private readonly List<string> mReceived = new List<string>();

    /// <summary>
    /// A scene entered from the menu through LoadLevelHelper (level 1, or a world map), holding
    /// the camera, the scenario dialog and the tutorial hints, and a listener that notes what the
    /// scenario sends.
    /// </summary>
    private GameRun Enter(string scene)
    {
        GameRun run = FreshGame.MenuWithProfile();
        if (scene == "LevelLoader")
        {
            LoadLevelHelper.LoadLevel(1);
        }
        else
        {
            LoadLevelHelper.LoadNonEpisodeLevel(scene);
        }
        run.Frames(3);
        GameObject camera = new GameObject("AutoAdjustingCamera", typeof(Camera), typeof(AutoAdjustingCamera));
        camera.transform.position = new Vector3(scene == "LevelLoader" ? 512f : 1012f, -384f, -1000f);
        camera.camera.orthographic = true;
        EngineHost.Spawn("Platform/Common/Prefabs/ScenarioDisplay");
        EngineHost.Spawn("TutorialAnimation");
        ScenarioManager.ResetScenario();
        ScenarioManager.RegisterLock(unlock => mReceived.Add("lock " + unlock.GetType().Name));
        ScenarioManager.RegisterBeginEvent(e => mReceived.Add("begin " + Describe(e)));
        ScenarioManager.RegisterEndEvent(e => mReceived.Add("end " + Describe(e)));
        ScenarioManager.RegisterCommand(c => mReceived.Add("command " + ((ScenarioManager.ScenarioCommand.Simple)c).Action));
        new GameObject("ScenarioUpdater", typeof(ScenarioUpdater));
        run.Frames(40);
        return run;
    }

    private static string Describe(ScenarioManager.ScenarioEvent e)
    {
        return e.Target == null ? "-" : e.Target.GetType().Name + " " + e.AnimType;
    }

    private static bool Shows(string text)
    {
        return EngineHost.Screen().Any(l => l.Contains("\"" + text + "\"") || l.StartsWith(text + " "));
    }

    private static void Next(GameRun run)
    {
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        run.Frames(40);
    }

    [Fact]
    public void Level1OpensWithItsDialogAndSkipEndsItAtOnce()
    {
        GameRun run = Enter("LevelLoader");
        Assert.True(Shows("Welcome! This empty land is waiting for a city."));
        Assert.True(Shows("Tap to continue"));
        Assert.True(ScenarioManager.ScenarioDisplayed);

        EngineHost.ClickText("Skip");
        run.Frames(2);
        Assert.False(ScenarioManager.ScenarioActivated);
        Assert.True(ScenarioManager.SkippedOnce);
        Assert.False(Shows("Welcome! This empty land is waiting for a city."));
        Assert.False(Shows("Skip"));
        Assert.Equal("lock Everything", mReceived.Last());
    }

    [Fact]
    public void Level1StepsPointTheirTargetsAndThePlayGoesOnAfterTheLast()
    {
        GameRun run = Enter("LevelLoader");
        Next(run);
        Assert.True(Shows("Gold pays for every building. Keep an eye on it up here."));
        Next(run);
        Next(run);
        Assert.True(Shows("Now it is up to you. Build from the menu below!"));
        Assert.True(Shows("arrow_down"));

        Next(run);
        Assert.False(Shows("arrow_down"));
        Assert.False(Shows("Now it is up to you. Build from the menu below!"));
        Assert.True(ScenarioManager.ScenarioActivated);
        run.Frames(30);
        Assert.False(ScenarioManager.ScenarioActivated);
        Assert.False(ScenarioManager.SkippedOnce);
        Assert.Equal(new[] {
            "lock None", "end -", "begin HUD arrow_down", "end HUD arrow_down", "begin HUD arrow_down", "end HUD arrow_down",
            "begin Misc arrow_down", "end Misc arrow_down", "end -", "lock Everything" }, mReceived);
    }

    [Fact]
    public void ATriggerCountsOnlyOnceTheDialogHasFadedInAndNotOnTheFrameItsPageBegan()
    {
        GameRun run = Enter("LevelLoader");
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        run.Frames(5);
        Assert.False(ScenarioManager.ScenarioCanContinue);
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        run.Frames(35);
        Assert.True(Shows("Gold pays for every building. Keep an eye on it up here."));
        Assert.True(ScenarioManager.ScenarioCanContinue);
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        ScenarioManager.Update();
        Assert.True(ScenarioManager.ScenarioCanContinue);
        ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
        run.Frames(40);
        Assert.True(Shows("These are the goals of this level. Meet them all to win."));
    }

    [Fact]
    public void TheWorldMapsFirstVisitScenarioShowsShiftedSendsItsUnlocksAndCommandAndPlaysOnce()
    {
        GameRun run = Enter("WorldMap_0");
        Assert.Contains(EngineHost.Screen(), l => l.StartsWith("ScenarioDisplay(Clone) (230, ") && l.EndsWith("\"This is the map of your journey.\""));
        Next(run);
        Next(run);
        Assert.True(Shows("Press Play to begin."));
        Assert.False(Shows("Skip"));
        Next(run);
        Assert.False(ScenarioManager.ScenarioActivated);
        Assert.Equal(new[] {
            "lock None", "end -", "lock Level", "begin Level arrow_on_top_down", "command selectlastunlock", "end Level arrow_on_top_down",
            "lock Other", "begin Misc arrow_on_top_down", "end Misc arrow_on_top_down", "lock Everything" }, mReceived);

        ScenarioManager.ResetScenario();
        Assert.False(ScenarioManager.ScenarioActivated);
    }

    [Fact]
    public void SkipEndsTheStepAndOpensEverythingOnlyWhileAScenarioRunsAndTheNextSceneForgetsIt()
    {
        GameRun run = Enter("LevelLoader");
        Next(run);
        Next(run);
        Next(run);
        Assert.True(Shows("arrow_down"));
        ScenarioManager.SkipScenario();
        run.Frames(2);
        Assert.False(Shows("arrow_down"));
        Assert.Equal(new[] { "end Misc arrow_down", "lock Everything" }, mReceived.Skip(mReceived.Count - 2));
        Assert.True(ScenarioManager.SkippedOnce);

        int sent = mReceived.Count;
        ScenarioManager.SkipScenario();
        Assert.Equal(sent, mReceived.Count);
        ScenarioManager.ResetScenario();
        Assert.False(ScenarioManager.SkippedOnce);
    }

    [Fact]
    public void ListenersOfADestroyedObjectAreDroppedAndOneRegisteredTwiceIsCalledOnce()
    {
        GameRun run = Enter("LevelLoader");
        LockCounter gone = new GameObject("Gone").AddComponent<LockCounter>();
        LockCounter kept = new GameObject("Kept").AddComponent<LockCounter>();
        ScenarioManager.RegisterLock(gone.OnScenarioLock);
        ScenarioManager.RegisterLock(kept.OnScenarioLock);
        ScenarioManager.RegisterLock(kept.OnScenarioLock);
        Object.Destroy(gone.gameObject);
        run.Frames(1);

        ScenarioManager.SkipScenario();
        Assert.Equal(0, gone.Count);
        Assert.Equal(1, kept.Count);
    }
}

public class LockCounter : MonoBehaviour
{
    public int Count;

    public void OnScenarioLock(ScenarioManager.ScenarioUnlocked unlock)
    {
        Count++;
    }
}
