// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookWrapper
{
    public static void Init(string appId) { throw new System.NotImplementedException(); }
    public static bool IsSessionValid() { throw new System.NotImplementedException(); }
    public static void Logout() { throw new System.NotImplementedException(); }
    public static string GetSessionToken() { throw new System.NotImplementedException(); }
    public static void LoginWithRequestedPermissions(string[] permissions) { throw new System.NotImplementedException(); }
    public static void GraphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters) { throw new System.NotImplementedException(); }
}
