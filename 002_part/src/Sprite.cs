// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
    public bool hidden;
    public float width;
    public float height;
    public string Name;
    public string CurrentAnimPlayed;
    public Transform clientTransform;
    public SpriteManager manager;
    public GameObject GetGameObject() { throw new System.NotImplementedException(); }
    public void FreeSprite() { throw new System.NotImplementedException(); }
    public Vector2 GetCenterPosition() { throw new System.NotImplementedException(); }
    public void SetCenterPosition(Vector2 position) { throw new System.NotImplementedException(); }
    public void SetCenterPosition(float x, float y) { throw new System.NotImplementedException(); }
    public Vector2 GetPosition() { throw new System.NotImplementedException(); }
    public void SetPosition(Vector2 position) { throw new System.NotImplementedException(); }
    public void SetPosition(float x, float y) { throw new System.NotImplementedException(); }
    public float GetZ() { throw new System.NotImplementedException(); }
    public void SetZ(float z) { throw new System.NotImplementedException(); }
    public void SetDrawLayer(int layer) { throw new System.NotImplementedException(); }
    public void SetDrawLayerAsZOrder(bool value) { throw new System.NotImplementedException(); }
    public void SetColor(Color color) { throw new System.NotImplementedException(); }
    public void SetSizeXY(float width, float height) { throw new System.NotImplementedException(); }
    public void PlayAnim(string anim, bool loop) { throw new System.NotImplementedException(); }
    public void SetAnimCompleteDelegate(Sprite.AnimCompleteDelegate del) { throw new System.NotImplementedException(); }
    public void Transform() { throw new System.NotImplementedException(); }
    public delegate void AnimCompleteDelegate();
}
