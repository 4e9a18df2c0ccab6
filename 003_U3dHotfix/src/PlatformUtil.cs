using UnityEngine;

/// <summary>
/// 运行平台判断
/// </summary>
public static class PlatformUtil
{
    public static bool isAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static bool isIOS()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public static bool isWin()
    {
        return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor;
    }

    public static bool DefIsEditor()
    {
        return Application.isEditor;
    }
}
