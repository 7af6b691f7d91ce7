// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spriteoid
{
    public Vector2 logicalSize;
    public Vector2 logicalToSize;
    public Vector2 offset;
    public Vector2 corner;
    public Vector2 size;
    public Vector2 pixelUV;
    public Vector2 spriteSize;
    public bool flip;
}
