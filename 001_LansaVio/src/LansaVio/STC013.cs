/*
 * Defines a protocol object for a received friend message: sender id, receiver id, an emoticon
 * number and the message text, plus the three connection fields. It uses the same layout as
 * Resp_回复添加好友. GetWeFieldDic creates the shared static descriptors once per type and this
 * instance's wrappers once per object, then fills the index and name dictionaries. InitData
 * depends on that call to record defaults, and the indexer and GetNewFieldObj read and write the
 * fields by the same indices.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using CSUtils;
using CSUtils.WeProtoCore;

namespace LansaVio
{
	/// <summary>
    /// 收到好友消息
    /// </summary>
	[Serializable]
    [ATitle4(0, 0, 2, 13, "收到好友消息")]
	public class STC013_收到好友消息 : IIProtocol
    {
	    /// <summary>
	    /// Passed to CLog.Ex to mark log entries from this type's setter.
	    /// </summary>
	    private const string _tag = "STC013_收到好友消息";

        /// <summary>
        /// Shared by all instances and only assigned in GetTitle4.
        /// </summary>
        private static ATitle4 _title4;
        /// <summary>
        /// 收到好友消息
        /// </summary>
	    public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 2, 13);
        public static readonly string m__TypeTag = "收到好友消息";

        public override CInt4 m__typeId
        {
            get { return m__TypeId; }
        }
        public override string m__typeTag
        {
            get { return m__TypeTag; }
        }
        /// <summary>
        /// Gives a fresh instance of this exact type for callers holding only a WeProto.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new STC013_收到好友消息();
        }

        /// <summary>
        /// Delegates to InitData, so clearing and first initialisation leave the same values.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// 收到好友消息 - 初始化数据
        /// </summary>
        public void InitData()
        {
            z发送者ID = "";
            z接收者ID = "";
            z表情编号 = 0;
            z消息内容 = "";

            // Inherited connection fields; nulling them drops any client or endpoint from earlier
            // use.
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;

            // Must run before the lines below, since on the first call for this type the static
            // descriptors are still null and writing __defaultValue would throw.
            GetWeFieldDic();
            // The descriptors are static, so these defaults are the same for every instance.
            a_z发送者ID.__defaultValue = z发送者ID;
            a_z接收者ID.__defaultValue = z接收者ID;
            a_z表情编号.__defaultValue = z表情编号;
            a_z消息内容.__defaultValue = z消息内容;

            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }
        /// <summary>
        /// No nested protocol objects: returns the given dictionary unchanged, or a new empty one
        /// for null.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null) dic = new Dictionary<WeProto, int>();
            
            return dic;
        }
        public override ATitle4 GetTitle4()
        {
            // Built once with the first caller as this, then returned to every instance.
            if (_title4 != null) return _title4;

            _title4 = new ATitle4(this, 0, 0, 2, 13, "收到好友消息", null, null, "");
            return _title4;
        }
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // A non-empty index dictionary means both dictionaries were already filled by an
            // earlier call on this instance.
            if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            // All seven descriptors are assigned together, so testing the first stands for all;
            // this happens once per type.
            if(a_z发送者ID == null)
            {
                // The index passed here (11) must equal the [AField] attribute, the dictionary key
                // and the indexer cases for z发送者ID; the other descriptors follow the same rule.
                a_z发送者ID = new AField(
                    11,
                    "z发送者ID",
                    "",
                    "",
                    typeof (string),
                    EBaseType.String,
                    typeof (string),
                    EBaseType.String,
                    typeof(string),
					EBaseType.String,
                    EFieldWeType.basic,
                    EMatType.Null);

                a_z接收者ID = new AField(
                    14,
                    "z接收者ID",
                    "",
                    "",
                    typeof (string),
                    EBaseType.String,
                    typeof (string),
                    EBaseType.String,
                    typeof(string),
					EBaseType.String,
                    EFieldWeType.basic,
                    EMatType.Null);

                // z表情编号 is a 32-bit integer, unlike the three string payload fields.
                a_z表情编号 = new AField(
                    17,
                    "z表情编号",
                    "",
                    "",
                    typeof (int),
                    EBaseType.Int32,
                    typeof (int),
                    EBaseType.Int32,
                    typeof(int),
					EBaseType.Int32,
                    EFieldWeType.basic,
                    EMatType.Null);

                a_z消息内容 = new AField(
                    19,
                    "z消息内容",
                    "",
                    "",
                    typeof (string),
                    EBaseType.String,
                    typeof (string),
                    EBaseType.String,
                    typeof(string),
					EBaseType.String,
                    EFieldWeType.basic,
                    EMatType.Null);

            
                // Indices 566 to 568 are the connection fields, numbered as in Resp_回复添加好友.
                a_ee_connectType = new AField(
                    566,
                    "ee_connectType",
                    "",
                    "",
                    typeof(byte),
					EBaseType.UInt8,
                    typeof(byte),
					EBaseType.UInt8,
                    typeof(byte),
					EBaseType.UInt8,
                    EFieldWeType.basic,
                    EMatType.Null);

                // The only descriptor here marked EFieldWeType.basicDefine.
                a_playerClient = new AField(
                    567,
                    "playerClient",
                    "游戏玩家对线",
                    "",
                    typeof(IPlayerClient),
                    EBaseType.Class,
                    typeof(IPlayerClient),
                    EBaseType.Class,
                    typeof(IPlayerClient),
					EBaseType.Class,
                    EFieldWeType.basicDefine,
                    EMatType.Null);

                a_udpAddress = new AField(
                    568,
                    "udpAddress",
                    "",
                    "",
                    typeof(IPEndPoint),
                    EBaseType.Class,
                    typeof(IPEndPoint),
                    EBaseType.Class,
                    typeof(IPEndPoint),
					EBaseType.Class,
                    EFieldWeType.basic,
                    EMatType.Null);
            }

            // Wrappers are created once per instance and tie this object to the shared
            // descriptors.
            if(o__z发送者ID == null)
            {
                o__z发送者ID = new WeField(this, a_z发送者ID);
                o__z接收者ID = new WeField(this, a_z接收者ID);
                o__z表情编号 = new WeField(this, a_z表情编号);
                o__z消息内容 = new WeField(this, a_z消息内容);

                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // Payload keys are 11, 14, 17 and 19; other numbers up to 565 find no entry.
            __fieldIndex_fieldDic[11] = o__z发送者ID;
            __fieldIndex_fieldDic[14] = o__z接收者ID;
            __fieldIndex_fieldDic[17] = o__z表情编号;
            __fieldIndex_fieldDic[19] = o__z消息内容;

            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;

            // Name keys use the descriptor names, so name and index lookups reach the same
            // WeField.
            __fieldName_fieldDic["z发送者ID"] = o__z发送者ID;
            __fieldName_fieldDic["z接收者ID"] = o__z接收者ID;
            __fieldName_fieldDic["z表情编号"] = o__z表情编号;
            __fieldName_fieldDic["z消息内容"] = o__z消息内容;

            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;

            return __fieldIndex_fieldDic;
        }
        public override void GetTableShowData()
        {
            // Ensures the descriptors exist. Display settings are then attached once per type, the
            // first descriptor's tableShow standing for all seven.
            GetWeFieldDic();
            if (a_z发送者ID.tableShow == null)
            {
                a_z发送者ID.tableShow = new ATableShow(a_z发送者ID, EFieldShowType.基础整体, "0", "100");
                a_z接收者ID.tableShow = new ATableShow(a_z接收者ID, EFieldShowType.基础整体, "0", "100");
                a_z表情编号.tableShow = new ATableShow(a_z表情编号, EFieldShowType.基础整体, "0", "100");
                a_z消息内容.tableShow = new ATableShow(a_z消息内容, EFieldShowType.基础整体, "0", "100");

                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.基础整体, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.基础整体, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.基础整体, "0", "100");
            }
        }

        public override object this[int fieldIndex]
        {
            get
            {
                // An unlisted index returns boxed int 0, which looks the same as a stored z表情编号 of
                // 0.
                switch (fieldIndex)
                {
                    case 11: return z发送者ID;
                    case 14: return z接收者ID;
                    case 17: return z表情编号;
                    case 19: return z消息内容;

                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                }
                return 0;
            }
            set
            {
                var isSet = false;
                WeField field;
                try
                {
                    // Values pass through Convert: setting index 17 with the string "5" stores 5,
                    // and a null for index 19 stores an empty string.
                    switch (fieldIndex)
                    {
                        case 11: z发送者ID = Convert.ToString(value); break;
                        case 14: z接收者ID = Convert.ToString(value); break;
                        // Convert.ToInt32(3000000000L) throws OverflowException; it is logged
                        // below and z表情编号 keeps its old value.
                        case 17: z表情编号 = Convert.ToInt32(value); break;
                        case 19: z消息内容 = Convert.ToString(value); break;

                        case 566: ee_connectType = Convert.ToByte(value); break;
                        // Cast rather than conversion: a value of the wrong type throws
                        // InvalidCastException, while null clears the field.
                        case 567: playerClient = (IPlayerClient)value; break;
                        case 568: udpAddress = (IPEndPoint)value; break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed once logged, so the caller is not told the
                    // assignment failed.
                    var st = new StackTrace(true);
                    // The WeField is logged when the dictionary has it, otherwise the raw index,
                    // for example before GetWeFieldDic has run on this instance.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) 
                    {
                        field = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}",field,value), ex, st);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}",fieldIndex,value), ex, st);

                    }
                }
            }
        }

        /// <summary>
        /// Returns the field's current value, as the getter does, or boxed 0 for other indices;
        /// len1 and len2 are not read.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 11: return z发送者ID;
                case 14: return z接收者ID;
                case 17: return z表情编号;
                case 19: return z消息内容;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
            }
            return 0;
        }

        /// <summary>
        /// Static, so all instances share one set of descriptors created in GetWeFieldDic.
        /// </summary>
        private static AField a_z发送者ID;
        private static AField a_z接收者ID;
        private static AField a_z表情编号;
        private static AField a_z消息内容;

        private static AField a_ee_connectType;
        private static AField a_playerClient;
        private static AField a_udpAddress;

        /// <summary>
        /// Per-instance wrappers, null until this object's first GetWeFieldDic call.
        /// </summary>
        private WeField o__z发送者ID;
        private WeField o__z接收者ID;
        private WeField o__z表情编号;
        private WeField o__z消息内容;

        private WeField o__ee_connectType;
        private WeField o__playerClient;
        private WeField o__udpAddress;

		/// <summary>
		/// The first attribute argument is the field index, matching the descriptor, dictionary key
		/// and indexer cases.
		/// </summary>
		[AField(11, "", "", 10)]
		public string z发送者ID;//1数据{protocol.A_FieldType.String:不限长度}

		[AField(14, "", "", 10)]
		public string z接收者ID;//1数据{protocol.A_FieldType.String:不限长度}

		[AField(17, "", "", 10)]
		public int z表情编号;//1数据{protocol.A_FieldType.Int32:Null}

		[AField(19, "", "", 10)]
		public string z消息内容;//1数据{protocol.A_FieldType.String:不限长度}
	}
}
