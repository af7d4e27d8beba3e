// Plain stand-ins for Prime31's Facebook plug-in (a sign-in and social service, not rebuilt): no
// session until the host or a test signs in; a post is kept and its completion handler called.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
    static bool session;

    public static bool isSessionValid()
    {
        return session;
    }

    public static void login()
    {
        session = true;
    }

    public static void logout()
    {
        session = false;
    }
}

public class Facebook
{
    public static readonly Facebook instance = new Facebook();

    /// <summary>The messages posted so far.</summary>
    public readonly List<string> posts = new List<string>();

    public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
    {
        posts.Add(message);
        Debug.Log("Facebook stand-in posted: " + message + " [" + linkName + ": " + link + "]");
        if (completionHandler != null) completionHandler(null, message);
    }
}
