// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ObjectiveManager
{
    public static bool LevelCompleted;
    public static void OnLevelWasLoaded(int level) { throw new System.NotImplementedException(); }
    public static void AddObjective(Objective objective) { throw new System.NotImplementedException(); }
    public static List<Objective> GetObjectives() { throw new System.NotImplementedException(); }
}
