/*
 * String helpers for logging. ToStr joins any sequence into one line, and _Format and Args are two
 * identical extension spellings of string.Format.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CSUtils
{
    public static class CString
    {
        /// <summary>
        /// 数组/列表转成日志文本：元素(或 selector 取出的值)用 sep 隔开；null 给 "null"
        /// </summary>
        public static string ToStr<T>(this IEnumerable<T> arr, string sep = ",", Func<T, object> selector = null)
        {
            if (arr == null)
            {
                return "null";
            }
            var sb = new StringBuilder();
            bool isFirst = true;
            // Example: [1, null, 3] as int? with the default sep gives "1,null,3"; an empty
            // sequence gives "", while a null one gives "null".
            foreach (var item in arr)
            {
                if (!isFirst)
                {
                    sb.Append(sep);
                }
                isFirst = false;
                // The selector is called for every item, nulls included, and its result rather
                // than the item decides whether "null" is printed.
                object v = selector == null ? item : selector(item);
                sb.Append(v == null ? "null" : v.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// 同 string.Format(format, args)
        /// </summary>
        public static string _Format(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// 同 string.Format(format, args)
        /// </summary>
        public static string Args(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
