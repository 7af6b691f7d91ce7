// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultLogger
{
    public static void logObject(object result) { throw new System.NotImplementedException(); }
}
