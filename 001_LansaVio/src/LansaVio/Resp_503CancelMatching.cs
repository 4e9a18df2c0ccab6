/*
 * Defines a protocol message type, identified by the four-part id (0, 0, 3, 22), that carries a
 * state byte, a room id and a room start countdown alongside a connection-type byte, a player
 * client and a UDP endpoint. The first three are public fields declared here with AField
 * attributes under indices 11, 13 and 16; the other three use indices 566, 567 and 568. GetNewObj
 * gives blank instances, and ClearData0 goes through InitData to zero all six values and store
 * those as defaults. GetWeFieldDic registers every value by index and by name, and the indexer,
 * GetNewFieldObj and GetTableShowData all use that same index set.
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
    ///取消匹配Resp
    ///</summary>
    [Serializable]
    [ATitle4(0, 0, 3, 22, "取消匹配Resp")]
    public class Resp_503CancelMatching : IIProtocol
    {
        /// <summary>
        /// Tag passed to CLog.Ex when a value cannot be set through the indexer.
        /// </summary>
        private const string _tag = "Resp_503CancelMatching";

        /// <summary>
        /// Type id shared by all instances; it must stay equal to the numbers in the ATitle4
        /// attribute and in GetTitle4.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 3, 22);
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public static readonly string m__TypeTag = "取消匹配Resp";
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Creates a blank instance of this type; no values are copied across.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Resp_503CancelMatching();
        }

        /// <summary>
        /// Clearing is a full reinitialise of all six values.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Resets the three numeric fields declared here to 0 along with the other three values,
        /// then records those as defaults.
        /// </summary>
        public void InitData()
        {
            o_state = 0;
            o_roomId = 0;
            o_roomStartCountdown = 0;
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            // Needed before the default registration, because the static descriptors stay null
            // until GetWeFieldDic runs for the first time on this type.
            GetWeFieldDic();
            {//注册__defaultValue
                // Defaults are written to the static descriptors and so apply to the whole type.
                a_o_state.__defaultValue = o_state;
                a_o_roomId.__defaultValue = o_roomId;
                a_o_roomStartCountdown.__defaultValue = o_roomStartCountdown;
                a_ee_connectType.__defaultValue = ee_connectType;
                a_playerClient.__defaultValue = playerClient;
                a_udpAddress.__defaultValue = udpAddress;
            }
        }

        /// <summary>
        /// None of the six values are nested protocol objects, so the dictionary is returned
        /// unchanged, or newly created and empty when null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            dic = dic != null ? dic : new Dictionary<WeProto, int>();
            return dic;
        }

        /// <summary>
        /// Type-wide cache, built from the first instance that calls GetTitle4 and then returned to
        /// every caller.
        /// </summary>
        private static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 0, 0, 3, 22, "取消匹配Resp");
            return _title4;
        }

        /// <summary>
        /// The attribute's first argument, 11, is the same index used for o_state in GetWeFieldDic,
        /// the indexer and GetNewFieldObj.
        /// </summary>
        [AField(11, "", "", 10)]
        public byte o_state;
        /// <summary>
        /// The a_ descriptors are static and shared by the type; the o__ wrappers belong to one
        /// instance.
        /// </summary>
        private static AField a_o_state;
        private WeField o__o_state;
        /// <summary>
        /// Index 13 here matches the room id entries in the index table, the indexer and
        /// GetNewFieldObj.
        /// </summary>
        [AField(13, "", "", 10)]
        public short o_roomId;
        private static AField a_o_roomId;
        private WeField o__o_roomId;
        /// <summary>
        /// Index 16 here matches the countdown entries elsewhere in the class.
        /// </summary>
        [AField(16, "", "", 10)]
        public short o_roomStartCountdown;
        private static AField a_o_roomStartCountdown;
        private WeField o__o_roomStartCountdown;
        /// <summary>
        /// Descriptors for the connection type, player client and endpoint use the same indices 566
        /// to 568 as other message types, but they are this class's own statics.
        /// </summary>
        private static AField a_ee_connectType;
        private WeField o__ee_connectType;
        private static AField a_playerClient;
        private WeField o__playerClient;
        private static AField a_udpAddress;
        private WeField o__udpAddress;
        /// <summary>
        /// Builds the descriptors once per type and the wrappers once per instance, then registers
        /// all six under both index and name.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // A non-empty table means this instance has already registered, so it returns at once.
            if(__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            {//初始化AField
                // The six descriptors are always created together in this block, so one null test
                // on the first covers them all.
                if(a_o_state == null)
                {
                    // The two short values below are described as EBaseType.Short, matching the
                    // Convert.ToInt16 used in the setter.
                    a_o_state = new AField(11, "o_state", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.Base, EMatType.Base);
                    a_o_roomId = new AField(13, "o_roomId", "", "", typeof(short), EBaseType.Short, typeof(short), EBaseType.Short, typeof(short), EBaseType.Short, EFieldWeType.Base, EMatType.Base);
                    a_o_roomStartCountdown = new AField(16, "o_roomStartCountdown", "", "", typeof(short), EBaseType.Short, typeof(short), EBaseType.Short, typeof(short), EBaseType.Short, EFieldWeType.Base, EMatType.Base);
                    a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.Base, EMatType.Base);
                    a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, EFieldWeType.WeProtoList, EMatType.Base);
                    a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.Object, typeof(System.Net.IPEndPoint), EBaseType.Object, typeof(System.Net.IPEndPoint), EBaseType.Object, EFieldWeType.Base, EMatType.Base);
                }
            }
            {//初始化WeField
                // Wrappers bind each static descriptor to this instance; one null check covers all
                // six.
                if(o__o_state == null)
                {
                    o__o_state = new WeField(this, a_o_state);
                    o__o_roomId = new WeField(this, a_o_roomId);
                    o__o_roomStartCountdown = new WeField(this, a_o_roomStartCountdown);
                    o__ee_connectType = new WeField(this, a_ee_connectType);
                    o__playerClient = new WeField(this, a_playerClient);
                    o__udpAddress = new WeField(this, a_udpAddress);
                }
            }
            {//注册WeField
                // Index keys 11, 13, 16 and 566 to 568 must match the cases in the indexer and
                // GetNewFieldObj, and the name keys must match the descriptor names.
                __fieldIndex_fieldDic[11] = o__o_state;
                __fieldIndex_fieldDic[13] = o__o_roomId;
                __fieldIndex_fieldDic[16] = o__o_roomStartCountdown;
                __fieldIndex_fieldDic[566] = o__ee_connectType;
                __fieldIndex_fieldDic[567] = o__playerClient;
                __fieldIndex_fieldDic[568] = o__udpAddress;
                __fieldName_fieldDic["o_state"] = o__o_state;
                __fieldName_fieldDic["o_roomId"] = o__o_roomId;
                __fieldName_fieldDic["o_roomStartCountdown"] = o__o_roomStartCountdown;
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
            // Makes sure the descriptors exist before tableShow is read from them.
            GetWeFieldDic();
            // Runs once per type: all six values get a number-input display with bounds "0" and
            // "100", including the object-typed player client and endpoint.
            if(a_o_state.tableShow == null)
            {
                a_o_state.tableShow = new ATableShow(a_o_state, EFieldShowType.NumberInput, "0", "100");
                a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.NumberInput, "0", "100");
                a_o_roomStartCountdown.tableShow = new ATableShow(a_o_roomStartCountdown, EFieldShowType.NumberInput, "0", "100");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.NumberInput, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.NumberInput, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.NumberInput, "0", "100");
            }
        }

        /// <summary>
        /// Reads and writes the six values by index; an unknown index reads as the boxed int 0.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get {
                switch(fieldIndex)
                {
                    case 11:
                        return o_state;
                    case 13:
                        return o_roomId;
                    case 16:
                        return o_roomStartCountdown;
                    case 566:
                        return ee_connectType;
                    case 567:
                        return playerClient;
                    case 568:
                        return udpAddress;
                    // The fallback is an int 0, not null, and differs in type from the byte and
                    // short values returned for known indices.
                    default:
                        return 0;
                }
            }
            set {
                bool debug = false;
                WeField f = null;
                try
                {
                	// A set to an index with no case does nothing and is not logged.
                	switch(fieldIndex)
                    {
                        case 11:
                            // Convert.ToByte accepts convertible input such as "3" or 3.0; 256
                            // throws OverflowException and o_state keeps its old value.
                            o_state = Convert.ToByte(value);
                            break;
                        case 13:
                            // Convert.ToInt16 rounds a fractional double to the nearest even whole
                            // number, so 2.5 becomes 2 and 3.6 becomes 4; 40000 is out of range
                            // and throws.
                            o_roomId = Convert.ToInt16(value);
                            break;
                        case 16:
                            // Same conversion as the room id: a countdown of 40000 overflows and
                            // leaves the old value; -5 is accepted because short is signed.
                            o_roomStartCountdown = Convert.ToInt16(value);
                            break;
                        case 566:
                            // Same byte conversion as o_state, so 300 throws and is logged.
                            ee_connectType = Convert.ToByte(value);
                            break;
                        case 567:
                            // A cast, not a conversion: null is stored as null and any other type
                            // throws InvalidCastException.
                            playerClient = (IPlayerClient)value;
                            break;
                        case 568:
                            // Same cast rule: null is accepted, while a string such as an address
                            // text throws rather than being parsed.
                            udpAddress = (System.Net.IPEndPoint)value;
                            break;
                    }
    			}
    			catch(Exception ex)
    			{
    			    // Every failure is logged with a stack trace and swallowed, so the caller
    			    // cannot tell the set failed.
    			    System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                    // The message shows the registered WeField if this instance has one for the
                    // index, otherwise the raw index.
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
        /// Returns the value currently held at the index rather than a new object; len1 and len2
        /// are ignored and unknown indices give 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch(fieldIndex)
            {
                case 11:
                    return o_state;
                case 13:
                    return o_roomId;
                case 16:
                    return o_roomStartCountdown;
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
