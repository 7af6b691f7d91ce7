// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuGUIAnimatedObject
{
    public MenuGUIAnimatedObject.MenuAnimation[] mAnimationArray;
    public class MenuAnimation
    {
        public bool ForceAnim;
    }
}
