// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TweenScaleObject : BaseTweenObject
{
    public Vector3 tweenValue;
}
