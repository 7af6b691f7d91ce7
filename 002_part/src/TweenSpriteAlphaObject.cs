// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TweenSpriteAlphaObject : BaseTweenObject
{
    public TweenSpriteAlphaObject(Sprite sprite) { throw new System.NotImplementedException(); }
    public float tweenValue;
    public float startValue;
}
