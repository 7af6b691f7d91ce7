// Stand-in for the Facebook plug-in's wrapper: signed out until the login dialog (a NativeDialog) is answered "Log In"; a signed-in graph request is answered with the new object's id, a signed-out one fails.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookWrapper
{
    private static string sessionToken;
    private static int createdObjects;

    public static void Init(string appId)
    {
        Debug.Log("Facebook: Init " + appId);
    }

    public static bool IsSessionValid()
    {
        return sessionToken != null;
    }

    public static void Logout()
    {
        Debug.Log("Facebook: Logout");
        sessionToken = null;
    }

    public static string GetSessionToken()
    {
        return sessionToken;
    }

    public static void LoginWithRequestedPermissions(string[] permissions)
    {
        Debug.Log("Facebook: LoginWithRequestedPermissions " + string.Join(", ", permissions));
        EngineHost.ShowDialog(new NativeDialog
        {
            Title = "Facebook",
            Message = "Log in and allow: " + string.Join(", ", permissions),
            Buttons = new[] { "Log In", "Cancel" },
            OnButton = (button, text) =>
            {
                if (button == "Log In")
                {
                    // A random hex string, not an access token the Graph API would accept.
                    sessionToken = Guid.NewGuid().ToString("N");
                    FacebookWrapperManager.PostAuthDidSucceed();
                }
                else
                {
                    FacebookWrapperManager.PostAuthDidFail("The user cancelled the login");
                }
            }
        });
    }

    public static void GraphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
    {
        Debug.Log("Facebook: GraphRequest " + httpMethod + " " + graphPath);
        if (sessionToken == null)
        {
            FacebookWrapperManager.PostGraphRequestDidFail("No valid session");
        }
        else
        {
            // httpMethod and parameters are ignored and nothing is sent; the id is graphPath, an
            // underscore and a per-run count, e.g. me/feed_1.
            createdObjects++;
            FacebookWrapperManager.PostGraphRequestDidSucceed(new Hashtable { { "id", graphPath + "_" + createdObjects } });
        }
    }
}
