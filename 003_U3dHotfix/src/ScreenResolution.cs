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
}
