// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Ease
{
    Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInExpo, EaseInBounce, EaseOutBounce
}
