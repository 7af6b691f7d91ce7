// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Payload
{
    public bool IsCharged { get { throw new System.NotImplementedException(); } }
    public bool IsDelivered { get { throw new System.NotImplementedException(); } }
    public void Destroy() { throw new System.NotImplementedException(); }
    public void Apply() { throw new System.NotImplementedException(); }
}
