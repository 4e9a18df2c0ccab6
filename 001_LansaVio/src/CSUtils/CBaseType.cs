/*
 * Turns a runtime Type into the name that would be written for it in C# source. It recurses
 * through array element types, the declaring types of nested classes, and generic arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSUtils
{
    /// <summary>
    /// 类型的 C# 写法
    /// </summary>
    public static class CBaseType
    {
        static readonly Dictionary<Type, string> s_keywordDic = new Dictionary<Type, string>
        {
            { typeof(bool), "bool" }, { typeof(byte), "byte" }, { typeof(sbyte), "sbyte" }, { typeof(short), "short" },
            { typeof(ushort), "ushort" }, { typeof(int), "int" }, { typeof(uint), "uint" }, { typeof(long), "long" },
            { typeof(ulong), "ulong" }, { typeof(float), "float" }, { typeof(double), "double" }, { typeof(decimal), "decimal" },
            { typeof(char), "char" }, { typeof(string), "string" }, { typeof(object), "object" }, { typeof(void), "void" },
        };

        /// <summary>
        /// 代码里的类型名：关键字(int、string…)，数组 T[]，泛型 A.B&lt;T&gt;，其他带命名空间的全名(嵌套类用点)
        /// </summary>
        public static string GetCSClassName(Type t)
        {
            string keyword;
            if (s_keywordDic.TryGetValue(t, out keyword))
            {
                return keyword;
            }
            if (t.IsArray)
            {
                // The rank adds commas: a rank-2 int array gives "int[,]", and a jagged int[][]
                // recurses to "int[][]".
                return GetCSClassName(t.GetElementType()) + "[" + new string(',', t.GetArrayRank() - 1) + "]";
            }
            // Nested types are qualified by their declaring type's C# name, so the namespace comes
            // from the outermost type.
            var name = t.IsNested ? GetCSClassName(t.DeclaringType) + "." + t.Name : (string.IsNullOrEmpty(t.Namespace) ? t.Name : t.Namespace + "." + t.Name);
            if (t.IsGenericType)
            {
                // Generic names carry a backtick and an arity, which are cut off before the
                // arguments are added, so List<int> gives "System.Collections.Generic.List<int>".
                int tick = name.LastIndexOf('`');
                if (tick > 0)
                {
                    name = name.Substring(0, tick);
                }
                name += "<" + string.Join(", ", t.GetGenericArguments().Select(GetCSClassName)) + ">";
            }
            return name;
        }
    }
}
