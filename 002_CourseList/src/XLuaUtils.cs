/*
 * Static bridge from C# to Lua. The lua_ methods forward their arguments in the same order to
 * LuaManager.CallGlobalFun under the same global name. AddData and ToLuaValue call each other once
 * per nested object or array to copy a JSON tree into Lua tables. Nested tables are created from
 * the LuaManager's Lua environment.
 */
using System;
using CSimpleJSON;
using CSUtils;
using UnityEngine;
using XLua;

/// <summary>
/// C# 调 Lua 的入口
/// lua_xxx 调用同名的 Lua 全局函数(参数原样传过去)，宿主的 Lua 里没有这个函数时 LuaManager 记日志
/// </summary>
public static class XLuaUtils
{
    private const string _tag = "XLuaUtils";

    /// <summary>
    /// 打开付费页：payPath 如 "4"、"6_课程id"、"custom"，sourceType 来源(-404 等)
    /// </summary>
    public static void lua_OpenGoPayCompulsoryNewPanel(int type, string payPath, int sourceType, bool flag1 = false, bool flag2 = false)
    {
        CLog.i(_tag, string.Format("lua_OpenGoPayCompulsoryNewPanel......{0}...{1}...{2}...{3}...{4}", type, payPath, sourceType, flag1, flag2));
        U3dSingleton<LuaManager>.Instance.CallGlobalFun("lua_OpenGoPayCompulsoryNewPanel", type, payPath, sourceType, flag1, flag2);
    }

    /// <summary>
    /// 取必修课的优惠券弹窗队列(弹窗由 Lua 处理)
    /// </summary>
    public static void lua_GetCouponDialogsRequiredCourseQueueData()
    {
        U3dSingleton<LuaManager>.Instance.CallGlobalFun("lua_GetCouponDialogsRequiredCourseQueueData");
    }

    /// <summary>
    /// 打开调音器；callback 在调音器关闭时由 Lua 调用
    /// </summary>
    public static void lua_OpenTuner(Transform parent, Action callback, bool isShowSkipBtn, bool isRequestTunerData)
    {
        U3dSingleton<LuaManager>.Instance.CallGlobalFun("lua_OpenTuner", parent, callback, isShowSkipBtn, isRequestTunerData);
    }

    /// <summary>
    /// 把 json 复制进 Lua 表：对象按键，数组按下标 1..n；子对象/子数组是新表，数字、字符串、布尔原样，null 不写
    /// </summary>
    public static void AddData(LuaTable table, JSONNode node)
    {
        if (table == null || node == null)
        {
            CLog.E(_tag, "AddData......table或node为空");
            return;
        }
        // Objects are tried first, and arrays only when the node is not an object. Entries are
        // written key by key into the existing table, so keys missing from the JSON stay in place.
        var obj = node.AsObject;
        if (obj != null)
        {
            foreach (var key in obj.AllKeys())
            {
                table.Set<string, object>(key, ToLuaValue(obj[key]));
            }
            return;
        }
        var arr = node.AsArray;
        if (arr != null)
        {
            for (int i = 0; i < arr.Count; i++)
            {
                // i + 1 matches Lua's 1-based arrays: JSON ["a","b"] becomes t[1]="a", t[2]="b".
                table.Set<int, object>(i + 1, ToLuaValue(arr[i]));
            }
            return;
        }
        CLog.E(_tag, "AddData......不是对象或数组....." + node);
    }

    static object ToLuaValue(JSONNode node)
    {
        if (node.IsObject || node.IsArray)
        {
            // Each nested object or array gets a fresh table before recursing, so it becomes a
            // child table rather than being merged into the parent.
            var table = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
            AddData(table, node);
            return table;
        }
        // Leaf nodes not backed by a JSONValue become null; other leaves convert through ToObject.
        var value = node.Target as JSONValue;
        return value == null ? null : value.ToObject();
    }
}
