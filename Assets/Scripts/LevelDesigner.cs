/*
 * Keeps what the level editor has made so far. Each Store call for buildings, decors, decor
 * animations, waypoints, connections or objectives appends one entry to its list, in arrival
 * order. The starting resources and the background are instead replaced on every call, so only the
 * last call counts. Nothing here clears the lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level editor's record of the level being edited (ConfigSwitcher.LevelDesign.IsLevelEditor):
/// LevelElementFactory hands it every element it makes.
/// </summary>
public class LevelDesigner : MonoBehaviour
{
    public int[] StartingResources;
    public GameObject Background;
    public List<Building> Buildings = new List<Building>();
    public List<Sprite> Decors = new List<Sprite>();
    public List<DecorAnim> DecorAnims = new List<DecorAnim>();
    public List<RouteEngine.Location> WayPoints = new List<RouteEngine.Location>();
    public List<RouteEngine.Connection> Connections = new List<RouteEngine.Connection>();
    public List<Objective> Objectives = new List<Objective>();

    public void StoreStartingResoucesInfo(int gold, int stones, int joy, int priests, int builders, int levelTimeInSecond, int timerSoundThreshold)
    {
        // Index order is gold, stones, joy, priests, builders, level time in seconds, timer sound
        // threshold, so readers take index 5 as the time.
        StartingResources = new int[] { gold, stones, joy, priests, builders, levelTimeInSecond, timerSoundThreshold };
    }

    /// <summary>
    /// A second background replaces the first rather than adding to a list.
    /// </summary>
    public void StoreBackgroundInfo(GameObject background) { Background = background; }
    public void StoreBuildingInfo(Building building) { Buildings.Add(building); }
    public void StoreDecoInfo(Sprite decor) { Decors.Add(decor); }
    public void StoreDecoAnimInfo(DecorAnim decorAnim) { DecorAnims.Add(decorAnim); }
    public void StoreWayPoints(RouteEngine.Location location) { WayPoints.Add(location); }
    public void StoreConnections(RouteEngine.Connection connection) { Connections.Add(connection); }
    public void StoreObjective(Objective objective) { Objectives.Add(objective); }
}
