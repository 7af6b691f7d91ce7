// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextPopup : MonoBehaviour
{
    public void Init() { throw new System.NotImplementedException(); }
    public void ShowPopup(bool show) { throw new System.NotImplementedException(); }
}
