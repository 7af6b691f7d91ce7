// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grid
{
    public static Grid Instance() { throw new System.NotImplementedException(); }
    public Vector2 GetScreenCenterPosition(int x, int y) { throw new System.NotImplementedException(); }
}
