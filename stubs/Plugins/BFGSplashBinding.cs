// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BFGSplashBinding
{
    public static void StartSplash() { throw new System.NotImplementedException(); }
}
