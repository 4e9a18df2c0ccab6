/*
 * Dictionary copy helpers. CopyTo flattens object values to text inside an existing dictionary.
 * ConvertDic builds a new typed dictionary from any non-generic IDictionary, passing each key and
 * value through CArray.ToItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CSUtils
{
    public static class FieldGet_Dictionary
    {
        private const string _tag = "FieldGet_Dictionary";

        /// <summary>
        /// 把 src 的项以文本加到(覆盖到) dst；null 值给 ""
        /// </summary>
        public static void CopyTo(Dictionary<string, object> src, Dictionary<string, string> dst)
        {
            if (src == null || dst == null)
            {
                return;
            }
            foreach (var kv in src)
            {
                // Keys already in dst are overwritten, matched by dst's own comparer.
                dst[kv.Key] = kv.Value == null ? "" : kv.Value.ToString();
            }
        }

        /// <summary>
        /// 字典(任何 IDictionary)复制成新的 Dictionary&lt;K, V&gt;，键和值按需转换类型；null 返回 null
        /// </summary>
        public static Dictionary<K, V> ConvertDic<K, V>(object value)
        {
            if (value == null)
            {
                return null;
            }
            var src = value as IDictionary;
            if (src == null)
            {
                CLog.E(_tag, "ConvertDic...不是字典......" + value.GetType().Name);
                return null;
            }
            var dic = new Dictionary<K, V>();
            foreach (DictionaryEntry kv in src)
            {
                // Two source keys that convert to the same K collapse into one entry, and the one
                // enumerated later wins.
                dic[CArray.ToItem<K>(kv.Key)] = CArray.ToItem<V>(kv.Value);
            }
            return dic;
        }
    }
}
