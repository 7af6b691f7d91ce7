// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EclipseHandler
{
    public static EclipseHandler Instance() { throw new System.NotImplementedException(); }
    public void RegisterMaterial(Material material) { throw new System.NotImplementedException(); }
}
