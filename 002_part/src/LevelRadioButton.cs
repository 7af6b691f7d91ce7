// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelRadioButton : MonoBehaviour
{
    public static GameObject CreateLoadLevelButton(int levelId, Vector2 position, Transform root, LevelRadioButton.LevelClickedDelegate onClicked) { throw new System.NotImplementedException(); }
    public void SetSelected() { throw new System.NotImplementedException(); }
    public void SetEnabled(bool enabled) { throw new System.NotImplementedException(); }
    public delegate void LevelClickedDelegate(int level);
}
