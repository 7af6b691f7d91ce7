// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WSPlayerPrefs
{
    public WSPlayerPrefs(string key) { throw new System.NotImplementedException(); }
    public WSPlayerPrefs(string key, byte[] encryptionKey) { throw new System.NotImplementedException(); }
    public void Move(string newKey) { throw new System.NotImplementedException(); }
}
