/*
 * Thin forwarders that hand arrays and lists to CSUtilTools for log text.
 */
using System.Collections.Generic;

/// <summary>
/// 转成日志文本，同 CSUtilTools：[a,b,]
/// </summary>
public static class ConvertUtil
{
    public static string arrToString<T>(T[] arr)
    {
        return CSUtilTools.arrToString(arr);
    }

    public static string listToString<T>(List<T> list)
    {
        return CSUtilTools.listToString(list);
    }
}
