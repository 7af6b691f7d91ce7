// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Equations
{
    public static float ChangeFloat(float t, float b, float c, float d, Ease ease) { throw new System.NotImplementedException(); }
}
