/*
 * Parses and deep-copies json and fills WeProto records from json objects. CopyToWeProto walks the
 * record's field table, looks up each field name in the json and passes the node to ToFieldValue.
 * ToFieldValue picks a converter from the declared type: string, array, enum, bool, CInt4, nested
 * record or number. Arrays and nested records recurse back through ToFieldValue and CopyToWeProto.
 * A conversion that fails yields a JSONNode rather than throwing, and ToArray uses that to reject
 * a whole array.
 */
using System;
using System.Globalization;
using CSUtils;
using CSUtils.WeProtoCore;

namespace CSimpleJSON
{
    /// <summary>
    /// 解析、复制，以及 json → WeProto 记录的字段拷贝
    /// </summary>
    public static class JSON
    {
        const string _tag = "JSON";

        /// <summary>
        /// 解析 json 文本；空文本返回 null，格式错误写日志并返回 null
        /// </summary>
        public static JSONNode Parse(string text)
        {
            return JSONParser.Parse(text);
        }

        /// <summary>
        /// 深拷贝；null 返回 null
        /// </summary>
        public static JSONNode Clone(JSONNode node)
        {
            // Target unwraps a built lazy node so its real object or array is cloned; an unbuilt
            // lazy node clones to json null.
            return node is null ? null : node.Target.Clone();
        }

        /// <summary>
        /// src 有 srcKey 时，把它的值放到 dst[dstKey]；没有就不动 dst
        /// </summary>
        public static void FieldCopyTo(JSONNode src, string srcKey, JSONNode dst, string dstKey)
        {
            if (src is null || dst is null || !src.ContainsKey(srcKey))
            {
                return;
            }
            // This goes through dst's key indexer. A dst that is not an object logs and ignores
            // the write; a lazy dst turns into an object and attaches to its parent.
            dst[dstKey] = src[srcKey];
        }

        /// <summary>
        /// 按记录的字段表拷贝：json[字段名] 存在且不是 null 时，转成字段声明的类型，经 weProto[字段索引] 赋值
        /// 支持：数字、bool、string(对象/数组给出 json 文本)、枚举(数字或名字)、CInt4("a_b_c_d")、
        /// 数组和数组的数组、子记录和子记录数组(用 WeProto.GetNewObj(类型) 新建再递归拷贝)
        /// 转不了的值原样(节点)交给索引器，由记录自己写错误日志
        /// </summary>
        public static void CopyToWeProto(JSONNode json, WeProto weProto)
        {
            if (json is null || weProto == null)
            {
                CLog.E(_tag, "CopyToWeProto....json或对象为null......json=" + json + "....obj=" + weProto);
                return;
            }
            var fieldDic = weProto.GetWeFieldDic();
            foreach (var kv in fieldDic)
            {
                var field = kv.Value;
                var aField = field == null ? null : field.aField;
                // Fields without a descriptor, a name or a declared type cannot be matched or
                // converted, so they are skipped.
                if (aField == null || string.IsNullOrEmpty(aField.fieldName) || aField.fieldType == null)
                {
                    continue;
                }
                if (!json.ContainsKey(aField.fieldName))
                {
                    continue;
                }
                var node = json[aField.fieldName];
                // ContainsKey is true for a key holding json null, so null needs this separate
                // check; it leaves the record's field untouched.
                if (node.IsNull)
                {
                    continue;
                }
                // The value is written by the field's index, not by its name.
                weProto[field.index] = ToFieldValue(node, aField.fieldType);
            }
        }

        /// <summary>
        /// 节点转成 type 的值；转不了时返回节点本身
        /// </summary>
        static object ToFieldValue(JSONNode node, Type type)
        {
            // Unwrapping first lets the `is JSONValue` and `is JSONObject` tests below see the
            // real node.
            node = node.Target;
            // String is tested first, so any node becomes text: {"a":1} gives the json text
            // {"a":1}, and 5 gives "5".
            if (type == typeof(string))
            {
                return node.AsStr;
            }
            if (type.IsArray)
            {
                return ToArray(node, type.GetElementType());
            }
            if (type.IsEnum)
            {
                return ToEnum(node, type);
            }
            // bool must come before the IsPrimitive branch, because bool is a primitive type.
            if (type == typeof(bool))
            {
                bool b;
                return node.TryGetBool(out b) ? b : node;
            }
            if (type == typeof(CInt4))
            {
                // Only value nodes are parsed, because an object or array would hand CInt4.Get an
                // empty Value.
                var v = node is JSONValue ? CInt4.Get(node.Value) : null;
                return v != null ? v : node;
            }
            // IsAssignableFrom also matches subclasses of WeProto.
            if (typeof(WeProto).IsAssignableFrom(type))
            {
                return ToWeProto(node, type);
            }
            // char is also primitive; Convert cannot make a char from a double, so it ends up in
            // the catch below.
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return ToNumber(node, type);
            }
            return node;
        }

        /// <summary>
        /// 整数类型向0截断(同 AsInt)
        /// </summary>
        static object ToNumber(JSONNode node, Type type)
        {
            double d;
            if (!node.TryGetDouble(out d))
            {
                return node;
            }
            if (type != typeof(float) && type != typeof(double) && type != typeof(decimal))
            {
                // Truncation gives 3.9 → 3 and -3.9 → -3, matching AsInt. Without it, Convert
                // rounds to the nearest value: 3.9 → 4 and 2.5 → 2.
                d = Math.Truncate(d);
            }
            try
            {
                // Out-of-range values such as 3e10 for an int throw OverflowException here.
                return Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // 超出范围等，交给索引器记日志
                return node;
            }
        }

        static object ToEnum(JSONNode node, Type type)
        {
            double d;
            if (node.TryGetDouble(out d))
            {
                // (long)d truncates, so 2.7 → 2. Enum.ToObject also accepts numbers that match no
                // member.
                return Enum.ToObject(type, (long)d);
            }
            object v;
            // Names match case-insensitively. The JSONValue check stops objects and arrays from
            // being parsed through their empty Value.
            if (node is JSONValue && Enum.TryParse(type, node.Value, true, out v))
            {
                return v;
            }
            return node;
        }

        static object ToArray(JSONNode node, Type elementType)
        {
            var jsonArr = node as JSONArray;
            if (jsonArr is null)
            {
                return node;
            }
            // Slots for json null items are skipped and keep the element type's default: null for
            // references, 0 for numbers.
            var arr = Array.CreateInstance(elementType, jsonArr.Count);
            for (int i = 0; i < arr.Length; i++)
            {
                var item = jsonArr[i];
                if (item.IsNull)
                {
                    continue;
                }
                var v = ToFieldValue(item, elementType);
                // Example: for int[] from [1,{}], the {} fails TryGetDouble, so ToNumber returns
                // the node, which is not an int, and the whole array node is returned.
                if (!elementType.IsInstanceOfType(v))
                {
                    // 有一个元素转不了，整个数组交给索引器记日志
                    return node;
                }
                arr.SetValue(v, i);
            }
            return arr;
        }

        static object ToWeProto(JSONNode node, Type type)
        {
            // Only a json object can fill a record; an array or a plain value is returned as is.
            if (!(node is JSONObject))
            {
                return node;
            }
            WeProto obj;
            try
            {
                obj = WeProto.GetNewObj(type);
            }
            catch (Exception ex)
            {
                // 抽象类型等无法新建
                CLog.Ex(_tag, "新建对象失败......type=" + type, ex);
                return node;
            }
            // The nested record is filled by the same field walk. A parsed json tree is finite, so
            // the recursion ends.
            CopyToWeProto(node, obj);
            return obj;
        }
    }
}
