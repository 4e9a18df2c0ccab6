/*
 * Finds and loads assemblies in the editor and calls into them. S_AutoGetAssembly scans the
 * current AppDomain. LoadAssembly and LoadAssembly_RunFuc both go through Load, which turns a file
 * name into an assembly name and logs instead of throwing when loading fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CSUtils;

namespace U3dUtilsEditor
{
    /// <summary>
    /// 编辑器里的程序集：工程的脚本程序集、按名字加载程序集、加载后调用其中的静态方法
    /// </summary>
    public static class Editor_Assembly
    {
        const string _tag = "Editor_Assembly";

        /// <summary>
        /// 工程的脚本程序集(已加载的、基于 UnityEngine 编译的程序集)：名字 → 程序集
        /// </summary>
        public static Dictionary<string, Assembly> S_AutoGetAssembly()
        {
            // An assembly counts only when it directly references the assembly holding
            // UnityEngine.Object; indirect references are not followed. Dynamic assemblies are
            // skipped before GetReferencedAssemblies is called.
            var engineName = typeof(UnityEngine.Object).Assembly.GetName().Name;
            var dic = new Dictionary<string, Assembly>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic)
                {
                    continue;
                }
                if (asm.GetReferencedAssemblies().Any(n => n.Name == engineName))
                {
                    // Keyed by simple name: if two loaded assemblies share a name, the later one
                    // in GetAssemblies order wins.
                    dic[asm.GetName().Name] = asm;
                }
            }
            return dic;
        }

        /// <summary>
        /// 按文件名("Program.dll")加载程序集；加载不了的记错误并跳过
        /// </summary>
        public static Assembly[] LoadAssembly(string[] dllNameArr)
        {
            var list = new List<Assembly>();
            // Null input gives an empty array, and names that fail to load are left out, so the
            // result can be shorter than the input.
            if (dllNameArr == null)
            {
                return list.ToArray();
            }
            for (int i = 0; i < dllNameArr.Length; i++)
            {
                var asm = Load(dllNameArr[i]);
                if (asm != null)
                {
                    list.Add(asm);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 加载程序集后调用 typeName 的静态方法 funcName；程序集、类型或方法找不到时记错误
        /// </summary>
        public static void LoadAssembly_RunFuc(string dllName, string typeName, string funcName)
        {
            var asm = Load(dllName);
            if (asm == null)
            {
                return;
            }
            var type = asm.GetType(typeName);
            // Both public and non-public static methods are found. A missing type and a missing
            // method give the same error. Invoke passes no arguments, so the method must take
            // none.
            var method = type == null ? null : type.GetMethod(funcName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                CLog.E(_tag, string.Format("找不到方法......{0}.{1}......{2}", typeName, funcName, dllName));
                return;
            }
            method.Invoke(null, null);
        }

        static Assembly Load(string dllName)
        {
            // Only the file name without its extension is used, so Program.dll and
            // libs/Program.dll both load the assembly named Program. Loading goes by name, not
            // from that path.
            var name = Path.GetFileNameWithoutExtension(dllName);
            try
            {
                return Assembly.Load(new AssemblyName(name));
            }
            catch (Exception ex)
            {
                CLog.E(_tag, string.Format("程序集加载失败......{0}......{1}", dllName, ex.Message));
                return null;
            }
        }
    }
}
