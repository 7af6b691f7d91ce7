// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class StringUtils
{
    public static void WrapText(TextMesh textMesh, float maxWidth) { throw new System.NotImplementedException(); }
}
