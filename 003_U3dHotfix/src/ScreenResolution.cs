/*
 * Reads CCanvas.uiScreenSize on every access and rounds each side to a whole number;
 * resetRealRatio keeps no state and only logs the current rounded width and height.
 */
using U3dUtils;
using UnityEngine;

/// <summary>
/// 屏幕分辨率：UI 坐标系下的屏幕宽高(画布按 CCanvas 的设计高度缩放)
/// </summary>
public static class ScreenResolution
{
    public static Vector2 m_currUIScreenSize
    {
        get { return CCanvas.uiScreenSize; }
    }

    public static int width
    {
        get { return Mathf.RoundToInt(m_currUIScreenSize.x); }
    }

    public static int height
    {
        get { return Mathf.RoundToInt(m_currUIScreenSize.y); }
    }

    /// <summary>
    /// 切场景前恢复为屏幕的真实比例：宽高每次都按当前 Screen 算，没有留着的比例要恢复
    /// </summary>
    public static void resetRealRatio()
    {
        Debug.Log("ScreenResolution.resetRealRatio......" + width + "x" + height);
    }
}
