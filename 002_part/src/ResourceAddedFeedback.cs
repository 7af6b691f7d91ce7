// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceAddedFeedback
{
    public static void CreateFeedback(Vector2 position, string spriteName, string text) { throw new System.NotImplementedException(); }
}
