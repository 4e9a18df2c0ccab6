/*
 * Copies any enumerable, such as an object[] produced by deserialization or a List, into a new
 * typed array, converting each item with ToItem. CopyNewArrArr does the same row by row for jagged
 * arrays.
 */
using System;
using System.Collections;

namespace CSUtils
{
    /// <summary>
    /// 数组转换：数组、List 或其他序列 复制成新的 T[] / T[][]，元素按需转换类型
    /// </summary>
    public static class CArray
    {
        public static T[] CopyNewArr<T>(this object value)
        {
            if (value == null)
            {
                return null;
            }
            // Items are buffered first so the array length is known; a value that is not
            // enumerable makes this cast throw.
            var list = (IEnumerable)value;
            var tmp = new ArrayList();
            foreach (var item in list)
            {
                tmp.Add(item);
            }
            var arr = new T[tmp.Count];
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = ToItem<T>(tmp[i]);
            }
            return arr;
        }

        public static T[][] CopyNewArrArr<T>(this object value)
        {
            if (value == null)
            {
                return null;
            }
            var list = (IEnumerable)value;
            var tmp = new ArrayList();
            foreach (var item in list)
            {
                tmp.Add(item);
            }
            var arr = new T[tmp.Count][];
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = CopyNewArr<T>(tmp[i]);
            }
            return arr;
        }

        /// <summary>
        /// 一项转成 T：枚举由数值转，其余用 Convert
        /// </summary>
        internal static T ToItem<T>(object item)
        {
            if (item == null)
            {
                return default(T);
            }
            if (item is T)
            {
                return (T)item;
            }
            // Enums are built from their numeric value, so a long 2 becomes the member whose value
            // is 2. Other mismatches go through Convert.ChangeType, which throws when no
            // conversion exists.
            if (typeof(T).IsEnum)
            {
                return (T)Enum.ToObject(typeof(T), item);
            }
            return (T)Convert.ChangeType(item, typeof(T));
        }
    }
}
