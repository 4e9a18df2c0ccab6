/*
 * Reads Application.platform and the current Screen size on every call. isWin counts the Windows
 * editor as well as the player, and isIpad and isiPhoneX combine the iOS test with the aspect
 * ratio.
 */
using UnityEngine;

/// <summary>
/// 运行平台判断；平板/刘海屏按屏幕宽高比判断(平板接近 4:3，iPhoneX 一类超过 2:1)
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

    public static bool isEditor()
    {
        return Application.isEditor;
    }

    /// <summary>
    /// 平板：长边/短边 小于 1.5
    /// </summary>
    public static bool isPad()
    {
        return screenRatio() < 1.5f;
    }

    public static bool isIpad()
    {
        return isIOS() && isPad();
    }

    /// <summary>
    /// 刘海全面屏 iPhone：长边/短边 大于 2
    /// </summary>
    public static bool isiPhoneX()
    {
        return isIOS() && screenRatio() > 2f;
    }

    static float screenRatio()
    {
        float w = Screen.width, h = Screen.height;
        // Max(1, ...) stops a zero-sized screen from dividing by zero; 2048x1536 gives 1.33 (pad),
        // and 2436x1125 gives about 2.17.
        return Mathf.Max(w, h) / Mathf.Max(1f, Mathf.Min(w, h));
    }
}
