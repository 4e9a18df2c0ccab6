/*
 * Binary form of WeProto records: SerializableByte writes one record or a sequence of them, and
 * DeSerializationByte reads it back. Both directions recurse through WriteValue and ReadValue,
 * tagging each value with a one-byte EValueCode. Records are numbered in first-seen order on both
 * sides: the writer uses a dictionary, and the reader uses a list filled before a record's fields
 * are read. Because of this, ObjRef numbers resolve to the same record. On reading, arrays come
 * back as object[] and enums as long; SetFieldValue and ToType convert them to the declared field
 * types before the owner's indexer stores them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace CSUtils.WeProtoCore
{
    /// <summary>
    /// 二进制序列化
    /// 头: 'W' + 标记(1=GZip 2=数组)，之后是正文(GZip时压缩)
    /// 正文: 一个值，或 个数+多个值；每个值先写1字节类型码
    /// 对象: 类型Id(4个int) + 字段数 + (字段索引 + 值)...，等于默认值的字段不写，接口字段不写
    /// 同一对象第二次出现只写它的序号(共享对象/循环引用)
    /// 字符串: UTF8，长度前缀
    /// </summary>
    public abstract partial class WeProto
    {
        /// <summary>
        /// Magic first byte; data that does not start with it is rejected before any parsing.
        /// </summary>
        const byte cHead = (byte)'W';
        const byte cFlagGZip = 1;
        /// <summary>
        /// The flags are bits in the second byte: a compressed sequence has 3, and an uncompressed
        /// single record has 0.
        /// </summary>
        const byte cFlagList = 2;

        /// <summary>
        /// Each code is written as the member's position, from Null 0 through ObjRef 20, so
        /// inserting or reordering members changes the format and breaks saved data.
        /// </summary>
        enum EValueCode : byte
        {
            Null, Bool, Byte, SByte, Short, UShort, Int, UInt, Long, ULong, Float, Double, String, Char,
            Enum, CInt4, IPEndPoint, Bytes, Array, Obj, ObjRef,
        }

        /// <summary>
        /// 对象 或 对象数组/List 转成字节
        /// </summary>
        public static byte[] SerializableByte(object objOrArr, string logTag = null, bool isGZip = false)
        {
            if (objOrArr == null)
            {
                CLog.E(_tag, logTag + "..序列化对象==null");
                return null;
            }
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            var objs = new Dictionary<WeProto, int>();
            // Anything that is not a single record is treated as a sequence; a value that is not
            // enumerable makes the cast below throw.
            var isList = !(objOrArr is WeProto);
            if (isList)
            {
                var list = new List<object>();
                foreach (var item in (IEnumerable)objOrArr)
                {
                    list.Add(item);
                }
                // Items are buffered so the count can be written first. One objs table spans all
                // items, so a record shared by two items is written in full once and then as a
                // reference.
                w.Write(list.Count);
                foreach (var item in list)
                {
                    WriteValue(w, item, objs);
                }
            }
            else
            {
                WriteValue(w, objOrArr, objs);
            }
            w.Flush();

            // The body is built apart from the header so the two header bytes stay uncompressed
            // and can be checked before decompression.
            var ms = new MemoryStream();
            ms.WriteByte(cHead);
            ms.WriteByte((byte)((isGZip ? cFlagGZip : 0) | (isList ? cFlagList : 0)));
            if (isGZip)
            {
                // leaveOpen keeps ms usable after the GZipStream is disposed. The dispose flushes
                // the last compressed bytes, so ToArray must come after it.
                using (var gz = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    body.Position = 0;
                    body.CopyTo(gz);
                }
            }
            else
            {
                body.Position = 0;
                body.CopyTo(ms);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// 字节还原：返回对象，数组时返回 WeProto[] 且 isList=true；数据错误返回null并写日志
        /// </summary>
        public static object DeSerializationByte(byte[] bytes, out bool isList)
        {
            isList = false;
            if (bytes == null || bytes.Length < 2 || bytes[0] != cHead)
            {
                CLog.E(_tag, "DeSerializationByte...不是WeProto数据....length=" + (bytes == null ? -1 : bytes.Length));
                return null;
            }
            try
            {
                // The body starts after the two header bytes; with the GZip bit set, it is read
                // through a decompressing stream.
                Stream body = new MemoryStream(bytes, 2, bytes.Length - 2);
                if ((bytes[1] & cFlagGZip) != 0)
                {
                    body = new GZipStream(body, CompressionMode.Decompress);
                }
                var r = new BinaryReader(body);
                var objs = new List<WeProto>();
                if ((bytes[1] & cFlagList) != 0)
                {
                    // A sequence is read as WeProto[] whatever its element type was when written,
                    // so each item must be a record or null.
                    var arr = new WeProto[r.ReadInt32()];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        arr[i] = (WeProto)ReadValue(r, typeof(WeProto), objs);
                    }
                    isList = true;
                    return arr;
                }
                var obj = ReadValue(r, typeof(WeProto), objs);
                if (!(obj is WeProto))
                {
                    CLog.E(_tag, "DeSerializationByte...数据不是对象...." + obj);
                    return null;
                }
                return obj;
            }
            catch (Exception ex)
            {
                // Truncated data, an unknown value code or an unregistered type all throw while
                // reading and end here with null.
                CLog.Ex(_tag, "DeSerializationByte...数据解析失败....", ex);
                isList = false;
                return null;
            }
        }

        /// <summary>
        /// 要写的字段：不等于默认值，且值能写
        /// </summary>
        List<WeField> GetSaveFields()
        {
            var list = new List<WeField>();
            foreach (var kv in GetWeFieldDic())
            {
                var value = this[kv.Key];
                // A field holding a value that IsSaveValue refuses is left out entirely, not
                // written as Null.
                if (IsDefault(value, kv.Value.aField.__defaultValue) || !IsSaveValue(value))
                {
                    continue;
                }
                list.Add(kv.Value);
            }
            // Sorting by index makes the field order independent of the dictionary's order, so
            // equal records give the same bytes.
            list.Sort((x, y) => x.index.CompareTo(y.index));
            return list;
        }

        static bool IsDefault(object value, object def)
        {
            if (value == null || def == null)
            {
                return value == null && def == null;
            }
            var arr = value as Array;
            if (arr != null)
            {
                // Arrays count as default only when both are empty; a non-empty array is written
                // even if its items equal the default's.
                return arr.Length == 0 && def is Array && ((Array)def).Length == 0;
            }
            // Other values use Equals, so CInt4 compares by parts and a zero onlyPath matching a
            // 0_0_0_0 default is skipped.
            return value.Equals(def);
        }

        /// <summary>
        /// 能序列化的值(连接对象 IPlayerClient 这类接口不写)
        /// </summary>
        static bool IsSaveValue(object value)
        {
            return value == null || value is IConvertible || value is CInt4 || value is IPEndPoint
                || value is WeProto || value is IEnumerable;
        }

        static void WriteValue(BinaryWriter w, object value, Dictionary<WeProto, int> objs)
        {
            // Inside an array, a value that IsSaveValue refuses becomes Null, keeping the later
            // items at their positions.
            if (value == null || !IsSaveValue(value))
            {
                w.Write((byte)EValueCode.Null);
                return;
            }
            // Enums are checked before the type-code switch because GetTypeCode reports an enum's
            // underlying type. Here every enum is widened to long, whatever that type is.
            if (value is Enum)
            {
                w.Write((byte)EValueCode.Enum);
                w.Write(Convert.ToInt64(value));
                return;
            }
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: w.Write((byte)EValueCode.Bool); w.Write((bool)value); return;
                case TypeCode.Byte: w.Write((byte)EValueCode.Byte); w.Write((byte)value); return;
                case TypeCode.SByte: w.Write((byte)EValueCode.SByte); w.Write((sbyte)value); return;
                case TypeCode.Int16: w.Write((byte)EValueCode.Short); w.Write((short)value); return;
                case TypeCode.UInt16: w.Write((byte)EValueCode.UShort); w.Write((ushort)value); return;
                case TypeCode.Int32: w.Write((byte)EValueCode.Int); w.Write((int)value); return;
                case TypeCode.UInt32: w.Write((byte)EValueCode.UInt); w.Write((uint)value); return;
                case TypeCode.Int64: w.Write((byte)EValueCode.Long); w.Write((long)value); return;
                case TypeCode.UInt64: w.Write((byte)EValueCode.ULong); w.Write((ulong)value); return;
                case TypeCode.Single: w.Write((byte)EValueCode.Float); w.Write((float)value); return;
                case TypeCode.Double: w.Write((byte)EValueCode.Double); w.Write((double)value); return;
                case TypeCode.String: w.Write((byte)EValueCode.String); w.Write((string)value); return;
                case TypeCode.Char: w.Write((byte)EValueCode.Char); w.Write((ushort)(char)value); return;
            }
            var cint4 = value as CInt4;
            if (cint4 != null)
            {
                w.Write((byte)EValueCode.CInt4);
                w.Write(cint4.a); w.Write(cint4.b); w.Write(cint4.c); w.Write(cint4.d);
                return;
            }
            var ip = value as IPEndPoint;
            if (ip != null)
            {
                w.Write((byte)EValueCode.IPEndPoint);
                w.Write(ip.Address.ToString());
                w.Write(ip.Port);
                return;
            }
            // byte[] is caught before the general IEnumerable path, so it is stored as a length
            // plus raw bytes rather than one tagged value per byte.
            var bytes = value as byte[];
            if (bytes != null)
            {
                w.Write((byte)EValueCode.Bytes);
                w.Write(bytes.Length);
                w.Write(bytes);
                return;
            }
            var we = value as WeProto;
            if (we != null)
            {
                int no;
                if (objs.TryGetValue(we, out no))
                {
                    w.Write((byte)EValueCode.ObjRef);
                    w.Write(no);
                    return;
                }
                // The number is taken before the fields are written. A field pointing back to this
                // record, directly or through children, therefore becomes an ObjRef instead of
                // looping.
                objs[we] = objs.Count;
                // SerializeData runs before the fields are collected, so any values it sets are
                // the ones saved.
                we.SerializeData();
                var id = we.m__typeId;
                w.Write((byte)EValueCode.Obj);
                // Once InitData has recorded the defaults, a CWeArr with onlyPath 1_2_3_4 and an
                // empty weProtoArr writes code 19, then 10 0 0 1, a field count of 1, index 1,
                // code 15 and 1 2 3 4. The empty array matches its default and is skipped.
                w.Write(id.a); w.Write(id.b); w.Write(id.c); w.Write(id.d);
                var fields = we.GetSaveFields();
                w.Write(fields.Count);
                foreach (var f in fields)
                {
                    w.Write(f.index);
                    WriteValue(w, we[f.index], objs);
                }
                return;
            }
            // Any other enumerable, such as a List, is buffered to get its count and written as an
            // Array of tagged items.
            var items = new List<object>();
            foreach (var item in (IEnumerable)value)
            {
                items.Add(item);
            }
            w.Write((byte)EValueCode.Array);
            w.Write(items.Count);
            foreach (var item in items)
            {
                WriteValue(w, item, objs);
            }
        }

        /// <summary>
        /// 读一个值；type 是接收它的字段类型，用来还原数组元素和未注册的子对象
        /// </summary>
        static object ReadValue(BinaryReader r, Type type, List<WeProto> objs)
        {
            var code = (EValueCode)r.ReadByte();
            switch (code)
            {
                case EValueCode.Null: return null;
                case EValueCode.Bool: return r.ReadBoolean();
                case EValueCode.Byte: return r.ReadByte();
                case EValueCode.SByte: return r.ReadSByte();
                case EValueCode.Short: return r.ReadInt16();
                case EValueCode.UShort: return r.ReadUInt16();
                case EValueCode.Int: return r.ReadInt32();
                case EValueCode.UInt: return r.ReadUInt32();
                case EValueCode.Long: return r.ReadInt64();
                case EValueCode.ULong: return r.ReadUInt64();
                case EValueCode.Float: return r.ReadSingle();
                case EValueCode.Double: return r.ReadDouble();
                case EValueCode.String: return r.ReadString();
                case EValueCode.Char: return (char)r.ReadUInt16();
                // An enum comes back as a long; ToType turns it into the field's enum type later.
                case EValueCode.Enum: return r.ReadInt64();
                case EValueCode.CInt4: return CInt4.Get(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
                case EValueCode.IPEndPoint: return new IPEndPoint(IPAddress.Parse(r.ReadString()), r.ReadInt32());
                case EValueCode.Bytes: return r.ReadBytes(r.ReadInt32());
                // The number indexes objs, which holds records in the order they were started,
                // matching the writer's numbering.
                case EValueCode.ObjRef: return objs[r.ReadInt32()];
                case EValueCode.Array:
                    {
                        // type is the receiving field's type; its element type guides any records
                        // nested in the array, and the array itself is returned as object[].
                        var elemType = GetElementType(type);
                        var arr = new object[r.ReadInt32()];
                        for (int i = 0; i < arr.Length; i++)
                        {
                            arr[i] = ReadValue(r, elemType, objs);
                        }
                        return arr;
                    }
                case EValueCode.Obj:
                    {
                        var id = CInt4.Get(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
                        var we = NewObj(id, type);
                        // The record is added before its fields are read, so a field referring
                        // back to it can resolve as an ObjRef.
                        objs.Add(we);
                        var fieldDic = we.GetWeFieldDic();
                        int count = r.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            int index = r.ReadInt32();
                            WeField field;
                            fieldDic.TryGetValue(index, out field);
                            var fieldType = field == null ? typeof(object) : field.aField.fieldType;
                            // The value is read even for an unknown index so the stream stays
                            // aligned for the fields that follow.
                            var value = ReadValue(r, fieldType, objs);
                            if (field == null)
                            {
                                CLog.E(_tag, "DeSerialization...没有字段...index=" + index + "...." + we);
                                continue;
                            }
                            SetFieldValue(we, field, value);
                        }
                        we.DeSerializationData();
                        return we;
                    }
            }
            throw new InvalidDataException("未知的值类型码..." + (byte)code);
        }

        /// <summary>
        /// 新建对象：先按类型Id查注册表，未注册时按字段类型新建
        /// </summary>
        static WeProto NewObj(CInt4 id, Type type)
        {
            WeProto proto;
            // The registry lookup by type id comes first, so the written id decides the class even
            // when the field is declared as a base type.
            if (s_typeId_protoDic.TryGetValue(id, out proto))
            {
                return proto.GetNewObj();
            }
            // Only a concrete WeProto subclass can be built from the field type. WeProto itself is
            // abstract, so an unregistered top-level record always throws.
            if (type != null && type.IsSubclassOf(typeof(WeProto)) && !type.IsAbstract)
            {
                return GetNewObj(type);
            }
            throw new InvalidDataException("类型未注册..." + id);
        }

        static Type GetElementType(Type type)
        {
            if (type == null)
            {
                return typeof(object);
            }
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            // A single-argument generic such as List<int> gives int; other types, including
            // dictionaries, give object.
            if (type.IsGenericType && type.GetGenericArguments().Length == 1)
            {
                return type.GetGenericArguments()[0];
            }
            return typeof(object);
        }

        /// <summary>
        /// 值按字段类型转换后经索引器写入；转换不了时原值交给索引器(它会记录错误并保留旧值)
        /// </summary>
        static void SetFieldValue(WeProto we, WeField field, object value)
        {
            object newValue;
            try
            {
                newValue = ToType(value, field.aField.fieldType);
            }
            catch (Exception)
            {
                newValue = value;
            }
            we[field.index] = newValue;
        }

        static object ToType(object value, Type type)
        {
            // A value that already fits is returned as is, so a byte[] read for a byte[] field, or
            // a record read for a record field, is not copied.
            if (value == null || type == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            // An object[] from ReadValue becomes an array of the field's element type, with each
            // item converted recursively; {A, B} for a WeProto[] field becomes a WeProto[] of two.
            if (type.IsArray && value is IEnumerable)
            {
                var elemType = type.GetElementType();
                var list = new List<object>();
                foreach (var item in (IEnumerable)value)
                {
                    list.Add(item);
                }
                var arr = Array.CreateInstance(elemType, list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    arr.SetValue(ToType(list[i], elemType), i);
                }
                return arr;
            }
            // Concrete IList types such as List<int> are created empty and filled with converted
            // items; arrays were handled above.
            if (typeof(IList).IsAssignableFrom(type) && value is IEnumerable && !type.IsAbstract)
            {
                var elemType = GetElementType(type);
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IEnumerable)value)
                {
                    list.Add(ToType(item, elemType));
                }
                return list;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, value);
            }
            // Numeric and string values change type through Convert, so an int read for a long
            // field becomes a long. Values that fit no rule come back unchanged.
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(value, type);
            }
            return value;
        }
    }
}
