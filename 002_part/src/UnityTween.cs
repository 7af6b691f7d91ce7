// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityTween : MonoBehaviour
{
    public TweenPositionObject[] positions;
    public TweenScaleObject[] scales;
    public TweenSpriteAlphaObject[] spriteAlphas;
    public TweenAlphaObject[] alphas;
    public bool loopArray;
    public void Start() { throw new System.NotImplementedException(); }
    public bool IsTweenCompleted() { throw new System.NotImplementedException(); }
}
