/*
 * Turns a hex string into a Color by stripping one 0x, 0X or # prefix and letting ColorUtility
 * parse the rest; any other input yields black.
 */
using UnityEngine;

public static class ColorUtil
{
    /// <summary>
    /// 十六进制颜色转 Color："9E43ED"、"#9E43ED"、"0x9E43ED"，8 位时最后两位是透明度；不是颜色时给黑色
    /// </summary>
    public static Color hexToColor(string hex)
    {
        if (string.IsNullOrEmpty(hex))
        {
            return Color.black;
        }
        hex = hex.Trim();
        if (hex.StartsWith("0x") || hex.StartsWith("0X"))
        {
            hex = hex.Substring(2);
        }
        else if (hex.StartsWith("#"))
        {
            hex = hex.Substring(1);
        }
        Color color;
        // The length check rejects the 3-digit shorthand.
        if ((hex.Length == 6 || hex.Length == 8) && ColorUtility.TryParseHtmlString("#" + hex, out color))
        {
            return color;
        }
        return Color.black;
    }
}
