/*
 * Caches the text name of each CInt4 so equal ids share one string. The lock lets several threads
 * read and fill the cache. After ClearNameTag empties it, names are rebuilt with the same text.
 */
using System.Collections.Generic;

namespace CSUtils
{
    /// <summary>
    /// CInt4 的名字 "a_b_c_d"：每个Id的名字做一次缓存；工具每轮开始前 ClearNameTag 清掉
    /// </summary>
    public static class CInt4NameUtils
    {
        static readonly Dictionary<CInt4, string> s_nameDic = new Dictionary<CInt4, string>();

        public static string GetName(CInt4 id)
        {
            string name;
            lock (s_nameDic)
            {
                if (!s_nameDic.TryGetValue(id, out name))
                {
                    name = id.ToString();
                    s_nameDic[id] = name;
                }
            }
            return name;
        }

        public static void ClearNameTag()
        {
            lock (s_nameDic)
            {
                s_nameDic.Clear();
            }
        }
    }
}
