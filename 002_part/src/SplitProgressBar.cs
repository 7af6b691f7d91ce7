// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplitProgressBar : MonoBehaviour
{
    public void Init(string full, string empty, Vector2 position, SplitProgressBar.Orientation orientation, SplitProgressBar.Direction direction, int count) { throw new System.NotImplementedException(); }
    public void SetDelegate(SplitProgressBar.ProgressDelegate del) { throw new System.NotImplementedException(); }
    public void FreeSprite() { throw new System.NotImplementedException(); }
    public void Update() { throw new System.NotImplementedException(); }
    public enum Direction
    {
        Fill
    }
    public enum Orientation
    {
        Horizontal
    }
    public delegate int ProgressDelegate();
}
