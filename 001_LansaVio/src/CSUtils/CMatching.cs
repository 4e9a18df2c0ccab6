/*
 * String tests against a list of patterns, plus a first-wins de-duplication for arrays. IsMatching
 * compares case-sensitively, so lists such as ABBuildCfg's lowercase suffixes only match lowercase
 * paths.
 */
using System;
using System.Collections.Generic;

namespace CSUtils
{
    /// <summary>
    /// 字符串匹配方式：后缀(默认)、前缀、包含、相等
    /// </summary>
    public enum EMatchingType
    {
        EndsWith = 0,
        StartsWith = 1,
        Contains = 2,
        Equal = 3,
    }

    public static class CMatching
    {
        /// <summary>
        /// str 与 arr 里任一项匹配即为 true；arr 为空时 false
        /// </summary>
        public static bool IsMatching(this string str, string[] arr, EMatchingType type = EMatchingType.EndsWith)
        {
            if (str == null || arr == null)
            {
                return false;
            }
            for (int i = 0; i < arr.Length; i++)
            {
                var item = arr[i];
                // Null or empty patterns are skipped because every string ends with, starts with
                // and contains the empty string.
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                switch (type)
                {
                    case EMatchingType.EndsWith:
                        // Ordinal comparison keeps culture rules out; "assets/ui/a.png" against
                        // {".prefab", ".png"} is true through the second item.
                        if (str.EndsWith(item, StringComparison.Ordinal)) return true;
                        break;
                    case EMatchingType.StartsWith:
                        if (str.StartsWith(item, StringComparison.Ordinal)) return true;
                        break;
                    case EMatchingType.Contains:
                        if (str.Contains(item)) return true;
                        break;
                    case EMatchingType.Equal:
                        if (str == item) return true;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 去掉键重复的项，保留先出现的，次序不变
        /// </summary>
        public static T[] S_ClearRepeat<T, TKey>(this T[] arr, Func<T, TKey> getKey)
        {
            var keys = new HashSet<TKey>();
            var list = new List<T>();
            for (int i = 0; i < arr.Length; i++)
            {
                // HashSet.Add returns false for a key already seen, so for keys 1, 2, 1, 3 the
                // items with keys 1, 2, 3 are kept in that order and the second 1 is dropped.
                if (keys.Add(getKey(arr[i])))
                {
                    list.Add(arr[i]);
                }
            }
            return list.ToArray();
        }
    }
}
