// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseManager
{
    public static PauseManager Instance() { throw new System.NotImplementedException(); }
    public bool IsPauseActivated() { throw new System.NotImplementedException(); }
}
