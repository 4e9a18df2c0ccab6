/*
 * Keeps a static registry of protocol prototypes keyed by their CInt4 type id, and turns
 * serialized bytes into fresh protocol objects. RegisterWeProtoType records a prototype under its
 * own type id, along with its link object and a reverse Type-to-id entry. GetWeProtoObj looks an
 * id up and returns either a new instance from the prototype or the prototype itself.
 * DeSerializationByte decodes bytes, keeps the first element when the payload is a list, and
 * copies its data into a new instance obtained through GetWeProtoObj. Registration has to happen
 * before any lookup or decode: with an empty registry every lookup logs and returns null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LansaVio;
using CSUtils.WeProtoCore;
namespace CSUtils
{
    public static class ILWeProtoUtils
    {
        const string _tag = "WeProtoUtils";
        /// <summary>
        /// Maps each type id to its registered prototype; registering the same id again replaces
        /// the earlier prototype.
        /// </summary>
        static Dictionary<CInt4, IIProtocol> m_onlyType_WeProtoDic;//同一项目同一个类型的协议id是一样的

        /// <summary>
        /// Reverse lookup from a prototype's runtime Type to its id, filled in the same call that
        /// fills the other two dictionaries.
        /// </summary>
        static Dictionary<Type, CInt4> m_type_int4Dic;//协议对应数据
        /// <summary>
        /// One link object per type id; of the registration arguments, only linkObj is kept here,
        /// and tag and linkObj2 are not stored.
        /// </summary>
        static Dictionary<CInt4, object> m_onlyType_linkObjDic;
        /// <summary>
        /// Runs once before the first use of the class, so lookups made before any registration see
        /// empty dictionaries rather than null ones.
        /// </summary>
        static ILWeProtoUtils()
        {
            m_onlyType_WeProtoDic = new Dictionary<CInt4, IIProtocol>();
            m_type_int4Dic = new Dictionary<Type, CInt4>();
            m_onlyType_linkObjDic = new Dictionary<CInt4, object>();

            CLog.i(_tag, "static...new()");

            Init();
        }

        public static void Init()
        {
        }
        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="int1">Int1</param>
        /// <param name="int2">Int2</param>
        /// <param name="int3">Int3</param>
        /// <param name="int4">Int4</param>
        /// <param name="weObj">注册对象</param>
        /// <param name="tag">标识</param>
        /// <param name="linkObj">关联对象</param>
        /// <param name="linkObj2">关联对象2</param>
        public static void RegisterWeProtoType(int int1, int int2, int int3, int int4, WeProto weObj, string tag, object linkObj, object linkObj2)
        {
            // Registration goes ahead only when the runtime type derives from IIProtocol;
            // otherwise the call returns without logging and nothing is recorded.
            bool isWe = weObj.GetType().IsSubclassOf(typeof(IIProtocol));

            if (!isWe)
                return;
            IIProtocol wept = ((object)weObj) as IIProtocol;

            // The key is the object's own m__typeId, not a value built from int1, int2, int3 and int4.
            CInt4 _type = weObj.m__typeId;
            Type _objType = weObj.GetType();
            m_onlyType_WeProtoDic[(_type)] = wept;

            m_onlyType_linkObjDic[_type] = linkObj;

            m_type_int4Dic[_objType] = _type;
            if (isWe)
            {
                IIProtocol pt = ((object)weObj) as IIProtocol;
                if (pt == null)
                {
                    CLog.Ex(_tag, "类型转换失败......pt==null............" + weObj.GetType().FullName + "..");
                }
            }
        }

        /// <summary>
        /// Logs and returns null for a null id, an empty registry or an unknown id. isServ does not
        /// affect the lookup; it is only passed on in the fallback call.
        /// </summary>
        public static IIProtocol GetWeProtoObj(bool isServ, CInt4 onlyType, bool isNewObj = true)
        {
            if (CInt4_Extend.isNull(onlyType))
            {
                CLog.Ex(_tag, string.Format("无法获取we类型......{0}", onlyType));
                return null;
            }

            long t1 = m_onlyType_WeProtoDic.Count;
            if (t1 == 0)
            {
                CLog.Ex(_tag, string.Format("无法获取we类型...fixWe注册表==null....{0}...Count={1}", onlyType, m_onlyType_WeProtoDic.Count));
                return null;
            }

            if (!m_onlyType_WeProtoDic.ContainsKey(onlyType))
            {
                // An unregistered id equal to exactly this value is retried once as the second id,
                // with the same isServ and isNewObj.
                if (onlyType == CInt4.Get(10, 10, 11, 27))
                {
                    return GetWeProtoObj(isServ, CInt4.Get(10, 10, 12, 27), isNewObj);
                }///兼容/
                CLog.Ee(_tag, string.Format("We注册表.不存在dataType......{0}.....Count={1}....{2}...ThreadId={3}", onlyType, m_onlyType_WeProtoDic.Count, m_onlyType_WeProtoDic.GetHashCode(), Thread.CurrentThread.ManagedThreadId));
                // Dumps every registered key and value so a missing id can be compared against
                // what was actually registered.
                int i = 0;
                foreach (var vv in m_onlyType_WeProtoDic)
                {
                    CLog.E(_tag, string.Format("We注册表....{0}.......Key={1}.....Value={2}", i, vv.Key, vv.Value));
                    i++;
                }

                return null;
            }


            var p1 = m_onlyType_WeProtoDic.ContainsKey(onlyType);
            if (!p1)
            {
                CLog.Ex(_tag, string.Format("We注册表.....{0}==null", onlyType));
                return null;
            }
            // True gives a separate instance that callers can fill; false returns the registered
            // prototype object itself, which every caller then shares.
            if (isNewObj)
            {
                WeProto p = m_onlyType_WeProtoDic[onlyType].GetNewObj();
                var po = ((object)p) as IIProtocol;

                return po;
            }
            else
                return m_onlyType_WeProtoDic[onlyType];
        }


        /// <summary>
        /// Logging the thread id with the dictionary's hash code lets log lines from different
        /// threads show whether they see the same registry instance.
        /// </summary>
        public static void ShowLog()
        {
            string logText = string.Format("显示log..m_onlyType_WeProtoDic...ThreadId={0}.......Count={1}.....{2}", Thread.CurrentThread.ManagedThreadId, m_onlyType_WeProtoDic.Count, m_onlyType_WeProtoDic.GetHashCode());
            CLog.E(_tag, logText);
        }



        /// <summary>
        /// 返回的是最初的copy类型
        /// </summary>
        public static IIProtocol DeSerializationByte(byte[] bytes, bool isServ)
        {
            object data = WeProto.DeSerializationByte(bytes, out bool isList);
            if (data == null)
            {
                CLog.Ee(_tag, "DeSerializationByte...数据解析失败...");
                return null;
            }

            // Only the first element of a list payload is used; the remaining items are dropped.
            if (isList)
            {
                var objList = data as System.Collections.IEnumerable;
                System.Collections.IEnumerator ie = objList.GetEnumerator();
                while (ie.MoveNext())
                {
                    data = ie.Current;
                    break;
                }
            }
            WeProto p = data as WeProto;
            // The decoded object's own type id selects the prototype, and the true argument asks
            // for a new instance rather than the shared prototype.
            var pt = GetWeProtoObj(isServ, p.m__typeId, true);
            if (pt == null)
                return null;

            // Copies the decoded data into the new instance; the text passed along names both type
            // tags.
            p.CopyTo(pt, true, true, "消息数据.对象拷贝...." + p.m__typeTag + "...." + pt.m__typeTag + ".");


            return pt;
        }
    }
}
