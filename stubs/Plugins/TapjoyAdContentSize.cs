// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum TapjoyAdContentSize
{
    Size_320x50
}
