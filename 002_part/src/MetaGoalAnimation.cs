// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MetaGoalAnimation : MonoBehaviour
{
    public void HideSprite() { throw new System.NotImplementedException(); }
    public void SetBeetleAlpha(float alpha) { throw new System.NotImplementedException(); }
    public void SetCenterPosition(Vector2 position) { throw new System.NotImplementedException(); }
    public void SetGlowSize(Vector2 size) { throw new System.NotImplementedException(); }
    public void StartAnimation() { throw new System.NotImplementedException(); }
    public void StopFairyDustEmission() { throw new System.NotImplementedException(); }
}
