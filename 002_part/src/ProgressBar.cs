// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public Vector2 ScreenPosition;
    public void Init(string background, string bar, string ornament, Vector2 position, Vector2 barOffset, ProgressBar.Orientation orientation, ProgressBar.Direction direction) { throw new System.NotImplementedException(); }
    public void SetDelegate(ProgressBar.ProgressDelegate del) { throw new System.NotImplementedException(); }
    public void ChangeColor(ProgressBar.BarColor color) { throw new System.NotImplementedException(); }
    public void ApplyTransforms() { throw new System.NotImplementedException(); }
    public void FreeSprite() { throw new System.NotImplementedException(); }
    public void Update() { throw new System.NotImplementedException(); }
    public enum BarColor
    {
        none, red, gray
    }
    public enum Direction
    {
        Fill, Empty
    }
    public enum Orientation
    {
        Horizontal
    }
    public delegate float ProgressDelegate();
}
