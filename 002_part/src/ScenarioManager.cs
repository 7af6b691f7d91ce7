using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenario engine: the dialogs and tutorial steps of a level or of the world map.
/// Scripts register for its events (a step's target and hint), its commands and its locks; the
/// scene's update calls Update, and ContinueScript sends the next-button trigger. With no
/// scenario for the scene nothing is sent and every lock stays open.
/// </summary>
public static class ScenarioManager
{
    public delegate void ScenarioUnlockDelegate(ScenarioManager.ScenarioUnlocked unlock);
    public delegate void ScenarioEventDelegate(ScenarioManager.ScenarioEvent scenarioEvent);
    public delegate void ScenarioCommandDelegate(ScenarioManager.ScenarioCommand command);

    private static readonly List<ScenarioUnlockDelegate> mLockListeners = new List<ScenarioUnlockDelegate>();
    private static readonly List<ScenarioEventDelegate> mBeginListeners = new List<ScenarioEventDelegate>();
    private static readonly List<ScenarioEventDelegate> mEndListeners = new List<ScenarioEventDelegate>();
    private static readonly List<ScenarioCommandDelegate> mCommandListeners = new List<ScenarioCommandDelegate>();

    /// <summary>
    /// True while a scenario runs in the scene.
    /// </summary>
    public static bool ScenarioActivated { get; private set; }

    /// <summary>
    /// True while a scenario shows a dialog.
    /// </summary>
    public static bool ScenarioDisplayed { get; private set; }

    /// <summary>
    /// Set by the first skip and kept for the rest of the run, for the full-scenario metric.
    /// </summary>
    public static bool SkippedOnce { get; private set; }

    public static bool ScenarioCanContinue
    {
        get { return false; }
    }

    /// <summary>
    /// Forgets the scenario of the scene left; a scene calls it before its scripts register.
    /// </summary>
    public static void ResetScenario()
    {
        ScenarioActivated = false;
        ScenarioDisplayed = false;
    }

    public static void Update()
    {
    }

    public static void SkipScenario()
    {
    }

    public static void SendTrigger(ScenarioManager.ScenarioTrigger trigger)
    {
    }

    public static void RegisterLock(ScenarioManager.ScenarioUnlockDelegate d)
    {
        Register(mLockListeners, d);
    }

    public static void RegisterBeginEvent(ScenarioManager.ScenarioEventDelegate d)
    {
        Register(mBeginListeners, d);
    }

    public static void RegisterEndEvent(ScenarioManager.ScenarioEventDelegate d)
    {
        Register(mEndListeners, d);
    }

    public static void RegisterCommand(ScenarioManager.ScenarioCommandDelegate d)
    {
        Register(mCommandListeners, d);
    }

    /// <summary>
    /// Listeners of destroyed objects are dropped; one registered again is kept once.
    /// </summary>
    private static void Register<T>(List<T> listeners, T d) where T : Delegate
    {
        listeners.RemoveAll(l => l.Target is UnityEngine.Object && (UnityEngine.Object)l.Target == null);
        if (!listeners.Contains(d))
        {
            listeners.Add(d);
        }
    }

    /// <summary>
    /// Where a step points its hint: a HUD item, a level button, a bottom-menu button (by UID when
    /// SubMenu is negative, else by submenu) or a range of them, or another named target.
    /// </summary>
    public class ScenarioAnimationTarget
    {
        public class Button : ScenarioManager.ScenarioAnimationTarget
        {
            public int SubMenu = -1;
            public int ID;
        }

        public class ButtonRange : ScenarioManager.ScenarioAnimationTarget
        {
            public int Min;
            public int Max;
        }

        public class HUD : ScenarioManager.ScenarioAnimationTarget
        {
            public string Target;
        }

        public class Level : ScenarioManager.ScenarioAnimationTarget
        {
            public string Target;
        }

        public class Misc : ScenarioManager.ScenarioAnimationTarget
        {
            public string Target;
        }
    }

    public class ScenarioEvent
    {
        public ScenarioManager.ScenarioAnimationTarget Target;
        public TutorialAnimationType AnimType;
    }

    public class ScenarioCommand
    {
        public class Simple : ScenarioManager.ScenarioCommand
        {
            public string Action;
        }
    }

    /// <summary>
    /// What a step waits for.
    /// </summary>
    public class ScenarioTrigger
    {
        public class NextButtonClicked : ScenarioManager.ScenarioTrigger
        {
        }
    }

    /// <summary>
    /// A lock sent to the scripts: None locks everything, Everything opens everything, the others
    /// open one menu item, a range of them, a level button or another named button.
    /// </summary>
    public class ScenarioUnlocked
    {
        public class Everything : ScenarioManager.ScenarioUnlocked
        {
        }

        public class None : ScenarioManager.ScenarioUnlocked
        {
        }

        public class Menu : ScenarioManager.ScenarioUnlocked
        {
            public int UID;
        }

        public class MenuRange : ScenarioManager.ScenarioUnlocked
        {
            public int Min;
            public int Max;
        }

        public class Level : ScenarioManager.ScenarioUnlocked
        {
            public int LevelId;
        }

        public class Other : ScenarioManager.ScenarioUnlocked
        {
            public string Param;
        }
    }
}
