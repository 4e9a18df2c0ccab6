using CSimpleJSON;
using UnityEngine;

/// <summary>
/// 颜色、json 数组、浮点数组的小工具
/// </summary>
public static class UtilTools
{
    /// <summary>
    /// 十六进制颜色转 Color："9E43ED"、"#9E43ED"、"0x9E43ED"，8 位时最后两位是透明度；不是颜色时给黑色
    /// </summary>
    public static Color hexToColor(this string hex)
    {
        return ColorUtil.hexToColor(hex);
    }

    /// <summary>
    /// json 数组的每项取整数(AsInt)；null 返回 null
    /// </summary>
    public static int[] jsonArrToIntArr(JSONArray arr)
    {
        return arr.jsonArrToIntArr();
    }

    /// <summary>
    /// 图片存成 png 文件(覆盖已有的)
    /// </summary>
    public static void SavePNG(Texture2D tex, string savePath)
    {
        CSUtilTools.SavePNG(tex, savePath);
    }

    /// <summary>
    /// 长度相同且每项差不超过 Mathf.Approximately 的误差；两个都是 null 也算相等
    /// </summary>
    public static bool FloatArraysEqualUnity(float[] a, float[] b)
    {
        if (a == null || b == null)
        {
            return a == b;
        }
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (!Mathf.Approximately(a[i], b[i]))
            {
                return false;
            }
        }
        return true;
    }
}
