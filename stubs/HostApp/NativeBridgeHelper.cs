// Stand-in for the host app's native bridge (the Android/iOS side of the app): no device is behind it.
// Links are only recorded; the record permission answers granted, as on a device where it was given.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NativeBridgeHelper
{
    /// <summary>The links the app asked the system browser to open, in order.</summary>
    public static readonly List<string> openedUrls = new List<string>();

    public static Action<string> onRecordPermissionCallback;

    public static void OpenURL(string url, int type = 0)
    {
        openedUrls.Add(url);
        Debug.Log("NativeBridgeHelper.OpenURL " + url);
    }

    public static bool requestPermission(int permission)
    {
        return true;
    }

    public static bool getRecordPermisson()
    {
        return true;
    }
}
