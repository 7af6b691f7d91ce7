// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecorAnim : MonoBehaviour
{
    public void SetAnimInfo(DecorAnimInfo info) { throw new System.NotImplementedException(); }
}
