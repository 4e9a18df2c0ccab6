/*
 * Typed, case-insensitive reads from Dictionary<string, object> parameter bags. Each getter goes
 * through TryGetValue (an exact lookup, then a case-insensitive scan) and then TryConvert.
 * TryConvert keeps a value that already fits, otherwise replaces a JSONNode by its AsStr value and
 * converts between text, numbers, bool and enums, with TryGetDouble as the shared numeric step.
 * ToDicSO builds such bags from flat key/value arrays, SetAddDic merges them, and CopyToWeProto
 * pushes matching entries into a WeProto's fields, deferring JSONNode values to
 * JSON.CopyToWeProto.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CSimpleJSON;
using CSUtils.WeProtoCore;

namespace CSUtils
{
    /// <summary>
    /// Dictionary&lt;string, object&gt; 取值(界面和游戏的打开参数)
    /// key 不分大小写(字典不是忽略大小写建的也一样)；没有 key、值为 null 或转不了时返回默认值
    /// 数字、字符串、bool、枚举、JSONNode 之间互相转换：GetInt 认 3、3L、3.0、"3"，GetBool 认 true、1、"true"、"1"
    /// isLog：值在但转不了时写错误日志
    /// 字典可以是 null
    /// </summary>
    public static class FieldGet_DictionarySO
    {
        private const string _tag = "FieldGet_DictionarySO";

        /// <summary>
        /// Raw lookup with no conversion; a missing key and a stored null both return null.
        /// </summary>
        public static object GetObj(this Dictionary<string, object> dic, string key)
        {
            object value;
            TryGetValue(dic, key, out value);
            return value;
        }

        public static T GetObj<T>(this Dictionary<string, object> dic, string key, T def = default(T), bool isLog = true)
        {
            object value;
            if (!TryGetValue(dic, key, out value) || value == null)
            {
                return def;
            }
            if (value is T)
            {
                return (T)value;
            }
            var node = value as JSONNode;
            // A JSON null node counts as absent and returns def without logging.
            if (!(node is null) && node.IsNull)
            {
                return def;
            }
            object result;
            if (TryConvert(value, typeof(T), out result))
            {
                // Example: GetObj<int> on "3.7" converts to 3, while on "abc" the conversion fails
                // and def is returned.
                return (T)result;
            }
            if (isLog)
            {
                CLog.i(_tag, string.Format("GetObj...类型不对，用默认值....key={0}...value={1}<{2}>...要<{3}>", key, value, value.GetType().Name, typeof(T).Name));
            }
            return def;
        }

        public static string GetStr(this Dictionary<string, object> dic, string key, string def = "", bool isLog = true)
        {
            return GetObj<string>(dic, key, def, isLog);
        }

        public static int GetInt(this Dictionary<string, object> dic, string key, int def = 0, bool isLog = true)
        {
            return GetObj<int>(dic, key, def, isLog);
        }

        public static bool GetBool(this Dictionary<string, object> dic, string key, bool def = false, bool isLog = true)
        {
            return GetObj<bool>(dic, key, def, isLog);
        }

        public static float GetFloat(this Dictionary<string, object> dic, string key, float def = 0, bool isLog = true)
        {
            return GetObj<float>(dic, key, def, isLog);
        }

        /// <summary>
        /// 值转 int(bool 为 1/0)，转不了返回 def
        /// </summary>
        public static int ToInt(this object value, int def = 0)
        {
            object result;
            // Example: true gives 1, "42" gives 42 and 2.9 gives 2, while null or "x" give def.
            return value != null && TryConvert(value, typeof(int), out result) ? (int)result : def;
        }

        /// <summary>
        /// 从 startIndex 起按 key, value, key, value... 成对放进字典(key 不分大小写)
        /// </summary>
        public static Dictionary<string, object> ToDicSO(this object[] keyValueArr, int startIndex = 0)
        {
            // The dictionary ignores case, so "Id" and "id" in the input end up as one entry, and
            // the later value wins.
            var dic = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (keyValueArr == null)
            {
                return dic;
            }
            // Example: ["a", 1, "b"] from index 0 holds three items, so "b" is reported and
            // dropped. A startIndex at or past the end yields an empty dictionary with no report.
            if (keyValueArr.Length > startIndex && (keyValueArr.Length - startIndex) % 2 != 0)
            {
                CLog.E(_tag, "ToDicSO...参数不成对，最后一个被丢掉......" + keyValueArr[keyValueArr.Length - 1]);
            }
            for (int i = startIndex; i + 1 < keyValueArr.Length; i += 2)
            {
                var key = keyValueArr[i] == null ? null : keyValueArr[i].ToString();
                if (key == null)
                {
                    // A null key also skips its value, so the following pairs stay aligned.
                    CLog.E(_tag, "ToDicSO...key为null......index=" + i);
                    continue;
                }
                dic[key] = keyValueArr[i + 1];
            }
            return dic;
        }

        public static Dictionary<string, object> ToDicSO(this List<string> keyValueList, int startIndex = 0)
        {
            // ToArray gives a string[], which passes as object[] through array covariance; this
            // overload takes the list that Command.GetCmd_ParaArr produces.
            return ToDicSO(keyValueList == null ? null : keyValueList.ToArray(), startIndex);
        }

        /// <summary>
        /// 日志文本 {key=value,key=value}；null 给 "null"
        /// </summary>
        public static string ToStr<K, V>(this Dictionary<K, V> dic)
        {
            if (dic == null)
            {
                return "null";
            }
            var sb = new System.Text.StringBuilder("{");
            foreach (var kv in dic)
            {
                // A length of 1 means only "{" has been written, so this check stands in for an
                // is-first flag. Each entry appends at least "=", so the length passes 1 after the
                // first entry.
                if (sb.Length > 1)
                {
                    sb.Append(',');
                }
                sb.Append(kv.Key).Append('=').Append(kv.Value == null ? "null" : kv.Value.ToString());
            }
            return sb.Append('}').ToString();
        }

        /// <summary>
        /// 把 other 的项加到(覆盖到) dic
        /// </summary>
        public static void SetAddDic(this Dictionary<string, object> dic, Dictionary<string, object> other)
        {
            if (dic == null || other == null)
            {
                return;
            }
            foreach (var kv in other)
            {
                // Keys from other overwrite those in dic under dic's comparer, and values are
                // assigned as references.
                dic[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// 按记录的字段名拷贝：dic 里有同名 key(不分大小写)的字段，转成字段类型后赋值
        /// JSONNode 的值交给 JSON.CopyToWeProto 转(数组、子记录等)；转不了的写日志，不赋值
        /// </summary>
        public static void CopyToWeProto(this Dictionary<string, object> dic, WeProto weProto)
        {
            if (dic == null || weProto == null)
            {
                return;
            }
            JSONObject jsonValues = null;
            foreach (var kv in weProto.GetWeFieldDic())
            {
                // Fields without metadata or a type, and fields whose name has no entry or a null
                // value in dic, are left unchanged.
                var aField = kv.Value == null ? null : kv.Value.aField;
                object value;
                if (aField == null || aField.fieldType == null || !TryGetValue(dic, aField.fieldName, out value) || value == null)
                {
                    continue;
                }
                var node = value as JSONNode;
                // A JSONNode meant for a non-JSONNode field is gathered into jsonValues and handed
                // over in one JSON.CopyToWeProto call after the loop. A JSONNode-typed field takes
                // the node as is through TryConvert.
                if (!(node is null) && aField.fieldType != typeof(JSONNode))
                {
                    // Created lazily, so no JSON call is made when no field received a node.
                    if (jsonValues is null)
                    {
                        jsonValues = new JSONObject();
                    }
                    jsonValues[aField.fieldName] = node;
                    continue;
                }
                object result;
                if (TryConvert(value, aField.fieldType, out result))
                {
                    // Fields are written by their index, not by their name.
                    weProto[aField.index] = result;
                }
                else
                {
                    CLog.E(_tag, string.Format("CopyToWeProto...类型不对....{0}.{1}<{2}>....value={3}<{4}>", weProto, aField.fieldName, aField.fieldType.Name, value, value.GetType().Name));
                }
            }
            if (!(jsonValues is null))
            {
                JSON.CopyToWeProto(jsonValues, weProto);
            }
        }

        /// <summary>
        /// 先按字典自己的比较器找，找不到再不分大小写找
        /// </summary>
        static bool TryGetValue(Dictionary<string, object> dic, string key, out object value)
        {
            value = null;
            if (dic == null || key == null)
            {
                return false;
            }
            // The dictionary's own comparer is tried first; only on a miss is every key compared
            // ignoring case.
            if (dic.TryGetValue(key, out value))
            {
                return true;
            }
            foreach (var kv in dic)
            {
                // When keys differ only by case, whichever one the enumeration reaches first is
                // returned.
                if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    value = kv.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 数字/字符串/bool/枚举之间转换；JSONNode 先取它的文本(AsStr)再转；整数向0截断
        /// </summary>
        static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            // Checked twice: once for the raw value and again after a JSONNode is replaced by its
            // AsStr value, so a string target takes the node's text.
            if (type.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }
            var node = value as JSONNode;
            if (!(node is null))
            {
                value = node.AsStr;
            }
            if (type.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }
            if (type == typeof(string))
            {
                // Any value, numbers included, becomes text in the invariant culture, so 2.5 gives
                // "2.5" whatever the device locale.
                result = Convert.ToString(value, CultureInfo.InvariantCulture);
                return true;
            }
            var str = value as string;
            // Text is tried as "true" or "false" ignoring case first, then as a number. "1" or 2.5
            // gives true, "0" gives false, and "yes" fails.
            if (type == typeof(bool))
            {
                if (str != null)
                {
                    bool b;
                    if (bool.TryParse(str.Trim(), out b))
                    {
                        result = b;
                        return true;
                    }
                }
                double d0;
                if (TryGetDouble(value, out d0))
                {
                    result = d0 != 0;
                    return true;
                }
                return false;
            }
            // Names match ignoring case. Failing that, a number is truncated to long and wrapped
            // with Enum.ToObject, which also accepts values that have no named member.
            if (type.IsEnum)
            {
                object e;
                if (str != null && Enum.TryParse(type, str.Trim(), true, out e))
                {
                    result = e;
                    return true;
                }
                double d1;
                if (TryGetDouble(value, out d1))
                {
                    result = Enum.ToObject(type, (long)d1);
                    return true;
                }
                return false;
            }
            double d;
            // Only primitive types and decimal reach numeric conversion; any other target type
            // fails here.
            if (!(type.IsPrimitive || type == typeof(decimal)) || !TryGetDouble(value, out d))
            {
                return false;
            }
            if (type != typeof(float) && type != typeof(double) && type != typeof(decimal))
            {
                // Integral targets are truncated toward zero, so 3.7 gives 3 and -2.9 gives -2,
                // where Convert.ChangeType alone would round.
                d = Math.Truncate(d);
            }
            try
            {
                // An out-of-range value, such as 3e10 into int, makes ChangeType throw, which is
                // reported as no conversion.
                result = Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                // 超出范围
                return false;
            }
        }

        static bool TryGetDouble(object value, out double d)
        {
            d = 0;
            // bool maps to 1 or 0, which is how GetInt(true) returns 1.
            if (value is bool)
            {
                d = (bool)value ? 1 : 0;
                return true;
            }
            var str = value as string;
            if (str != null)
            {
                // Parsing uses the invariant culture, so "1.5" parses but "1,5" fails; exponents
                // such as "1e3" are allowed.
                return double.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            }
            if (value is IConvertible && !(value is char) && !(value is DateTime))
            {
                try
                {
                    d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
