// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicRadioButton : MonoBehaviour
{
    public static GameObject CreateLoadLevelButton(int cinematicId, CinematicRadioButton.CinematicClickedDelegate onClicked) { throw new System.NotImplementedException(); }
    public void SetEnabled(bool enabled) { throw new System.NotImplementedException(); }
    public delegate void CinematicClickedDelegate(int cinematic);
}
