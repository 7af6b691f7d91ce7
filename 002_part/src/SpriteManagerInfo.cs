// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteManagerInfo
{
    public float Scale;
    public string materialName;
    public Material CreateMaterial() { throw new System.NotImplementedException(); }
}
