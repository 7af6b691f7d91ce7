/*
 * Keeps the played level's objectives in one shared list. OnLevelWasLoaded empties the list and
 * clears LevelCompleted, then the level's elements add to it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objectives of the level being played.
/// </summary>
public static class ObjectiveManager
{
    public static bool LevelCompleted;

    private static List<Objective> mObjectives = new List<Objective>();

    public static void OnLevelWasLoaded(int level)
    {
        mObjectives.Clear();
        LevelCompleted = false;
    }

    public static void AddObjective(Objective objective)
    {
        mObjectives.Add(objective);
    }

    public static List<Objective> GetObjectives()
    {
        // Hands out the live list, so callers see later additions.
        return mObjectives;
    }
}
