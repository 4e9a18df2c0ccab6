/*
 * Finds where an assembly's source lives in a Unity project by looking for its .asmdef file under
 * Assets. It also gives a form of the assembly name that is usable as a C# identifier.
 */
using System.IO;
using System.Reflection;
using System.Text;

namespace CSUtils.WeProtoCore.Editor
{
    /// <summary>
    /// 生成代码的种类(由调用生成的工具给出)
    /// </summary>
    public enum ECodeType
    {
    }

    /// <summary>
    /// 程序集在工程里的位置
    /// </summary>
    public static class WeAssembly
    {
        /// <summary>
        /// 程序集的源码目录：工程 Assets 下与它同名的 .asmdef 所在目录，没有时为 Assets(Unity 的默认程序集)。
        /// assemblyName 程序集名；csAssemblyName 可作类名的写法(不能用在标识符里的字符换成 _)
        /// </summary>
        public static string GetAssemblySavePath(Assembly assembly, out string assemblyName, out string csAssemblyName)
        {
            assemblyName = assembly.GetName().Name;
            var sb = new StringBuilder();
            foreach (var ch in assemblyName)
            {
                // Each character that is not a letter, digit or underscore becomes '_', so
                // "My-Game.Core" gives "My_Game_Core".
                sb.Append(char.IsLetterOrDigit(ch) || ch == '_' ? ch : '_');
            }
            csAssemblyName = sb.ToString();

            // Paths are relative to the current directory, so the .asmdef is found only when
            // Assets lies there. With several matches, the first file returned wins.
            if (Directory.Exists("Assets"))
            {
                var asmdefs = Directory.GetFiles("Assets", assemblyName + ".asmdef", SearchOption.AllDirectories);
                if (asmdefs.Length > 0)
                {
                    return Path.GetDirectoryName(asmdefs[0]).Replace("\\", "/");
                }
            }
            return "Assets";
        }
    }
}
