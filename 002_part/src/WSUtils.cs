// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class WSUtils
{
    public static string GetBundleVersion() { throw new System.NotImplementedException(); }
}
