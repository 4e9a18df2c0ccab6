/*
 * Defines a serializable WeProto message that carries a list of target player ids, an origin
 * player id, a message type string and a serialized inner message in bytes. It also uses three
 * connection members inherited from the base class. Field metadata lives in static AField
 * descriptors shared by every instance, and each instance wraps them in its own WeField objects.
 * GetWeFieldDic builds both lazily and registers them by numeric index and by name. InitData
 * depends on that call having run, and the indexer lets generic code read or write fields by the
 * same indices. GetSubMsg turns the payload bytes back into a nested message.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSUtils.WeProtoCore;
namespace LansaVio
{
    /// <summary>
    /// Type id 0,0,1,8 appears in this attribute, in m__TypeId and in GetTitle4, so a change to it
    /// must be made in all three places.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 1, 8, "消息转发", null, null, null, 1, default(EFileType))]
    public class Dto_Forwarding : IIProtocol
    {
        const string _tag = "Dto_Forwarding";
        /// <summary>
        /// Returned by the m__typeId override, so every instance reports the same id.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 8);
        public static readonly string m__TypeTag = "消息转发";
        /// <summary>
        /// Index 30 must match the AField built in GetWeFieldDic, the dictionary keys, the indexer
        /// cases and GetNewFieldObj. InitData starts this field as an empty array rather than null.
        /// </summary>
        [AField(30, "目标玩家s", "", EFieldMlType.WO)]
        public string[] o_taegetPlayerIds;
        [AField(31, "源玩家", "", EFieldMlType.WO)]
        public string o_originPlayerId;
        [AField(34, "源玩家", "", EFieldMlType.WO)]
        public string msgType;
        /// <summary>
        /// Holds the serialized inner message that GetSubMsg deserializes. InitData leaves it null.
        /// </summary>
        [AField(36, "", "", EFieldMlType.WO)]
        public byte[] bytes;

        public override CInt4 m__typeId
        {
            get
            {
                return m__TypeId;
            }
        }
        public override string m__typeTag
        {
            get
            {
                return m__TypeTag;
            }
        }

        public override WeProto GetNewObj()
        {
            return new Dto_Forwarding();
        }

        /// <summary>
        /// Base-class clearing hook. It delegates to InitData, so a cleared object and a freshly
        /// initialized one hold the same values.
        /// </summary>
        protected override void ClearData0()
        {
            this.InitData();
        }

        /// <summary>
        /// Resets all seven members, including the three inherited ones, and then records each
        /// reset value as its descriptor's default. The GetWeFieldDic call must come before the
        /// __defaultValue writes, because on first use of this type the static a_ descriptors are
        /// still null and those writes would throw NullReferenceException.
        /// </summary>
        public void InitData()
        {
            this.o_taegetPlayerIds = new string[0];
            this.o_originPlayerId = "";
            this.msgType = "";
            this.bytes = null;
            this.ee_connectType = 0;
            this.playerClient = null;
            this.udpAddress = null;

            this.GetWeFieldDic();

            a_o_taegetPlayerIds.__defaultValue = o_taegetPlayerIds;
            a_o_originPlayerId.__defaultValue = o_originPlayerId;
            a_msgType.__defaultValue = msgType;
            a_bytes.__defaultValue = bytes;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// Adds no entries. It returns the caller's dictionary unchanged, or a new empty one when
        /// null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }

            return dic;
        }

        /// <summary>
        /// Shared by all instances. The first GetTitle4 call builds it around whichever instance
        /// made the call, and every later call returns that same object.
        /// </summary>
        static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
            {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 1, 8, "消息转发", null, null, "", 1, default(EFileType));
            return _title4;
        }

        /// <summary>
        /// The static a_ descriptors hold per-type metadata shared by all instances, and the
        /// instance o__ fields wrap them for this object. GetWeFieldDic fills both sets lazily.
        /// </summary>
        private static AField a_o_taegetPlayerIds = null;
        private WeField o__o_taegetPlayerIds = null;
        private static AField a_o_originPlayerId = null;
        private WeField o__o_originPlayerId = null;
        private static AField a_msgType = null;
        private WeField o__msgType = null;
        private static AField a_bytes = null;
        private WeField o__bytes = null;
        private static AField a_ee_connectType = null;
        private WeField o__ee_connectType = null;
        private static AField a_playerClient = null;
        private WeField o__playerClient = null;
        private static AField a_udpAddress = null;
        private WeField o__udpAddress = null;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once this instance's dictionary has entries it is returned as is, so the wrappers
            // and registrations below are built at most once per instance.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }
            // Only a_o_taegetPlayerIds is tested because all seven descriptors are created
            // together in this block. A new field has to be added here as well as to the wrappers
            // and both dictionaries.
            if (a_o_taegetPlayerIds == null)
            {
                // The first argument repeats the field index (30 here) and must agree with the
                // dictionary key used below.
                a_o_taegetPlayerIds = new AField(30, "o_taegetPlayerIds", "目标玩家s", "", typeof(string[]), (EBaseType)(18), typeof(string), (EBaseType)(12), typeof(string), (EBaseType)(12), EFieldWeType.WZ_AInt06, EMatType.Normal);
                a_o_originPlayerId = new AField(31, "o_originPlayerId", "源玩家", "", typeof(string), (EBaseType)(12), typeof(string), (EBaseType)(12), typeof(string), (EBaseType)(12), EFieldWeType.WZ_AInt06, EMatType.Normal);
                a_msgType = new AField(34, "msgType", "源玩家", "", typeof(string), (EBaseType)(12), typeof(string), (EBaseType)(12), typeof(string), (EBaseType)(12), EFieldWeType.WZ_AInt06, EMatType.Normal);
                a_bytes = new AField(36, "bytes", "", "", typeof(byte[]), (EBaseType)(30), typeof(byte), (EBaseType)(3), typeof(byte), (EBaseType)(3), EFieldWeType.WZ_AInt06, EMatType.Normal);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), (EBaseType)(3), typeof(byte), (EBaseType)(3), typeof(byte), (EBaseType)(3), EFieldWeType.WZ_AInt06, EMatType.Normal);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), (EBaseType)(20), typeof(IPlayerClient), (EBaseType)(20), typeof(IPlayerClient), (EBaseType)(20), EFieldWeType.Nothing, EMatType.Normal);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), (EBaseType)(20), typeof(System.Net.IPEndPoint), (EBaseType)(20), typeof(System.Net.IPEndPoint), (EBaseType)(20), EFieldWeType.WZ_AInt06, EMatType.Normal);
            }

            // Wrappers are per instance because each one is bound to this object.
            if (o__o_taegetPlayerIds == null)
            {
                o__o_taegetPlayerIds = new WeField(this, a_o_taegetPlayerIds);
                o__o_originPlayerId = new WeField(this, a_o_originPlayerId);
                o__msgType = new WeField(this, a_msgType);
                o__bytes = new WeField(this, a_bytes);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // Registration by index and by name lets callers look up a field either way, so both
            // dictionaries must list the same seven fields.
            __fieldIndex_fieldDic[30] = o__o_taegetPlayerIds;
            __fieldIndex_fieldDic[31] = o__o_originPlayerId;
            __fieldIndex_fieldDic[34] = o__msgType;
            __fieldIndex_fieldDic[36] = o__bytes;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;

            __fieldName_fieldDic["o_taegetPlayerIds"] = o__o_taegetPlayerIds;
            __fieldName_fieldDic["o_originPlayerId"] = o__o_originPlayerId;
            __fieldName_fieldDic["msgType"] = o__msgType;
            __fieldName_fieldDic["bytes"] = o__bytes;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;

            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// Calls GetWeFieldDic first so the static descriptors exist, then attaches display
        /// settings. Because the descriptors are static, this block runs once per type, and later
        /// instances find tableShow already set.
        /// </summary>
        public override void GetTableShowData()
        {
            this.GetWeFieldDic();

            if (a_o_taegetPlayerIds.tableShow == null)
            {
                a_o_taegetPlayerIds.tableShow = new ATableShow(a_o_taegetPlayerIds, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_o_originPlayerId.tableShow = new ATableShow(a_o_originPlayerId, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_msgType.tableShow = new ATableShow(a_msgType, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_bytes.tableShow = new ATableShow(a_bytes, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.NamePlus, "0", "100", null, 0, "");
            }
        }

        /// <summary>
        /// Maps numeric field indices to members for code that handles messages generically. The
        /// getter returns a boxed int 0, not null, for any unknown index.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                case 30:
                    return o_taegetPlayerIds;
                case 31:
                    return o_originPlayerId;
                case 34:
                    return msgType;
                case 36:
                    return bytes;
                case 566:
                    return ee_connectType;
                case 567:
                    return playerClient;
                case 568:
                    return udpAddress;
                default:
                    break;
                }
                return 0;
            }
            set
            {
                // Conversion failures do not escape the setter. They are logged, and the member
                // keeps its previous value. For example, setting index 566 to 300 makes
                // Convert.ToByte throw OverflowException, which the catch logs. Unknown indices
                // are ignored without logging.
                try
                {
                    switch (fieldIndex)
                    {
                    case 30:
                        o_taegetPlayerIds = CArray.CopyNewArr<string>(value);
                        break;
                    case 31:
                        // Convert.ToString turns a null value into an empty string, which matches
                        // the default set in InitData.
                        o_originPlayerId = Convert.ToString(value);
                        break;
                    case 34:
                        msgType = Convert.ToString(value);
                        break;
                    case 36:
                        // Direct cast: a null value passes through, while a value of another type
                        // throws InvalidCastException and is logged.
                        bytes = (byte[])value;
                        break;
                    case 566:
                        ee_connectType = Convert.ToByte(value);
                        break;
                    case 567:
                        playerClient = (IPlayerClient)value;
                        break;
                    case 568:
                        udpAddress = (System.Net.IPEndPoint)value;
                        break;
                    default:
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // The log names the WeField when the index is registered. Otherwise it gives
                    // the raw index, which also happens when GetWeFieldDic has not yet run.
                    StackTrace st = new StackTrace(true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField field = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), ex, st, null);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st, null);
                    }
                }
            }
        }

        /// <summary>
        /// Only index 30 yields a new object: a string array of length len1. For example, len1 = 3
        /// gives three null entries, and the default 0 gives an empty array. Every other known
        /// index returns the member's current value, and unknown indices return a boxed 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
            case 30:
                return new string[len1];
            case 31:
                return o_originPlayerId;
            case 34:
                return msgType;
            case 36:
                return bytes;
            case 566:
                return ee_connectType;
            case 567:
                return playerClient;
            case 568:
                return udpAddress;
            default:
                break;
            }
            return 0;
        }

        /// <summary>
        /// Deserializes the payload bytes. Returns null when the deserializer reports an error. It
        /// also returns null when deserialization succeeds but produces an object that is not a
        /// WeProto, because of the as cast.
        /// </summary>
        public WeProto GetSubMsg()
        {
            bool isError = false;
            object obj = WeProto.DeSerializationByte(bytes, out isError);
            if (!isError)
            {
                return obj as WeProto;
            }
            return null;
        }

    }
}
