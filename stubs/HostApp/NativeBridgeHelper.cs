// Stand-in for the host app's native bridge (the Android/iOS side of the app): no device is behind it.
// Links are only recorded; the record permission answers granted, as on a device where it was given;
// the device volume is a setting a test may change.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeBridgeHelper
{
    public static readonly NativeBridgeHelper Instance = new NativeBridgeHelper();

    /// <summary>The links the app asked the system browser to open, in order.</summary>
    public static readonly List<string> openedUrls = new List<string>();

    public static Action<string> onRecordPermissionCallback;

    /// <summary>The device's media volume, 0 to 1.</summary>
    public static float volumePercent = 0.5f;

    /// <summary>Raised by the app when a camera recording has been saved ("1") or failed ("0").</summary>
    public Action<string> onAndroidRecordFinish;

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

    public static float getCurrentVolumePercent()
    {
        return volumePercent;
    }
}
