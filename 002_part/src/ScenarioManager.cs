// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ScenarioManager
{
    public static bool ScenarioDisplayed { get { throw new System.NotImplementedException(); } }
    public static bool ScenarioActivated { get { throw new System.NotImplementedException(); } }
    public static bool SkippedOnce { get { throw new System.NotImplementedException(); } }
    public static bool ScenarioCanContinue { get { throw new System.NotImplementedException(); } }
    public static void SkipScenario() { throw new System.NotImplementedException(); }
    public static void ResetScenario() { throw new System.NotImplementedException(); }
    public static void Update() { throw new System.NotImplementedException(); }
    public static void SendTrigger(ScenarioManager.ScenarioTrigger trigger) { throw new System.NotImplementedException(); }
    public static void RegisterLock(ScenarioManager.ScenarioUnlockDelegate d) { throw new System.NotImplementedException(); }
    public static void RegisterBeginEvent(ScenarioManager.ScenarioEventDelegate d) { throw new System.NotImplementedException(); }
    public static void RegisterEndEvent(ScenarioManager.ScenarioEventDelegate d) { throw new System.NotImplementedException(); }
    public static void RegisterCommand(ScenarioManager.ScenarioCommandDelegate d) { throw new System.NotImplementedException(); }
    public class ScenarioAnimationTarget
    {
        public class Button : ScenarioManager.ScenarioAnimationTarget
        {
            public int SubMenu;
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
    public class ScenarioCommand
    {
        public class Simple : ScenarioManager.ScenarioCommand
        {
            public string Action;
        }
    }
    public delegate void ScenarioCommandDelegate(ScenarioManager.ScenarioCommand command);
    public class ScenarioEvent
    {
        public ScenarioManager.ScenarioAnimationTarget Target;
        public TutorialAnimationType AnimType;
    }
    public delegate void ScenarioEventDelegate(ScenarioManager.ScenarioEvent scenarioEvent);
    public class ScenarioTrigger
    {
        public class NextButtonClicked : ScenarioManager.ScenarioTrigger
        {
        }
    }
    public delegate void ScenarioUnlockDelegate(ScenarioManager.ScenarioUnlocked unlock);
    public class ScenarioUnlocked
    {
        public class Everything : ScenarioManager.ScenarioUnlocked
        {
        }
        public class Level : ScenarioManager.ScenarioUnlocked
        {
            public int LevelId;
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
        public class None : ScenarioManager.ScenarioUnlocked
        {
        }
        public class Other : ScenarioManager.ScenarioUnlocked
        {
            public string Param;
        }
    }
}
