// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuGUIManager
{
    public MenuGUIManager.EndOfAnimation endOfAnimation;
    public void Update() { throw new System.NotImplementedException(); }
    public MenuGUIAnimatedObject GetCatMouthAnimation() { throw new System.NotImplementedException(); }
    public delegate void EndOfAnimation();
}
