/*
 * Base class for data records. Each instance holds field tables looked up by index and by name,
 * indexers that subclasses override to read and write field values, and hooks called around
 * serialization. Two static registries map a type Id and a runtime type to a prototype instance,
 * and new records are made by calling GetNewObj on a prototype. CopyTo copies field values by
 * index between records and can optionally clone sub-records and arrays. During that copy, a map
 * of already copied records keeps shared and cyclic references shared in the result.
 */
using System;
using System.Collections.Generic;

namespace CSUtils.WeProtoCore
{
    /// <summary>
    /// 数据记录/消息的基类
    /// 字段表(按索引、按名)、索引器读写、默认值；构造时 Clear → ClearData0 初始化字段
    /// 类型注册表(Id → 原型)；对象拷贝；二进制与字符串序列化(见 WeProto.Byte.cs / WeProto.String.cs)
    /// </summary>
    [Serializable]
    public abstract partial class WeProto
    {
        const string _tag = "WeProto";

        /// <summary>
        /// 字段表，由子类 GetWeFieldDic 填一次
        /// </summary>
        protected Dictionary<int, WeField> __fieldIndex_fieldDic = new Dictionary<int, WeField>();
        /// <summary>
        /// Name-to-field table: the string serializer writes fields under these names and falls
        /// back to the index when a field is not listed here.
        /// </summary>
        protected Dictionary<string, WeField> __fieldName_fieldDic = new Dictionary<string, WeField>();

        /// <summary>
        /// 类型Id的前两段(1, eClassType, nEssenceClassType, id)
        /// </summary>
        protected const int eClassType_base = 1;
        protected const int essenceClassType_base = 1;

        /// <summary>
        /// Keyed by each prototype's m__typeId, so registering another prototype with the same Id
        /// replaces the earlier one.
        /// </summary>
        static Dictionary<CInt4, WeProto> s_typeId_protoDic = new Dictionary<CInt4, WeProto>();
        /// <summary>
        /// Keyed by runtime type, so GetNewObj(Type) can reuse a prototype without going through a
        /// type Id.
        /// </summary>
        static Dictionary<Type, WeProto> s_type_protoDic = new Dictionary<Type, WeProto>();

        /// <summary>
        /// 框架自带的记录类型(CWeArr)先注册
        /// </summary>
        static WeProto()
        {
            // This runs once before WeProto is first used, so CWeArr is in both registries before
            // any lookup.
            RegisterWeProtoType(0, 0, 0, 0, new CWeArr(), CWeArr.m__TypeTag, null, null);
        }

        protected WeProto()
        {
            // Clear runs inside the base constructor, so an override of ClearData or ClearData0
            // executes after the subclass's field initializers but before its constructor body.
            Clear();
        }

        /// <summary>
        /// 序列化编号：打包工具按次序给每个记录编的号(Editor_TxtDataToByte 从100起)
        /// </summary>
        public int serializableId { get; private set; }

        public void SetSerializableId(int id)
        {
            serializableId = id;
        }

        public virtual CInt4 m__typeId
        {
            // Records that do not override this all share CInt4.zero as their Id, and therefore
            // share one registry slot.
            get { return CInt4.zero; }
        }

        public virtual string m__typeTag
        {
            get { return GetType().Name; }
        }

        public virtual WeProto GetNewObj()
        {
            // The runtime type needs a public parameterless constructor; without one, Activator
            // throws MissingMethodException.
            return (WeProto)Activator.CreateInstance(GetType());
        }

        /// <summary>
        /// 字段回到初始值
        /// </summary>
        public void Clear()
        {
            ClearData();
        }

        protected virtual void ClearData()
        {
            ClearData0();
        }

        protected virtual void ClearData0()
        {
        }

        public virtual Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }

        public virtual ATitle4 GetTitle4()
        {
            return null;
        }

        public virtual Dictionary<int, WeField> GetWeFieldDic()
        {
            return __fieldIndex_fieldDic;
        }

        public virtual void GetTableShowData()
        {
        }

        public virtual object this[int fieldIndex]
        {
            // The base indexer reads 0 and discards writes; subclasses override it to reach their
            // real fields.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// 按字段名读写；没有这个字段时读得 null，写入被忽略并写日志
        /// </summary>
        public object this[string fieldName]
        {
            get
            {
                var field = GetWeField(fieldName);
                return field == null ? null : field.value;
            }
            set
            {
                var field = GetWeField(fieldName);
                if (field == null)
                {
                    CLog.E(_tag, "没有字段......" + fieldName + "...." + this);
                    return;
                }
                field.value = value;
            }
        }

        /// <summary>
        /// 按字段名取字段；没有返回 null
        /// </summary>
        public WeField GetWeField(string fieldName)
        {
            // GetWeFieldDic is called first so that a subclass can fill the tables. A null name
            // returns null here instead of reaching TryGetValue, which throws on a null key.
            GetWeFieldDic();
            WeField field;
            if (fieldName == null || !__fieldName_fieldDic.TryGetValue(fieldName, out field))
            {
                return null;
            }
            return field;
        }

        /// <summary>
        /// 所有字段，按索引排序
        /// </summary>
        public WeField[] GetAFieldArr()
        {
            var list = new List<WeField>(GetWeFieldDic().Values);
            // Fields are sorted by index; for example, fields with indices 3, 1 and 2 come back as
            // 1, 2, 3.
            list.Sort((x, y) => x.index.CompareTo(y.index));
            return list.ToArray();
        }

        /// <summary>
        /// 新建同类型对象并深拷贝所有字段
        /// </summary>
        public object CloneAndCopy()
        {
            var obj = GetNewObj();
            // This is a deep copy with logging of skipped fields turned off.
            CopyTo(obj, true, false, "CloneAndCopy");
            return obj;
        }

        public virtual object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            return 0;
        }

        /// <summary>
        /// 序列化前调用
        /// </summary>
        public virtual void SerializeData()
        {
        }

        /// <summary>
        /// 反序列化后调用
        /// </summary>
        public virtual void DeSerializationData()
        {
        }

        public override string ToString()
        {
            return m__typeTag + "[" + m__typeId + "]";
        }

        //---------------------------注册表---------------------------

        /// <summary>
        /// 注册类型：以对象自己的 m__typeId 为键，后注册的覆盖先注册的
        /// </summary>
        public static void RegisterWeProtoType(int a, int b, int c, int d, WeProto weObj, string tag, Func<object> linkObj, Func<object> linkObj2)
        {
            s_typeId_protoDic[weObj.m__typeId] = weObj;
            s_type_protoDic[weObj.GetType()] = weObj;
        }

        /// <summary>
        /// 按类型Id取对象：isNewObj=true 新建一个，false 返回注册的原型；未注册返回null
        /// </summary>
        public static WeProto GetWeProtoObj(CInt4 typeId, bool isNewObj = true)
        {
            WeProto proto;
            // The null check comes first because Dictionary.TryGetValue throws on a null key.
            if (typeId == null || !s_typeId_protoDic.TryGetValue(typeId, out proto))
            {
                CLog.E(_tag, "类型未注册......" + typeId);
                return null;
            }
            // With isNewObj false, the registered prototype instance itself is returned, the same
            // object on every call.
            return isNewObj ? proto.GetNewObj() : proto;
        }

        /// <summary>
        /// 按类型新建对象：注册过的用原型新建；不是可新建的记录类型(数组、抽象类、非记录)返回null
        /// </summary>
        public static WeProto GetNewObj(Type type)
        {
            WeProto proto;
            if (s_type_protoDic.TryGetValue(type, out proto))
            {
                return proto.GetNewObj();
            }
            // Unregistered types are built directly only if they are concrete WeProto subclasses;
            // arrays, abstract classes and other types yield null.
            if (type == null || !type.IsSubclassOf(typeof(WeProto)) || type.IsAbstract)
            {
                return null;
            }
            return (WeProto)Activator.CreateInstance(type);
        }

        //---------------------------拷贝---------------------------

        /// <summary>
        /// 按字段索引把值拷到 target（target 没有的字段跳过）
        /// isDeep: 子对象和数组也复制一份；isLog: 跳过的字段写日志
        /// </summary>
        public void CopyTo(WeProto target, bool isDeep, bool isLog, string logTag)
        {
            CopyTo(target, isDeep, isLog, logTag, new Dictionary<WeProto, WeProto>());
        }

        void CopyTo(WeProto target, bool isDeep, bool isLog, string logTag, Dictionary<WeProto, WeProto> copied)
        {
            // This record is mapped to its target before any field is copied. As a result, a cycle
            // such as A.child = B, B.parent = A sets the parent of B's copy to A's copy instead of
            // recursing forever.
            copied[this] = target;
            var targetDic = target.GetWeFieldDic();
            foreach (var kv in GetWeFieldDic())
            {
                // Fields are matched by index only, so a target without that index is skipped.
                if (!targetDic.ContainsKey(kv.Key))
                {
                    if (isLog)
                    {
                        CLog.E(_tag, logTag + "..目标没有字段...." + kv.Value + "...." + target);
                    }
                    continue;
                }
                var value = this[kv.Key];
                // A shallow copy assigns the very same sub-record and array instances to the
                // target.
                target[kv.Key] = isDeep ? CloneValue(value, copied) : value;
            }
        }

        static object CloneValue(object value, Dictionary<WeProto, WeProto> copied)
        {
            var we = value as WeProto;
            if (we != null)
            {
                WeProto clone;
                // A sub-record already met during this copy reuses its clone, so two fields that
                // point at one record still point at one clone.
                if (!copied.TryGetValue(we, out clone))
                {
                    clone = we.GetNewObj();
                    we.CopyTo(clone, true, false, "", copied);
                }
                return clone;
            }
            var arr = value as Array;
            if (arr != null)
            {
                // Arrays are rebuilt with the same element type and each element is cloned in
                // turn; for example, a WeProto[] gets new records, and an int[] gets a new array
                // with equal values.
                var newArr = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    newArr.SetValue(CloneValue(arr.GetValue(i), copied), i);
                }
                return newArr;
            }
            // Other values are returned unchanged, so reference types other than records and
            // arrays stay shared between the source and the copy.
            return value;
        }
    }
}
