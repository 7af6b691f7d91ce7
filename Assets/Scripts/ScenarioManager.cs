using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's scenario engine: the dialogs and tutorial steps of a level or of the world map, read
/// from Configs/Scenarios (see Load). Scripts register for its events (a step's target and hint,
/// sent when the step begins and again when it ends), its commands and its locks. The scene
/// calls ResetScenario when it starts and Update as it runs; ContinueScript sends the next-button
/// trigger, SkipScript skips. With no scenario for the scene nothing is sent.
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

    private static List<Step> mSteps;
    private static int mStep;
    private static bool mTriggered;
    private static float mStepTime;
    private static int mStepFrame;

    /// <summary>
    /// True while a scenario runs in the scene.
    /// </summary>
    public static bool ScenarioActivated { get; private set; }

    /// <summary>
    /// True while a scenario shows a dialog.
    /// </summary>
    public static bool ScenarioDisplayed
    {
        get { return ScenarioActivated && mStep >= 0 && mSteps[mStep].Dialog != null; }
    }

    /// <summary>
    /// Whether the scene's scenario was skipped, kept until the next ResetScenario for the
    /// full-scenario metric of the level's completion.
    /// </summary>
    public static bool SkippedOnce { get; private set; }

    /// <summary>
    /// True while the step waits for the next button and its dialog, once faded in, offers it.
    /// </summary>
    public static bool ScenarioCanContinue
    {
        get
        {
            if (!ScenarioActivated || mStep < 0 || mTriggered || !mSteps[mStep].WaitNext)
            {
                return false;
            }
            return mSteps[mStep].Dialog == null || Display().CanClickToContinue();
        }
    }

    /// <summary>
    /// Takes the scenario of the scene just loaded: on a world map its first-visit scenario, named
    /// after the scene, until it has been played; on a level the scenario of that level. The scene
    /// calls it before its scripts register; the first step begins on the next Update.
    /// </summary>
    public static void ResetScenario()
    {
        mSteps = null;
        if (!ConfigSwitcher.IsScenarioDisabled)
        {
            if (!Application.loadedLevelName.StartsWith("WorldMap"))
            {
                mSteps = Load("Level_" + LoadLevelHelper.GetOrCreateParamObject().mLevelToLoad);
            }
            else if (!SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.WorldmapTutorialPlayed)
            {
                mSteps = Load(Application.loadedLevelName);
            }
        }
        mStep = -1;
        ScenarioActivated = mSteps != null;
        SkippedOnce = false;
    }

    /// <summary>
    /// Begins the first step, then ends each step once its trigger came or its time is up and
    /// begins the next; a step that waits for nothing ends at once. After the last step the
    /// scenario ends.
    /// </summary>
    public static void Update()
    {
        while (ScenarioActivated)
        {
            if (mStep < 0)
            {
                BeginStep(0);
                continue;
            }
            Step step = mSteps[mStep];
            if (step.WaitNext ? !mTriggered : Time.time - mStepTime < step.WaitTime)
            {
                return;
            }
            SendEvent(mEndListeners, step.Event);
            if (mStep + 1 < mSteps.Count)
            {
                BeginStep(mStep + 1);
            }
            else
            {
                EndScenario();
            }
        }
    }

    public static void SkipScenario()
    {
        if (ScenarioActivated)
        {
            SkippedOnce = true;
            if (mStep >= 0)
            {
                SendEvent(mEndListeners, mSteps[mStep].Event);
            }
            EndScenario();
        }
    }

    /// <summary>
    /// A trigger counts only for a step begun on an earlier frame, so that the click that ended a
    /// page does not also end the next one.
    /// </summary>
    public static void SendTrigger(ScenarioManager.ScenarioTrigger trigger)
    {
        if (ScenarioCanContinue && Time.frameCount > mStepFrame)
        {
            mTriggered = true;
        }
    }

    private static void BeginStep(int index)
    {
        mStep = index;
        mTriggered = false;
        mStepTime = Time.time;
        mStepFrame = Time.frameCount;
        Step step = mSteps[index];
        foreach (ScenarioUnlocked unlock in step.Locks)
        {
            foreach (ScenarioUnlockDelegate d in Listeners(mLockListeners))
            {
                d(unlock);
            }
        }
        if (step.Dialog != null)
        {
            Display().SetText(step.Character, step.Dialog, step.WaitNext, step.NoSkip);
        }
        else if (Display() != null)
        {
            Display().CloseDialog();
        }
        if (step.Event.Target != null)
        {
            SendEvent(mBeginListeners, step.Event);
        }
        if (step.Command != null)
        {
            foreach (ScenarioCommandDelegate d in Listeners(mCommandListeners))
            {
                d(step.Command);
            }
        }
    }

    /// <summary>
    /// Closes the dialog and opens everything; a world map's scenario is then saved as played.
    /// </summary>
    private static void EndScenario()
    {
        ScenarioActivated = false;
        if (Display() != null)
        {
            Display().CloseDialog();
        }
        foreach (ScenarioUnlockDelegate d in Listeners(mLockListeners))
        {
            d(new ScenarioUnlocked.Everything());
        }
        if (Application.loadedLevelName.StartsWith("WorldMap"))
        {
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.WorldmapTutorialPlayed = true;
            SaveGameGlobals.Instance.CurrentProfile.CurrentEpisode.Save();
        }
    }

    private static ScenarioDisplay Display()
    {
        return (ScenarioDisplay)UnityEngine.Object.FindObjectOfType(typeof(ScenarioDisplay));
    }

    private static void SendEvent(List<ScenarioEventDelegate> listeners, ScenarioEvent scenarioEvent)
    {
        foreach (ScenarioEventDelegate d in Listeners(listeners))
        {
            d(scenarioEvent);
        }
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

    private static void Register<T>(List<T> listeners, T d) where T : Delegate
    {
        if (!listeners.Contains(d))
        {
            listeners.Add(d);
        }
    }

    /// <summary>
    /// The listeners to call now: those of destroyed objects (a scene left) are dropped.
    /// </summary>
    private static List<T> Listeners<T>(List<T> listeners) where T : Delegate
    {
        listeners.RemoveAll(l => l.Target is UnityEngine.Object && (UnityEngine.Object)l.Target == null);
        return new List<T>(listeners);
    }

    /// <summary>
    /// Reads the scenario NAME from Configs/Scenarios: the section NAME holds one section a step,
    /// in order, with these entries (each may be left out):
    ///   lock = None | Everything | Menu UID | MenuRange MIN MAX | Level ID | Other PARAM
    ///                                       sent to the lock listeners; there may be several
    ///   dialog = TEXT_ID                    the dialog shown (character = its DialogCharacter,
    ///                                       skip = false to show no skip button)
    ///   target = HUD NAME | Level ID | Misc NAME | Button ID [SUBMENU] | ButtonRange MIN MAX
    ///   anim = TutorialAnimationType        the hint shown on the target
    ///   command = ACTION                    a simple command to the command listeners
    ///   wait = next | SECONDS               what ends the step: the next button or a time
    /// Returns null when there is no such scenario.
    /// </summary>
    private static List<Step> Load(string name)
    {
        List<Step> steps = null;
        bool inside = false;
        foreach (Node node in ConfigManager.getConfig(AssetLoader.Load<TextAsset>("Configs/Scenarios")))
        {
            if (node is BeginSectionNode && node.name == name)
            {
                inside = true;
                steps = new List<Step>();
            }
            else if (node is EndSectionNode && node.name == name)
            {
                inside = false;
            }
            else if (inside && node is BeginSectionNode)
            {
                steps.Add(new Step());
            }
            else if (inside && node is ValueNode)
            {
                steps[steps.Count - 1].Set(node.name, ((ValueNode)node).value);
            }
        }
        return steps;
    }

    private class Step
    {
        public readonly List<ScenarioUnlocked> Locks = new List<ScenarioUnlocked>();
        public readonly ScenarioEvent Event = new ScenarioEvent();
        public string Dialog;
        public DialogCharacter Character;
        public bool NoSkip;
        public ScenarioCommand Command;
        public bool WaitNext;
        public float WaitTime;

        public void Set(string key, string value)
        {
            string[] words = value.Split(' ');
            switch (key)
            {
                case "lock":
                    Locks.Add(MakeLock(words));
                    break;
                case "dialog":
                    Dialog = value;
                    break;
                case "character":
                    Character = (DialogCharacter)Enum.Parse(typeof(DialogCharacter), value);
                    break;
                case "skip":
                    NoSkip = value == "false";
                    break;
                case "target":
                    Event.Target = MakeTarget(words);
                    break;
                case "anim":
                    Event.AnimType = (TutorialAnimationType)Enum.Parse(typeof(TutorialAnimationType), value);
                    break;
                case "command":
                    Command = new ScenarioCommand.Simple { Action = value };
                    break;
                case "wait":
                    WaitNext = value == "next";
                    WaitTime = WaitNext ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
                    break;
            }
        }

        private static ScenarioUnlocked MakeLock(string[] words)
        {
            switch (words[0])
            {
                case "None":
                    return new ScenarioUnlocked.None();
                case "Everything":
                    return new ScenarioUnlocked.Everything();
                case "Menu":
                    return new ScenarioUnlocked.Menu { UID = int.Parse(words[1]) };
                case "MenuRange":
                    return new ScenarioUnlocked.MenuRange { Min = int.Parse(words[1]), Max = int.Parse(words[2]) };
                case "Level":
                    return new ScenarioUnlocked.Level { LevelId = int.Parse(words[1]) };
                default:
                    return new ScenarioUnlocked.Other { Param = words[1] };
            }
        }

        private static ScenarioAnimationTarget MakeTarget(string[] words)
        {
            switch (words[0])
            {
                case "HUD":
                    return new ScenarioAnimationTarget.HUD { Target = words[1] };
                case "Level":
                    return new ScenarioAnimationTarget.Level { Target = words[1] };
                case "Button":
                    return new ScenarioAnimationTarget.Button { ID = int.Parse(words[1]), SubMenu = words.Length > 2 ? int.Parse(words[2]) : -1 };
                case "ButtonRange":
                    return new ScenarioAnimationTarget.ButtonRange { Min = int.Parse(words[1]), Max = int.Parse(words[2]) };
                default:
                    return new ScenarioAnimationTarget.Misc { Target = words[1] };
            }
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
