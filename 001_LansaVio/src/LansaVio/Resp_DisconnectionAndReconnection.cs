/*
 * Defines a protocol message type, identified by the four-part id (0, 0, 3, 36), holding a
 * connection-type byte, a player client and a UDP endpoint. GetNewObj supplies blank instances,
 * and ClearData0 runs InitData, which resets the three values and saves them as type-wide
 * defaults. GetWeFieldDic creates the static descriptors on first use and the per-instance
 * wrappers, then registers them by index 566 to 568 and by name. The indexer and GetNewFieldObj
 * access the values through those same indices.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;
using LansaVio;
using CCNetClientEx;

namespace LansaVio
{
    ///<summary>
    ///断线重连Resp
    ///</summary>
    [Serializable]
    [ATitle4(0, 0, 3, 36, "断线重连Resp")]
    public class Resp_DisconnectionAndReconnection : IIProtocol
    {
        /// <summary>
        /// Tag attached to CLog.Ex entries from the indexer setter.
        /// </summary>
        private const string _tag = "Resp_DisconnectionAndReconnection";

        /// <summary>
        /// Four-part type id shared by all instances; the same numbers appear in the ATitle4
        /// attribute and in GetTitle4 and must stay in step.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 3, 36);
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public static readonly string m__TypeTag = "断线重连Resp";
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Returns a fresh, empty instance of this type; nothing is copied from this one.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Resp_DisconnectionAndReconnection();
        }

        /// <summary>
        /// Clearing reinitialises: the byte goes to 0 and both object values to null.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Resets the values first so the descriptors can record them as defaults below.
        /// </summary>
        public void InitData()
        {
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            // Must precede the default assignments, because the static descriptors are null until
            // GetWeFieldDic first runs for this type.
            GetWeFieldDic();
            {//注册__defaultValue
                // Because the descriptors are static, these defaults are stored once for the type,
                // not per instance.
                a_ee_connectType.__defaultValue = ee_connectType;
                a_playerClient.__defaultValue = playerClient;
                a_udpAddress.__defaultValue = udpAddress;
            }
        }

        /// <summary>
        /// With no nested protocol objects, a passed dictionary is returned untouched and null
        /// yields a new empty one.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            dic = dic != null ? dic : new Dictionary<WeProto, int>();
            return dic;
        }

        /// <summary>
        /// Filled on the first GetTitle4 call using that instance, then reused by every instance of
        /// the type.
        /// </summary>
        private static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 0, 0, 3, 36, "断线重连Resp");
            return _title4;
        }

        /// <summary>
        /// These a_ descriptors are statics of this class, apart from those of other types that
        /// reuse indices 566 to 568; the o__ wrappers are per instance.
        /// </summary>
        private static AField a_ee_connectType;
        private WeField o__ee_connectType;
        private static AField a_playerClient;
        private WeField o__playerClient;
        private static AField a_udpAddress;
        private WeField o__udpAddress;
        /// <summary>
        /// Registers each value under its index and its name; later calls on the same instance just
        /// return the filled index table.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // An already filled table ends the method here, so registration happens once per
            // instance.
            if(__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            {//初始化AField
                // The three descriptors are created in one step, so testing the first is enough.
                if(a_ee_connectType == null)
                {
                    a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.Base, EMatType.Base);
                    a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, EFieldWeType.WeProtoList, EMatType.Base);
                    a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.Object, typeof(System.Net.IPEndPoint), EBaseType.Object, typeof(System.Net.IPEndPoint), EBaseType.Object, EFieldWeType.Base, EMatType.Base);
                }
            }
            {//初始化WeField
                // Wrappers are created once per instance, each bound to this object and its static
                // descriptor.
                if(o__ee_connectType == null)
                {
                    o__ee_connectType = new WeField(this, a_ee_connectType);
                    o__playerClient = new WeField(this, a_playerClient);
                    o__udpAddress = new WeField(this, a_udpAddress);
                }
            }
            {//注册WeField
                // The index keys must match the cases in the indexer and GetNewFieldObj, and the
                // name keys the descriptor names.
                __fieldIndex_fieldDic[566] = o__ee_connectType;
                __fieldIndex_fieldDic[567] = o__playerClient;
                __fieldIndex_fieldDic[568] = o__udpAddress;
                __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
                __fieldName_fieldDic["playerClient"] = o__playerClient;
                __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            }
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// 获取表格显示数据，来自[]特性
        /// </summary>
        public override void GetTableShowData()
        {
            // Guarantees the descriptors exist before tableShow is checked on them.
            GetWeFieldDic();
            // Display settings are set once per type: number inputs bounded by "0" and "100" for
            // all three values, whatever their type.
            if(a_ee_connectType.tableShow == null)
            {
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.NumberInput, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.NumberInput, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.NumberInput, "0", "100");
            }
        }

        /// <summary>
        /// Index-based access to the three values; unknown indices read as a boxed int 0.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get {
                switch(fieldIndex)
                {

                    case 566:
                        return ee_connectType;
                    case 567:
                        return playerClient;
                    case 568:
                        return udpAddress;
                    // The fallback is an int 0, not null, and not the byte type stored at 566.
                    default:
                        return 0;
                }
            }
            set {
                bool debug = false;
                WeField f = null;
                try
                {
                	// An index without a case is skipped with no assignment and no log.
                	switch(fieldIndex)
                    {
                        case 566:
                            // Convert.ToByte takes convertible input such as "9" or 9.0; 256 or -1
                            // throws, is logged, and the byte keeps its old value.
                            ee_connectType = Convert.ToByte(value);
                            break;
                        case 567:
                            // A cast rather than a conversion: null is stored, any other type
                            // throws InvalidCastException.
                            playerClient = (IPlayerClient)value;
                            break;
                        case 568:
                            udpAddress = (System.Net.IPEndPoint)value;
                            break;
                    }
    			}
    			catch(Exception ex)
    			{
    			    // The exception is logged with a stack trace and not rethrown, so the caller
    			    // cannot tell the set failed.
    			    System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                    // The log shows the registered WeField when the index is known, else just the
                    // raw index.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField field = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), ex, stackTrace);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, stackTrace);
                    }
    			}
            }
        }

        /// <summary>
        /// Gives back the value currently held at the index, not a new object; len1 and len2 are
        /// unused and unknown indices return 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch(fieldIndex)
            {

                case 566:
                    return ee_connectType;
                case 567:
                    return playerClient;
                case 568:
                    return udpAddress;
                default:
                    return 0;
            }
        }
    }
}
