// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextLabel : MonoBehaviour
{
    public string text;
    public string Text;
    public bool textFromLocal;
    public bool TextFromLocal;
    public string textMeshPrefab;
    public float characterSize;
    public Color color;
    public Font font;
    public Material material;
    public bool WrapText;
    public float MaxWidth;
    public TextMesh textMesh;
    public void Recreate() { throw new System.NotImplementedException(); }
}
