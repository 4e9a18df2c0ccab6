/*
 * Splits "key=value" command arguments into a flat key, value list that ToDicSO can pair up into a
 * dictionary.
 */
using System.Collections.Generic;

namespace CSUtils
{
    public static class Command
    {
        /// <summary>
        /// 命令参数 "key=value" 从 startIndex 起拆成 key, value, key, value...(可交给 ToDicSO)
        /// 没有 '=' 的一项原样放入
        /// </summary>
        public static void GetCmd_ParaArr(string[] arr, int startIndex, out List<string> para)
        {
            para = new List<string>();
            if (arr == null)
            {
                return;
            }
            for (int i = startIndex; i < arr.Length; i++)
            {
                var s = arr[i];
                // Only the first '=' splits, so " a = x=y " yields "a" and "x=y". A null or
                // '='-less entry is added alone, which shifts the later key/value pairing by one.
                int n = s == null ? -1 : s.IndexOf('=');
                if (n < 0)
                {
                    para.Add(s);
                    continue;
                }
                para.Add(s.Substring(0, n).Trim());
                para.Add(s.Substring(n + 1).Trim());
            }
        }
    }
}
