// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AutoRotateUtils
{
    public static void ConfigureLandscapeAutorotate() { throw new System.NotImplementedException(); }
}
