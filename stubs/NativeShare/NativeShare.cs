/*
 * Stand-in for the NativeShare plugin: the device's share sheet is not here; a share is logged and
 * kept, so the host or a test can see what the game shared.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NativeShare
{
    /// <summary>What the game asked to share, newest last.</summary>
    public static readonly List<string> Shared = new List<string>();

    public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
    {
        string line = body + " | " + filePath + " | " + url + " | " + subject;
        Shared.Add(line);
        Debug.Log("[NativeShare] Share " + line);
    }
}
