/*
 * Defines a protocol message type, identified by the four-part id (0, 0, 3, 45), holding a
 * connection-type byte, a player client and a UDP endpoint. New instances come from GetNewObj, and
 * ClearData0 routes through InitData to reset the three values and store them as the type's
 * defaults. GetWeFieldDic lazily creates static descriptors and per-instance field wrappers and
 * registers them under indices 566 to 568 and their names. The indexer and GetNewFieldObj read and
 * write the values by those same indices.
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
    ///指定服务器玩家
    ///</summary>
    [Serializable]
    [ATitle4(0, 0, 3, 45, "指定服务器玩家")]
    public class Req_SetServerPlayer : IIProtocol
    {
        /// <summary>
        /// Tag used in CLog.Ex messages from the indexer setter.
        /// </summary>
        private const string _tag = "Req_SetServerPlayer";

        /// <summary>
        /// Four-part type id for every instance; it repeats the numbers in the ATitle4 attribute
        /// and in GetTitle4, which must all stay the same.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 3, 45);
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public static readonly string m__TypeTag = "指定服务器玩家";
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Produces an empty instance of this type; nothing is copied from the current one.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Req_SetServerPlayer();
        }

        /// <summary>
        /// Clearing resets through InitData, so the byte becomes 0 and both object values become
        /// null.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        public void InitData()
        {
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            // Has to come before the defaults are written, since the static descriptors are only
            // created inside GetWeFieldDic and are null before the first call.
            GetWeFieldDic();
            {//注册__defaultValue
                // The defaults live on the static descriptors, so they are stored for the whole
                // type rather than for this instance alone.
                a_ee_connectType.__defaultValue = ee_connectType;
                a_playerClient.__defaultValue = playerClient;
                a_udpAddress.__defaultValue = udpAddress;
            }
        }

        /// <summary>
        /// No nested protocol objects are held, so the given dictionary is returned as is, or a new
        /// empty one when null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            dic = dic != null ? dic : new Dictionary<WeProto, int>();
            return dic;
        }

        /// <summary>
        /// Built on the first GetTitle4 call from that calling instance and reused for the whole
        /// type afterwards.
        /// </summary>
        private static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 0, 0, 3, 45, "指定服务器玩家");
            return _title4;
        }

        /// <summary>
        /// These descriptors are statics of this class, separate from those of other message types
        /// that use the same indices 566 to 568; the o__ wrappers are per instance.
        /// </summary>
        private static AField a_ee_connectType;
        private WeField o__ee_connectType;
        private static AField a_playerClient;
        private WeField o__playerClient;
        private static AField a_udpAddress;
        private WeField o__udpAddress;
        /// <summary>
        /// Returns the same index table on every later call; the first call fills both the index
        /// and the name tables.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // A non-empty table means this instance is already registered, so nothing below runs
            // again.
            if(__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            {//初始化AField
                // All three descriptors are created in one step, so checking the first for null is
                // enough.
                if(a_ee_connectType == null)
                {
                    a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.Base, EMatType.Base);
                    a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, EFieldWeType.WeProtoList, EMatType.Base);
                    a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.Object, typeof(System.Net.IPEndPoint), EBaseType.Object, typeof(System.Net.IPEndPoint), EBaseType.Object, EFieldWeType.Base, EMatType.Base);
                }
            }
            {//初始化WeField
                // Wrappers are made once per instance and tie each static descriptor to this
                // object.
                if(o__ee_connectType == null)
                {
                    o__ee_connectType = new WeField(this, a_ee_connectType);
                    o__playerClient = new WeField(this, a_playerClient);
                    o__udpAddress = new WeField(this, a_udpAddress);
                }
            }
            {//注册WeField
                // The index keys must agree with the cases in the indexer and GetNewFieldObj, and
                // the name keys with the descriptor names.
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
            // Called first so the descriptors exist before their tableShow is checked.
            GetWeFieldDic();
            // Done once per type: each value gets a number-input display with bounds "0" and
            // "100", whatever its type.
            if(a_ee_connectType.tableShow == null)
            {
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.NumberInput, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.NumberInput, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.NumberInput, "0", "100");
            }
        }

        /// <summary>
        /// Reads and writes values by index; reading an index with no case returns the boxed int 0.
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
                    // The fallback 0 is an int, not null, and not the byte type stored at 566.
                    default:
                        return 0;
                }
            }
            set {
                bool debug = false;
                WeField f = null;
                try
                {
                	// Writes to an index with no case are ignored without any log.
                	switch(fieldIndex)
                    {
                        case 566:
                            // Convert.ToByte turns 12.0 or "12" into 12; a value above 255 or
                            // below 0 throws, is logged, and leaves the old byte.
                            ee_connectType = Convert.ToByte(value);
                            break;
                        case 567:
                            // Casting null stores null; any other type throws
                            // InvalidCastException, which is logged below.
                            playerClient = (IPlayerClient)value;
                            break;
                        case 568:
                            udpAddress = (System.Net.IPEndPoint)value;
                            break;
                    }
    			}
    			catch(Exception ex)
    			{
    			    // The exception is logged with a stack trace and swallowed, so callers do not
    			    // see the failure.
    			    System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                    // Uses the registered WeField in the message when there is one, else the bare
                    // index.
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
        /// Hands back the value currently stored for the index rather than building a new object;
        /// len1 and len2 play no part, and unknown indices yield 0.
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
