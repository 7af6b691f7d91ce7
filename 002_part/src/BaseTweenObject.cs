// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseTweenObject
{
    public float delay;
    public Ease ease;
    public float totalTime;
    public BaseTweenObject.TweenUpdateDelegate tweenUpdateDelegate;
    public BaseTweenObject.TweenCompleteDelegate tweenCompleteDelegate;
    public delegate void TweenCompleteDelegate();
    public delegate void TweenUpdateDelegate();
}
