// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelDesigner : MonoBehaviour
{
    public void StoreStartingResoucesInfo(int gold, int stones, int joy, int priests, int builders, int levelTimeInSecond, int timerSoundThreshold) { throw new System.NotImplementedException(); }
    public void StoreBackgroundInfo(GameObject background) { throw new System.NotImplementedException(); }
    public void StoreBuildingInfo(Building building) { throw new System.NotImplementedException(); }
    public void StoreDecoInfo(Sprite decor) { throw new System.NotImplementedException(); }
    public void StoreDecoAnimInfo(DecorAnim decorAnim) { throw new System.NotImplementedException(); }
    public void StoreWayPoints(RouteEngine.Location location) { throw new System.NotImplementedException(); }
    public void StoreConnections(RouteEngine.Connection connection) { throw new System.NotImplementedException(); }
    public void StoreObjective(Objective objective) { throw new System.NotImplementedException(); }
}
