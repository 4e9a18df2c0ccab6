/*
 * Converts WeProto records, and arrays or lists of them, to and from JSON text. SerializableString
 * and WriteJson walk the object graph depth first and number each record the first time it is met,
 * so any later occurrence is written as {"$ref":n}. DeSerializationString parses with
 * JsonDocument, and ReadJson rebuilds the records in the same order, appending each to a list
 * whose positions are those numbers. The two numbering orders must stay identical, because a $ref
 * is resolved purely by list position. SerializeData runs on each record before its fields are
 * written, and DeSerializationData runs after its fields are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace CSUtils.WeProtoCore
{
    /// <summary>
    /// 字符串(JSON)序列化
    /// 对象: {"$type":"a_b_c_d","字段名":值,...}，等于默认值的字段不写；数组: [...]
    /// CInt4 写 "a_b_c_d"，IPEndPoint 写 "地址:端口"，byte[] 写 Base64，枚举写数字
    /// 同一对象第二次出现写 {"$ref":序号}
    /// </summary>
    public abstract partial class WeProto
    {
        const string cTypeKey = "$type";
        const string cRefKey = "$ref";

        /// <summary>
        /// 对象 或 对象数组/List 转成字符串；isFormat=true 时缩进排版
        /// </summary>
        public static string SerializableString(object objOrArr, bool isFormat = false, string logTag = null)
        {
            // A null input logs and returns null rather than writing the JSON literal null.
            if (objOrArr == null)
            {
                CLog.E(_tag, logTag + "..序列化对象==null");
                return null;
            }
            var ms = new MemoryStream();
            var options = new JsonWriterOptions { Indented = isFormat, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var w = new Utf8JsonWriter(ms, options))
            {
                WriteJson(w, objOrArr, new Dictionary<WeProto, int>());
            }
            // The bytes are read only after the using block, because disposing the writer flushes
            // its buffered output into the stream.
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// 字符串还原：对象，或数组时 WeProto[]；失败返回null，isSuccess=false
        /// </summary>
        public static object DeSerializationString(string str, out bool isSuccess)
        {
            return DeSerializationString(str, null, out isSuccess);
        }

        /// <summary>
        /// rootType：根对象没有注册时按它新建(须是具体的记录类型)
        /// </summary>
        static object DeSerializationString(string str, Type rootType, out bool isSuccess)
        {
            isSuccess = false;
            // Both null and an empty string fail here, with isSuccess left false.
            if (string.IsNullOrEmpty(str))
            {
                CLog.E(_tag, "DeSerializationString...字符串为空");
                return null;
            }
            try
            {
                using (var doc = JsonDocument.Parse(str))
                {
                    var root = doc.RootElement;
                    // Without a usable rootType the root is read as a generic record or record
                    // array, and the concrete class comes from $type.
                    var type = root.ValueKind == JsonValueKind.Array ? typeof(WeProto[]) : typeof(WeProto);
                    // rootType is used only when its array-ness matches the JSON: for T = Foo[]
                    // and an array root, type becomes Foo[], but for T = Foo and an array root it
                    // stays WeProto[].
                    if (rootType != null && (root.ValueKind == JsonValueKind.Array) == rootType.IsArray)
                    {
                        type = rootType;
                    }
                    var obj = ReadJson(root, type, new List<WeProto>());
                    // Any exception thrown inside ReadJson lands in the catch, so a null return
                    // with isSuccess false covers both bad JSON and bad values.
                    isSuccess = obj != null;
                    return obj;
                }
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "DeSerializationString...数据解析失败....", ex);
                return null;
            }
        }

        public static T DeSerializationString<T>(string str)
        {
            bool isSuccess;
            var obj = DeSerializationString(str, typeof(T), out isSuccess);
            if (obj is T)
            {
                return (T)obj;
            }
            // An array result whose runtime type differs from T, such as WeProto[] when T is
            // Foo[], is converted with ToType instead of being rejected.
            if (obj != null && typeof(T).IsArray)
            {
                return (T)ToType(obj, typeof(T));
            }
            // Failure only logs and returns default(T), so a caller cannot tell a failed parse
            // from a null record.
            CLog.E(_tag, "DeSerializationString...类型不符..." + typeof(T).Name + "..." + obj);
            return default(T);
        }

        /// <summary>
        /// 字段在字符串里的名字：字段名表里的名字，没有时用索引
        /// </summary>
        string GetSaveName(WeField field)
        {
            // Reverse lookup: it scans the name table for the entry whose value is this field, so
            // the cost grows with the number of named fields.
            foreach (var kv in __fieldName_fieldDic)
            {
                if (kv.Value == field)
                {
                    return kv.Key;
                }
            }
            // A field with no name is written under its index; for example, index 7 becomes the
            // property "7".
            return field.index.ToString(CultureInfo.InvariantCulture);
        }

        WeField GetFieldBySaveName(string name)
        {
            GetWeFieldDic();
            WeField field;
            // Names take priority over numbers: a property "3" maps to a field named "3" if one
            // exists, and only otherwise to the field with index 3.
            if (__fieldName_fieldDic.TryGetValue(name, out field))
            {
                return field;
            }
            int index;
            if (int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
            {
                GetWeFieldDic().TryGetValue(index, out field);
            }
            return field;
        }

        static void WriteJson(Utf8JsonWriter w, object value, Dictionary<WeProto, int> objs)
        {
            // Values that IsSaveValue rejects are written as null, so the array slot or property
            // still appears.
            if (value == null || !IsSaveValue(value))
            {
                w.WriteNullValue();
                return;
            }
            // Enums are tested before the TypeCode switch and are always written as their integer
            // value; for example, a member with value 2 writes 2.
            if (value is Enum)
            {
                w.WriteNumberValue(Convert.ToInt64(value));
                return;
            }
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: w.WriteBooleanValue((bool)value); return;
                // Signed integral types widen to long, while UInt32 and UInt64 go through ulong so
                // that values above long.MaxValue are not written as negatives.
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.Int64: w.WriteNumberValue(Convert.ToInt64(value)); return;
                case TypeCode.UInt32:
                case TypeCode.UInt64: w.WriteNumberValue(Convert.ToUInt64(value)); return;
                case TypeCode.Single: w.WriteNumberValue((float)value); return;
                case TypeCode.Double: w.WriteNumberValue((double)value); return;
                case TypeCode.String:
                case TypeCode.Char: w.WriteStringValue(value.ToString()); return;
            }
            // ReadJson reads these back through CInt4.Get and IPEndPoint.Parse, but only when the
            // target type matches.
            if (value is CInt4 || value is IPEndPoint)
            {
                w.WriteStringValue(value.ToString());
                return;
            }
            var bytes = value as byte[];
            if (bytes != null)
            {
                w.WriteStringValue(Convert.ToBase64String(bytes));
                return;
            }
            var we = value as WeProto;
            if (we != null)
            {
                w.WriteStartObject();
                int no;
                // A record already seen in this call writes only its number, which also stops
                // endless recursion through cyclic references.
                if (objs.TryGetValue(we, out no))
                {
                    w.WriteNumber(cRefKey, no);
                    w.WriteEndObject();
                    return;
                }
                // The number is taken before the fields are written, so numbering is pre-order:
                // the root is 0, its first sub-record is 1, and so on, which matches the order in
                // which ReadJson adds to its list.
                objs[we] = objs.Count;
                we.SerializeData();
                w.WriteString(cTypeKey, we.m__typeId.ToString());
                foreach (var f in we.GetSaveFields())
                {
                    w.WritePropertyName(we.GetSaveName(f));
                    WriteJson(w, we[f.index], objs);
                }
                w.WriteEndObject();
                return;
            }
            // Any other value reaching this point is treated as IEnumerable, which covers arrays
            // and lists of records or plain values.
            w.WriteStartArray();
            foreach (var item in (IEnumerable)value)
            {
                WriteJson(w, item, objs);
            }
            w.WriteEndArray();
        }

        static object ReadJson(JsonElement e, Type type, List<WeProto> objs)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Null:
                    return null;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return e.GetBoolean();
                case JsonValueKind.Array:
                    {
                        // Each item is read with the element type derived from the target, and the
                        // whole list is converted to the target type afterwards.
                        var elemType = GetElementType(type);
                        var list = new List<object>();
                        foreach (var item in e.EnumerateArray())
                        {
                            list.Add(ReadJson(item, elemType, objs));
                        }
                        return type == typeof(object) ? list.ToArray() : ToType(list, type);
                    }
                case JsonValueKind.String:
                    {
                        var str = e.GetString();
                        if (type == typeof(CInt4))
                        {
                            return CInt4.Get(str);
                        }
                        if (type == typeof(IPEndPoint))
                        {
                            return IPEndPoint.Parse(str);
                        }
                        if (type == typeof(byte[]))
                        {
                            // Invalid Base64 throws, which ends the whole read in
                            // DeSerializationString's catch.
                            return Convert.FromBase64String(str);
                        }
                        // Any other target, including char, receives the raw string.
                        return str;
                    }
                case JsonValueKind.Number:
                    {
                        if (type == typeof(float))
                        {
                            return e.GetSingle();
                        }
                        if (type == typeof(double))
                        {
                            return e.GetDouble();
                        }
                        // Unsigned targets read through ulong, so a negative number here throws
                        // and fails the whole read.
                        if (type == typeof(ulong) || type == typeof(uint))
                        {
                            return e.GetUInt64();
                        }
                        long l;
                        // Integral numbers come back as a boxed long whatever the target; for
                        // example, 5 for an int field is long 5. A number with a fraction or
                        // beyond long range, such as 1.5, falls through to double.
                        if (e.TryGetInt64(out l))
                        {
                            return l;
                        }
                        return e.GetDouble();
                    }
                case JsonValueKind.Object:
                    {
                        JsonElement refNo;
                        // $ref is checked first and returns the earlier record itself, so shared
                        // and cyclic references are restored as the same instance.
                        if (e.TryGetProperty(cRefKey, out refNo))
                        {
                            return objs[refNo.GetInt32()];
                        }
                        JsonElement typeId;
                        var id = e.TryGetProperty(cTypeKey, out typeId) ? CInt4.Get(typeId.GetString()) : null;
                        // A missing $type falls back to CInt4.zero, leaving NewObj to choose the
                        // class from the expected type.
                        var we = NewObj(id ?? CInt4.zero, type);
                        // The record is added before its fields are read, so a sub-record's $ref
                        // back to it finds it at the right index.
                        objs.Add(we);
                        foreach (var p in e.EnumerateObject().Where(p => p.Name != cTypeKey))
                        {
                            var field = we.GetFieldBySaveName(p.Name);
                            // Unknown property names are logged and skipped instead of failing the
                            // read.
                            if (field == null)
                            {
                                CLog.E(_tag, "DeSerialization...没有字段..." + p.Name + "...." + we);
                                continue;
                            }
                            SetFieldValue(we, field, ReadJson(p.Value, field.aField.fieldType, objs));
                        }
                        we.DeSerializationData();
                        return we;
                    }
            }
            // This is reached only for value kinds not handled above, such as Undefined, and the
            // exception is caught by DeSerializationString.
            throw new InvalidDataException("未知的值..." + e.ValueKind);
        }
    }
}
