// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer
{
    public void Update() { throw new System.NotImplementedException(); }
    public float getTime() { throw new System.NotImplementedException(); }
    public float getElapsed() { throw new System.NotImplementedException(); }
    public void resetTime() { throw new System.NotImplementedException(); }
    public void startTime() { throw new System.NotImplementedException(); }
    public void stopTime() { throw new System.NotImplementedException(); }
    public void forceTime(float time) { throw new System.NotImplementedException(); }
}
