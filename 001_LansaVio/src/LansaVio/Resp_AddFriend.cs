/*
 * Defines the reply to a friend-add request as a protocol object. Its nine payload fields and
 * three connection fields can be reached as typed public fields, by integer index and by name.
 * GetWeFieldDic does three things: it creates the static AField descriptors once per type, creates
 * this instance's WeField wrappers once, and fills the index and name dictionaries. InitData,
 * GetTableShowData and the setter's error logging all depend on that call having run first.
 * Clearing goes through ClearData0 to InitData, which also records the reset values as each
 * descriptor's default.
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
    /// 回复添加好友
    /// </summary>
	[Serializable]
    [ATitle4(0, 0, 2, 11, "回复添加好友")]
	public class Resp_回复添加好友 : IIProtocol
    {
	    /// <summary>
	    /// Passed to CLog.Ex so that setter failures from this type can be told apart in the log.
	    /// </summary>
	    private const string _tag = "Resp_回复添加好友";

        /// <summary>
        /// Shared by all instances and only assigned in GetTitle4, which builds it on first use.
        /// </summary>
        private static ATitle4 _title4;
        /// <summary>
        /// 回复添加好友
        /// </summary>
	    public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 2, 11);
        /// <summary>
        /// Same text as the display name in the class attribute and in GetTitle4.
        /// </summary>
        public static readonly string m__TypeTag = "回复添加好友";

        /// <summary>
        /// Returns the static id, so asking an instance or the type gives the same value.
        /// </summary>
        public override CInt4 m__typeId
        {
            get { return m__TypeId; }
        }
        public override string m__typeTag
        {
            get { return m__TypeTag; }
        }
        /// <summary>
        /// Gives a fresh instance of this exact type, so a caller holding only a WeProto can create
        /// another message of the same kind.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Resp_回复添加好友();
        }

        /// <summary>
        /// Delegates to InitData, so a cleared object holds exactly the values a newly initialised
        /// one does.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// 回复添加好友 - 初始化数据
        /// </summary>
        public void InitData()
        {
            // Strings reset to empty rather than null, numbers to 0 and the flag to false.
            z申请者ID = "";
            z目标ID = "";
            z目标姓名 = "";
            z目标头像 = "";
            z目标服务器IP = "";
            z战斗力 = 0;
            zX经度 = 0;
            zY纬度 = 0;
            z是否同意添加好友 = false;

            // These three fields are inherited rather than declared here; nulling them keeps no
            // stale client or endpoint after a clear.
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;

            // Must run before the lines below: on the first call for this type the static
            // descriptors are still null, and writing __defaultValue would throw
            // NullReferenceException.
            GetWeFieldDic();
            // The descriptors are static, so these defaults are shared by every instance; because
            // InitData always writes the same constants, repeated calls rewrite identical values.
            a_z申请者ID.__defaultValue = z申请者ID;
            a_z目标ID.__defaultValue = z目标ID;
            a_z目标姓名.__defaultValue = z目标姓名;
            a_z目标头像.__defaultValue = z目标头像;
            a_z目标服务器IP.__defaultValue = z目标服务器IP;
            a_z战斗力.__defaultValue = z战斗力;
            a_zX经度.__defaultValue = zX经度;
            a_zY纬度.__defaultValue = zY纬度;
            a_z是否同意添加好友.__defaultValue = z是否同意添加好友;

            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }
        /// <summary>
        /// This message holds no nested protocol objects, so the method returns the given
        /// dictionary unchanged, or a new empty one when null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null) dic = new Dictionary<WeProto, int>();
            
            return dic;
        }
        public override ATitle4 GetTitle4()
        {
            // The first caller's instance is passed as this when the title is built; every later
            // call, from any instance, gets that same cached object.
            if (_title4 != null) return _title4;

            _title4 = new ATitle4(this, 0, 0, 2, 11, "回复添加好友", null, null, "");
            return _title4;
        }
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once this instance's index dictionary has any entry it is returned as is; the name
            // dictionary is filled in the same pass, so both are ready together.
            if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            // All twelve static descriptors are assigned together in this block, so testing the
            // first stands for all of them; this happens once per type.
            if(a_z申请者ID == null)
            {
                // Arguments are the field index, the field name, two text values, three type and
                // base-type pairs, the field kind and EMatType. The index must equal the one in
                // the field's [AField] attribute, the dictionary keys and the indexer cases.
                a_z申请者ID = new AField(
                    10,
                    "z申请者ID",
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

                a_z目标ID = new AField(
                    11,
                    "z目标ID",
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

                a_z目标姓名 = new AField(
                    13,
                    "z目标姓名",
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

                a_z目标头像 = new AField(
                    15,
                    "z目标头像",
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

                a_z目标服务器IP = new AField(
                    17,
                    "z目标服务器IP",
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

                // A 16-bit field: the largest value it can hold is 32767.
                a_z战斗力 = new AField(
                    19,
                    "z战斗力",
                    "",
                    "",
                    typeof (short),
                    EBaseType.Int16,
                    typeof (short),
                    EBaseType.Int16,
                    typeof(short),
					EBaseType.Int16,
                    EFieldWeType.basic,
                    EMatType.Null);

                a_zX经度 = new AField(
                    21,
                    "zX经度",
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

                a_zY纬度 = new AField(
                    25,
                    "zY纬度",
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

                a_z是否同意添加好友 = new AField(
                    28,
                    "z是否同意添加好友",
                    "",
                    "",
                    typeof (bool),
                    EBaseType.Boolean,
                    typeof (bool),
                    EBaseType.Boolean,
                    typeof(bool),
					EBaseType.Boolean,
                    EFieldWeType.basic,
                    EMatType.Null);

            
                // Indices 566, 567 and 568 hold the three connection fields here and in
                // STC013_收到好友消息 alike.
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

                // The only descriptor in this type marked EFieldWeType.basicDefine; the other
                // eleven are basic.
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

            // Wrappers are per instance, each tying this object to a shared static descriptor;
            // they are created once and reused by later calls.
            if(o__z申请者ID == null)
            {
                o__z申请者ID = new WeField(this, a_z申请者ID);
                o__z目标ID = new WeField(this, a_z目标ID);
                o__z目标姓名 = new WeField(this, a_z目标姓名);
                o__z目标头像 = new WeField(this, a_z目标头像);
                o__z目标服务器IP = new WeField(this, a_z目标服务器IP);
                o__z战斗力 = new WeField(this, a_z战斗力);
                o__zX经度 = new WeField(this, a_zX经度);
                o__zY纬度 = new WeField(this, a_zY纬度);
                o__z是否同意添加好友 = new WeField(this, a_z是否同意添加好友);

                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // Keys follow the descriptor indices, gaps included (10, 11, 13, 15 …); any other
            // number finds no entry.
            __fieldIndex_fieldDic[10] = o__z申请者ID;
            __fieldIndex_fieldDic[11] = o__z目标ID;
            __fieldIndex_fieldDic[13] = o__z目标姓名;
            __fieldIndex_fieldDic[15] = o__z目标头像;
            __fieldIndex_fieldDic[17] = o__z目标服务器IP;
            __fieldIndex_fieldDic[19] = o__z战斗力;
            __fieldIndex_fieldDic[21] = o__zX经度;
            __fieldIndex_fieldDic[25] = o__zY纬度;
            __fieldIndex_fieldDic[28] = o__z是否同意添加好友;

            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;

            // Keyed by the same names given to the descriptors, so a lookup by name reaches the
            // same WeField as a lookup by index.
            __fieldName_fieldDic["z申请者ID"] = o__z申请者ID;
            __fieldName_fieldDic["z目标ID"] = o__z目标ID;
            __fieldName_fieldDic["z目标姓名"] = o__z目标姓名;
            __fieldName_fieldDic["z目标头像"] = o__z目标头像;
            __fieldName_fieldDic["z目标服务器IP"] = o__z目标服务器IP;
            __fieldName_fieldDic["z战斗力"] = o__z战斗力;
            __fieldName_fieldDic["zX经度"] = o__zX经度;
            __fieldName_fieldDic["zY纬度"] = o__zY纬度;
            __fieldName_fieldDic["z是否同意添加好友"] = o__z是否同意添加好友;

            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;

            return __fieldIndex_fieldDic;
        }
        public override void GetTableShowData()
        {
            // Ensures the descriptors exist. Display settings are then attached once per type; the
            // first descriptor's tableShow stands for all twelve because they are set together.
            GetWeFieldDic();
            if (a_z申请者ID.tableShow == null)
            {
                a_z申请者ID.tableShow = new ATableShow(a_z申请者ID, EFieldShowType.基础整体, "0", "100");
                a_z目标ID.tableShow = new ATableShow(a_z目标ID, EFieldShowType.基础整体, "0", "100");
                a_z目标姓名.tableShow = new ATableShow(a_z目标姓名, EFieldShowType.基础整体, "0", "100");
                a_z目标头像.tableShow = new ATableShow(a_z目标头像, EFieldShowType.基础整体, "0", "100");
                a_z目标服务器IP.tableShow = new ATableShow(a_z目标服务器IP, EFieldShowType.基础整体, "0", "100");
                a_z战斗力.tableShow = new ATableShow(a_z战斗力, EFieldShowType.基础整体, "0", "100");
                a_zX经度.tableShow = new ATableShow(a_zX经度, EFieldShowType.基础整体, "0", "100");
                a_zY纬度.tableShow = new ATableShow(a_zY纬度, EFieldShowType.基础整体, "0", "100");
                a_z是否同意添加好友.tableShow = new ATableShow(a_z是否同意添加好友, EFieldShowType.基础整体, "0", "100");

                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.基础整体, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.基础整体, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.基础整体, "0", "100");
            }
        }

        public override object this[int fieldIndex]
        {
            get
            {
                // An index not listed returns boxed int 0, not null, so a caller cannot tell it
                // apart from a stored zero in fields 19, 21 or 25.
                switch (fieldIndex)
                {
                    case 10: return z申请者ID;
                    case 11: return z目标ID;
                    case 13: return z目标姓名;
                    case 15: return z目标头像;
                    case 17: return z目标服务器IP;
                    case 19: return z战斗力;
                    case 21: return zX经度;
                    case 25: return zY纬度;
                    case 28: return z是否同意添加好友;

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
                // Values go through Convert, so another numeric type or a parsable string is
                // accepted: setting index 21 with the string "120" stores 120 in zX经度.
                // Convert.ToString(null) stores an empty string.
                try
                {
                    switch (fieldIndex)
                    {
                        case 10: z申请者ID = Convert.ToString(value); break;
                        case 11: z目标ID = Convert.ToString(value); break;
                        case 13: z目标姓名 = Convert.ToString(value); break;
                        case 15: z目标头像 = Convert.ToString(value); break;
                        case 17: z目标服务器IP = Convert.ToString(value); break;
                        // Convert.ToInt16(40000) throws OverflowException; the catch below logs it
                        // and z战斗力 keeps its previous value.
                        case 19: z战斗力 = Convert.ToInt16(value); break;
                        case 21: zX经度 = Convert.ToInt32(value); break;
                        case 25: zY纬度 = Convert.ToInt32(value); break;
                        // Accepts "True" or "false" text and numbers (non-zero is true); any other
                        // string throws FormatException, which is logged.
                        case 28: z是否同意添加好友 = Convert.ToBoolean(value); break;

                        case 566: ee_connectType = Convert.ToByte(value); break;
                        // Cast, not conversion: a value of another type throws
                        // InvalidCastException, while null passes and clears the field.
                        case 567: playerClient = (IPlayerClient)value; break;
                        case 568: udpAddress = (IPEndPoint)value; break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed after logging, so the caller gets no signal apart
                    // from the log entry.
                    var st = new StackTrace(true);
                    // Logs the WeField when the dictionary has an entry for the index, otherwise
                    // the raw index, for example when GetWeFieldDic has not yet run for this
                    // instance.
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
        /// Returns the value currently held in the field with this index, as the getter does, or
        /// boxed 0 for other indices; len1 and len2 are not read here.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 10: return z申请者ID;
                case 11: return z目标ID;
                case 13: return z目标姓名;
                case 15: return z目标头像;
                case 17: return z目标服务器IP;
                case 19: return z战斗力;
                case 21: return zX经度;
                case 25: return zY纬度;
                case 28: return z是否同意添加好友;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
            }
            return 0;
        }

        /// <summary>
        /// Per-type metadata, shared by all instances and created in GetWeFieldDic.
        /// </summary>
        private static AField a_z申请者ID;
        private static AField a_z目标ID;
        private static AField a_z目标姓名;
        private static AField a_z目标头像;
        private static AField a_z目标服务器IP;
        private static AField a_z战斗力;
        private static AField a_zX经度;
        private static AField a_zY纬度;
        private static AField a_z是否同意添加好友;

        private static AField a_ee_connectType;
        private static AField a_playerClient;
        private static AField a_udpAddress;

        /// <summary>
        /// Per-instance wrappers, null until the first GetWeFieldDic call on this object.
        /// </summary>
        private WeField o__z申请者ID;
        private WeField o__z目标ID;
        private WeField o__z目标姓名;
        private WeField o__z目标头像;
        private WeField o__z目标服务器IP;
        private WeField o__z战斗力;
        private WeField o__zX经度;
        private WeField o__zY纬度;
        private WeField o__z是否同意添加好友;

        private WeField o__ee_connectType;
        private WeField o__playerClient;
        private WeField o__udpAddress;

		/// <summary>
		/// The first attribute argument is the field index and must match the descriptor,
		/// dictionary keys and indexer cases.
		/// </summary>
		[AField(10, "", "", 10)]
		public string z申请者ID;//1数据{protocol.A_FieldType.String:不限长度}

		[AField(11, "", "", 10)]
		public string z目标ID;//1数据{protocol.A_FieldType.String:不限长度}

		[AField(13, "", "", 10)]
		public string z目标姓名;//1数据{protocol.A_FieldType.String:不限长度}

		[AField(15, "", "", 10)]
		public string z目标头像;//1数据{protocol.A_FieldType.String:最大100}

		[AField(17, "", "", 10)]
		public string z目标服务器IP;//1数据{protocol.A_FieldType.String:最大50}

		[AField(19, "", "", 10)]
		public short z战斗力;//1数据{protocol.A_FieldType.Int16:Null}

		[AField(21, "", "", 10)]
		public int zX经度;//1数据{protocol.A_FieldType.Int32:Null}

		[AField(25, "", "", 10)]
		public int zY纬度;//1数据{protocol.A_FieldType.Int32:Null}

		[AField(28, "", "", 10)]
		public bool z是否同意添加好友;//1数据{protocol.A_FieldType.Bool:1二进制}
	}
}
