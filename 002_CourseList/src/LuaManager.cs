/*
 * Creates one LuaEnv when the component wakes and runs the bundled Lua files into it. Other code
 * then reaches that environment through GetLuaEnv and two call helpers that log errors and return
 * null, so callers must check for null results.
 */
using System;
using System.IO;
using CSUtils;
using UnityEngine;
using XLua;

/// <summary>
/// Lua 环境
/// 创建时(Awake)建 LuaEnv，按路径名顺序执行 StreamingAssets/Lua/ 下(含子目录)所有 .lua，之后全局表(如 HomePagePanel)可用
/// 某个文件出错只记日志，其余照常执行
/// </summary>
public class LuaManager : U3dSingleton<LuaManager>
{
    private const string _tag = "LuaManager";

    public static string luaDir
    {
        get { return Application.streamingAssetsPath + "/Lua/"; }
    }

    public LuaEnv luaenv;

    void Awake()
    {
        luaenv = new LuaEnv();
        DoAllFiles();
    }

    void DoAllFiles()
    {
        if (!Directory.Exists(luaDir))
        {
            CLog.i(_tag, "没有Lua目录......" + luaDir);
            return;
        }
        var files = Directory.GetFiles(luaDir, "*.lua", SearchOption.AllDirectories);
        for (int i = 0; i < files.Length; i++)
        {
            // Full paths become relative names with forward slashes, e.g. .../Lua/ui/a.lua becomes
            // ui/a.lua, so sorting and chunk names do not depend on the platform separator.
            files[i] = Path.GetRelativePath(luaDir, files[i]).Replace('\\', '/');
        }
        // Ordinal order compares character codes: '.' sorts before '/', so b.lua runs before
        // b/x.lua, and uppercase names run before lowercase ones.
        Array.Sort(files, StringComparer.Ordinal);
        foreach (var name in files)
        {
            try
            {
                // luaDir ends with '/', so the relative name appends directly; the name is also
                // the chunk name shown in Lua errors.
                luaenv.DoString(File.ReadAllText(luaDir + name), name);
                CLog.i(_tag, "执行Lua文件......" + name);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "Lua文件执行失败......" + name, ex);
            }
        }
    }

    public LuaEnv GetLuaEnv()
    {
        return luaenv;
    }

    /// <summary>
    /// 执行一段 Lua 代码，返回它 return 的值；出错时记日志并返回 null
    /// </summary>
    public object[] CallLuaStr(string code)
    {
        try
        {
            return luaenv.DoString(code, "CallLuaStr");
        }
        catch (Exception ex)
        {
            CLog.Ex(_tag, "Lua代码执行失败......" + code, ex);
            return null;
        }
    }

    /// <summary>
    /// 调用 Lua 全局函数，返回它的返回值；函数不存在或出错时记日志并返回 null
    /// </summary>
    public object[] CallGlobalFun(string name, params object[] args)
    {
        var func = luaenv.Global.Get<LuaFunction>(name);
        // A missing global is logged and null is returned without calling anything.
        if (func == null)
        {
            CLog.E(_tag, "没有Lua全局函数......" + name);
            return null;
        }
        try
        {
            return func.Call(args);
        }
        catch (Exception ex)
        {
            CLog.Ex(_tag, "Lua全局函数执行失败......" + name, ex);
            return null;
        }
    }
}
