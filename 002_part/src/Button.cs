// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button : MonoBehaviour
{
    public event Button.ButtonEmptyDelegate OnButtonClicked;
    public global::TextLabel textLabel;
    public int UID;
    public int mSubMenuID;
    public bool OverEnabled;
    public Vector2 ScreenPosition;
    public void Init(string upSprite, string downSprite, string overSprite, string disabledSprite, Vector2 position, string action, int submenuID, bool autoPlay, bool hasResourcePopup, bool hasTextPopup, string tooltipTextID, string tooltipTitleID, Button.TextLabel label) { throw new System.NotImplementedException(); }
    public void FreeButton() { throw new System.NotImplementedException(); }
    public void SetEnabled(bool enabled) { throw new System.NotImplementedException(); }
    public void SetVisible(bool visible) { throw new System.NotImplementedException(); }
    public void SetColliderResize(Button.ColliderResize resize) { throw new System.NotImplementedException(); }
    public Vector2 GetCenterPosition() { throw new System.NotImplementedException(); }
    public delegate void ButtonEmptyDelegate(Button sender);
    public class ColliderResize
    {
        public float top;
        public float bottom;
        public float left;
        public float right;
    }
    public class TextLabel
    {
        public string text;
        public bool textFromLocal;
        public string textMeshPrefab;
        public float characterSize;
        public Color color;
        public Font font;
        public Material material;
        public Vector2 position;
        public float pressedPositionScale;
        public float pressedScale;
    }
}
