/*
 * Process-wide key/value store with case-insensitive keys and typed getters. The static
 * constructor fills it from the file on first use of any member. Every later RegisterData call
 * overwrites by key, so file values can be replaced at runtime. GetInt and GetBool read through
 * GetStr with a null default and fall back to their own default when parsing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSUtils;
using UnityEngine;

/// <summary>
/// 应用配置 key=value
/// 启动时读 StreamingAssets/AppConfig.txt，之后可由启动参数和服务端数据(RegisterData)补充；key 不分大小写
/// </summary>
public static class AppConfig
{
    private const string _tag = "AppConfig";
    public const string fileName = "AppConfig.txt";

    static Dictionary<string, string> key_valueDic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Runs once, before the first member access; a missing file leaves the store empty instead of
    /// failing.
    /// </summary>
    static AppConfig()
    {
        var path = Application.streamingAssetsPath + "/" + fileName;
        if (!File.Exists(path))
        {
            CLog.i(_tag, "没有配置文件......" + path);
            return;
        }
        foreach (var line in File.ReadAllLines(path))
        {
            var str = line.Trim();
            int index = str.IndexOf('=');
            if (str.Length == 0 || str.StartsWith("#") || index <= 0)
            {
                continue;
            }
            // Splits at the first '=', so values may contain '='; a key repeated in the file, in
            // any letter case, keeps its last value.
            RegisterData(str.Substring(0, index).Trim(), str.Substring(index + 1).Trim());
        }
    }

    public static bool isDebug
    {
        // isLog is false, so a missing key quietly gives false.
        get { return GetBool("isDebug", false, false); }
    }

    public static bool isShowTestUI
    {
        get { return GetBool("isShowTestUI", false, false); }
    }

    public static void RegisterData(string key, string value)
    {
        key_valueDic[key] = value;
    }

    public static bool HasKey(string key)
    {
        return key_valueDic.ContainsKey(key);
    }

    public static string GetStr(string key, string def = "", bool isLog = true)
    {
        string value;
        if (key_valueDic.TryGetValue(key, out value))
        {
            return value;
        }
        if (isLog)
        {
            CLog.i(_tag, "没有配置......" + key + "...默认=" + def);
        }
        return def;
    }

    public static int GetInt(string key, int def = 0, bool isLog = true)
    {
        int value;
        // Example: "12" gives 12; "abc" or a missing key gives def.
        return int.TryParse(GetStr(key, null, isLog), out value) ? value : def;
    }

    /// <summary>
    /// true/false，也认 1/0
    /// </summary>
    public static bool GetBool(string key, bool def = false, bool isLog = true)
    {
        var str = GetStr(key, null, isLog);
        bool value;
        // bool.TryParse accepts "true" and "false" in any letter case; after that only the exact
        // strings "1" and "0" count, so "yes" returns def.
        if (bool.TryParse(str, out value))
        {
            return value;
        }
        if (str == "1" || str == "0")
        {
            return str == "1";
        }
        return def;
    }
}
