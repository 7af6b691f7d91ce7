// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RadioButton : MonoBehaviour
{
    public bool ButtonIsEnabled;
    public string NormalSpriteName;
    public string DownSpriteName;
    public bool mHasResourcePopup;
    public void Init(string normalSprite, string downSprite, Vector2 position, bool hasResourcePopup) { throw new System.NotImplementedException(); }
}
