// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BFGDashboardBinding
{
    public static void Init() { throw new System.NotImplementedException(); }
}
