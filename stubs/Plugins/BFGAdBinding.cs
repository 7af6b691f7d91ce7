// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BFGAdBinding
{
    public static void Stop() { throw new System.NotImplementedException(); }
}
