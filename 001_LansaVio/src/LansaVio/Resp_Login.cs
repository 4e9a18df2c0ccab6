/*
 * Holds a login response message and describes its fields so they can be handled by number. Static
 * AField descriptors are built once and shared by every instance. Each instance wraps them in its
 * own WeField objects, registered in two dictionaries: one keyed by field index, one keyed by
 * field name. The indexer and GetNewFieldObj read, write and create field values through the same
 * index numbers. GetWeFieldDic must run before any static descriptor is used, which is why
 * InitData and GetTableShowData call it first. GetSubWeProtoObjDic collects the nested message
 * objects reachable from an instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using MyCmdType = System.Int32;
using MySocketIdType = System.Int32;
using MyLongSocketIdType = System.Int64;
using MyPosType = UnityEngine.Vector3;
using MyInt = System.Int64;
using WeProtoType_HeroItem = System.Int32;

using CSUtils;
using CSUtils.WeProtoCore;

namespace LansaVio
{
	/// <summary>
	/// The four numbers 0, 0, 1, 5 and the tag must match m__TypeId, m__TypeTag and the ATitle4
	/// built in GetTitle4, so a type id change has to be made in all of them.
	/// </summary>
	[System.Serializable][CSUtils.ATitle4(0, 0, 1, 5, "登录Resp", null, null, null, 1, 0)]
	public class Resp_Login : IIProtocol
	{
		/// <summary>
		/// Passed as the log tag when the indexer setter reports a conversion failure.
		/// </summary>
		private const string _tag = "Resp_Login";
		/// <summary>
		/// Cached by GetTitle4 on first call and then returned to every instance.
		/// </summary>
		private static CSUtils.ATitle4 _title4 = null;
		/// <summary>
		/// Each field has two members. The static a_ descriptor holds type, index and default value
		/// and is shared by all instances. The instance o__ WeField binds that descriptor to this
		/// object. Descriptors stay null until GetWeFieldDic runs.
		/// </summary>
		private static CSUtils.AField a_o_double = null;private CSUtils.WeProtoCore.WeField o__o_double = null;
		private static CSUtils.AField a_loginState = null;private CSUtils.WeProtoCore.WeField o__loginState = null;
		private static CSUtils.AField a_playerId = null;private CSUtils.WeProtoCore.WeField o__playerId = null;
		private static CSUtils.AField a_o_chData = null;private CSUtils.WeProtoCore.WeField o__o_chData = null;
		private static CSUtils.AField a_o_chDatas = null;private CSUtils.WeProtoCore.WeField o__o_chDatas = null;
		private static CSUtils.AField a_o_playerLevels = null;private CSUtils.WeProtoCore.WeField o__o_playerLevels = null;
		private static CSUtils.AField a_o_playerId = null;private CSUtils.WeProtoCore.WeField o__o_playerId = null;
		private static CSUtils.AField a_o_isStart = null;private CSUtils.WeProtoCore.WeField o__o_isStart = null;
		private static CSUtils.AField a_o_isStartArr = null;private CSUtils.WeProtoCore.WeField o__o_isStartArr = null;
		private static CSUtils.AField a_o_isSuccess = null;private CSUtils.WeProtoCore.WeField o__o_isSuccess = null;
		private static CSUtils.AField a_o_isSuccessArr = null;private CSUtils.WeProtoCore.WeField o__o_isSuccessArr = null;
		private static CSUtils.AField a_o_isShow = null;private CSUtils.WeProtoCore.WeField o__o_isShow = null;
		private static CSUtils.AField a_o_isShowArr = null;private CSUtils.WeProtoCore.WeField o__o_isShowArr = null;
		private static CSUtils.AField a_o_isShowId = null;private CSUtils.WeProtoCore.WeField o__o_isShowId = null;
		private static CSUtils.AField a_o_isShowIdArr = null;private CSUtils.WeProtoCore.WeField o__o_isShowIdArr = null;
		private static CSUtils.AField a_oLogin = null;private CSUtils.WeProtoCore.WeField o__oLogin = null;
		private static CSUtils.AField a_o_LoginRespArr = null;private CSUtils.WeProtoCore.WeField o__o_LoginRespArr = null;
		private static CSUtils.AField a_oIdLogin = null;private CSUtils.WeProtoCore.WeField o__oIdLogin = null;
		private static CSUtils.AField a_o_IdLoginReqArr = null;private CSUtils.WeProtoCore.WeField o__o_IdLoginReqArr = null;
		private static CSUtils.AField a_o_byte = null;private CSUtils.WeProtoCore.WeField o__o_byte = null;
		private static CSUtils.AField a_o_short = null;private CSUtils.WeProtoCore.WeField o__o_short = null;
		private static CSUtils.AField a_o_int = null;private CSUtils.WeProtoCore.WeField o__o_int = null;
		private static CSUtils.AField a_o_float = null;private CSUtils.WeProtoCore.WeField o__o_float = null;
		private static CSUtils.AField a_o_long = null;private CSUtils.WeProtoCore.WeField o__o_long = null;
		private static CSUtils.AField a_ee_connectType = null;private CSUtils.WeProtoCore.WeField o__ee_connectType = null;
		private static CSUtils.AField a_playerClient = null;private CSUtils.WeProtoCore.WeField o__playerClient = null;
		private static CSUtils.AField a_udpAddress = null;private CSUtils.WeProtoCore.WeField o__udpAddress = null;
		

		/// <summary>
		/// Static and readonly, so every instance reports the same id through m__typeId.
		/// </summary>
		public readonly static CInt4 m__TypeId = CInt4.Get(0, 0, 1, 5);
		public readonly static string m__TypeTag = "登录Resp";
		/// <summary>
		/// Returns the shared static id instead of storing one per instance.
		/// </summary>
		public override CSUtils.CInt4 m__typeId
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

		/// <summary>
		/// Produces a blank instance of the same message type for code that only holds a base
		/// reference.
		/// </summary>
		public override CSUtils.WeProtoCore.WeProto GetNewObj()
		{
			return new LansaVio.Resp_Login();
		}


		/// <summary>
		/// Clearing resets every field to the values set in InitData and refreshes the shared
		/// default values.
		/// </summary>
		protected override void ClearData0()
		{
			InitData();
		}

		/// <summary>
		/// The first attribute argument is the field index. It must match the number used in
		/// GetWeFieldDic, both switch statements and GetNewFieldObj, or lookups by index reach the
		/// wrong field.
		/// </summary>
		[CSUtils.AField(10, "o_double", "", 10)] public double o_double;
        /// <summary>
        /// Holds the codes 1, 2 and 3 listed in the attribute, the same values as e01_Success,
        /// e02_Error and e03_Repeat below.
        /// </summary>
        [CSUtils.AField(11, "状态", "(1 = 成功, 2 = 失败账号或密码错误, 3 = 重复登录)", 10)] public int loginState;
        [CSUtils.AField(13, "playerId", "", 10)] public string playerId;
        [CSUtils.AField(14, "o_chData", "", 10)] public string o_chData;
        [CSUtils.AField(15, "o_chDatas", "", 10)] public string[] o_chDatas;
        [CSUtils.AField(16, "o_playerLevels", "", 10)] public float[][] o_playerLevels;
        [CSUtils.AField(17, "o_playerId", "", 10)] public long o_playerId;
        [CSUtils.AField(18, "o_isStart", "", 10)] public bool o_isStart;
        [CSUtils.AField(19, "o_isStartArr", "", 10)] public bool[] o_isStartArr;
        [CSUtils.AField(20, "o_isSuccess", "", 10)] public byte o_isSuccess;
        [CSUtils.AField(21, "o_isSuccessArr", "", 10)] public byte[][] o_isSuccessArr;
        [CSUtils.AField(23, "o_isShow", "", 10)] public double o_isShow;
        [CSUtils.AField(24, "o_isSuccessArr", "", 10)] public double[] o_isShowArr;
        [CSUtils.AField(25, "o_isShowId", "", 10)] public CSUtils.CInt4 o_isShowId;
        [CSUtils.AField(26, "o_isSuccessIdArr", "", 10)] public CSUtils.CInt4[] o_isShowIdArr;
        /// <summary>
        /// A field of this same type, so a response can nest other responses. Null means no nested
        /// response.
        /// </summary>
        [CSUtils.AField(27, "o_LoginResp", "", 10)] public LansaVio.Resp_Login oLogin;
        [CSUtils.AField(28, "o_LoginRespArr", "", 10)] public LansaVio.Resp_Login[] o_LoginRespArr;
        [CSUtils.AField(30, "o_IdLoginReq", "", 10)] public LansaVio.Req_IdLogin oIdLogin;
        [CSUtils.AField(31, "o_IdLoginReqArr", "", 10)] public LansaVio.Req_IdLogin[][] o_IdLoginReqArr;
        [CSUtils.AField(35, "o_byte", "", 10)] public byte o_byte;
        [CSUtils.AField(36, "o_short", "", 10)] public short o_short;
        [CSUtils.AField(37, "o_int", "", 10)] public int o_int;
        [CSUtils.AField(38, "o_float", "", 10)] public float o_float;
        [CSUtils.AField(39, "o_long", "", 10)] public long o_long;
        /// <summary>
        /// Sets every field to its empty value, then builds the descriptors and records those
        /// values as each descriptor's default.
        /// </summary>
        public void InitData()
		{
		    o_double = 0.0;
            loginState = 0;
            playerId = "";
            o_chData = "";
            // Arrays start as zero-length arrays, not null, so the null checks in
            // GetSubWeProtoObjDic pass and the walk sees an empty array.
            o_chDatas = new string[0];
            o_playerLevels = new float[0][];
            o_playerId = 0;
            o_isStart = false;
            o_isStartArr = new bool[0];
            o_isSuccess = 0;
            o_isSuccessArr = new byte[0][];
            o_isShow = 0.0;
            o_isShowArr = new double[0];
            o_isShowId = CSUtils.CInt4.zero;
            o_isShowIdArr = new CSUtils.CInt4[0];
            // Single nested message fields start as null, and GetSubWeProtoObjDic skips them in
            // that state.
            oLogin = null;
            o_LoginRespArr = new LansaVio.Resp_Login[0];
            oIdLogin = null;
            o_IdLoginReqArr = new LansaVio.Req_IdLogin[0][];
            o_byte = 0;
            o_short = 0;
            o_int = 0;
            o_float = 0.0f;
            o_long = 0;
			// Also resets ee_connectType, playerClient and udpAddress. These are registered at
			// indices 566 to 568 alongside the attributed fields.
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			// Must come before the assignments below. The a_ descriptors are null until
			// GetWeFieldDic creates them, and writing to a null descriptor would throw.
			GetWeFieldDic();
            // The descriptors are static, so each InitData call overwrites the defaults shared by
            // all instances. Array defaults hold a reference to this instance's empty arrays.
            a_o_double.__defaultValue = this.o_double;
            a_loginState.__defaultValue = this.loginState;
            a_playerId.__defaultValue = this.playerId;
            a_o_chData.__defaultValue = this.o_chData;
            a_o_chDatas.__defaultValue = this.o_chDatas;
            a_o_playerLevels.__defaultValue = this.o_playerLevels;
            a_o_playerId.__defaultValue = this.o_playerId;
            a_o_isStart.__defaultValue = this.o_isStart;
            a_o_isStartArr.__defaultValue = this.o_isStartArr;
            a_o_isSuccess.__defaultValue = this.o_isSuccess;
            a_o_isSuccessArr.__defaultValue = this.o_isSuccessArr;
            a_o_isShow.__defaultValue = this.o_isShow;
            a_o_isShowArr.__defaultValue = this.o_isShowArr;
            a_o_isShowId.__defaultValue = this.o_isShowId;
            a_o_isShowIdArr.__defaultValue = this.o_isShowIdArr;
            a_oLogin.__defaultValue = this.oLogin;
            a_o_LoginRespArr.__defaultValue = this.o_LoginRespArr;
            a_oIdLogin.__defaultValue = this.oIdLogin;
            a_o_IdLoginReqArr.__defaultValue = this.o_IdLoginReqArr;
            a_o_byte.__defaultValue = this.o_byte;
            a_o_short.__defaultValue = this.o_short;
            a_o_int.__defaultValue = this.o_int;
            a_o_float.__defaultValue = this.o_float;
            a_o_long.__defaultValue = this.o_long;
			a_ee_connectType.__defaultValue = this.ee_connectType;
			a_playerClient.__defaultValue = this.playerClient;
			a_udpAddress.__defaultValue = this.udpAddress;
		}

		/// <summary>
		/// Adds each nested message reachable from this object as a key with value 1, recursing
		/// through single nested fields. When no dictionary is passed, a new one is created.
		/// Because it assigns by key, an object reached twice appears only once.
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			// Callers can pass one dictionary through the whole recursion so that every level adds
			// to the same collection.
			if (dic == null) {
				dic = new Dictionary<WeProto, int>();
			}
	
		// The nested object is added first and then asked to add its own nested objects into the
		// same dictionary.
		if (this.oLogin != null)
		{
			dic[this.oLogin] = 1;
			this.oLogin.GetSubWeProtoObjDic(dic);
		}
		 
		// Both array fields are handed to the CSUtils extension methods along with the same
		// dictionary.
		if (this.o_LoginRespArr != null)
		{
			// Array covariance lets a Resp_Login[] be viewed as WeProto[] without copying it.
			WeProto[] _temp = this.o_LoginRespArr;
			_temp.WeArrToDic(dic);
		}

		if (this.oIdLogin != null)
		{
			dic[this.oIdLogin] = 1;
			this.oIdLogin.GetSubWeProtoObjDic(dic);
		}
		 
		// The two-level array goes through the two-level variant. Like the one-level case, it
		// relies on array covariance of the outer and inner arrays.
		if (this.o_IdLoginReqArr != null)
		{
			WeProto[][] _temp = this.o_IdLoginReqArr;
			_temp.WeArrArrToDic(dic);
		}

		
			// Returns the dictionary that was passed in, or the new one, after all nested fields
			// are added.
			return dic;
		}

		/// <summary>
		/// Byte constants for the loginState codes. loginState is an int, so a comparison widens
		/// the constant.
		/// </summary>
		public const byte e01_Success = 1;//成功
		public const byte e02_Error = 2;//失败账号或密码错误
		public const byte e03_Repeat = 3;//重复登录

		/// <summary>
		/// Builds the title descriptor on the first call and returns the cached static instance
		/// after that.
		/// </summary>
		public override CSUtils.ATitle4 GetTitle4()
		{
			if (_title4 != null)
			{
				return _title4;
			}

			// Takes this instance as its first argument. The cache is static, so the instance that
			// calls first is the one passed in.
			_title4 = new CSUtils.ATitle4(this, 0, 0, 1, 5, "登录Resp", null, null, "", 1, 0);

			return _title4;
		}


		/// <summary>
		/// 获取字段名与字段的关系
		/// </summary>
		/// <returns></returns>
		public override Dictionary<int, CSUtils.WeProtoCore.WeField> GetWeFieldDic()
		{
			// Once this instance's index dictionary has entries, it is returned as is, so the
			// descriptors and wrappers are built only once per instance.
			if (__fieldIndex_fieldDic.Count > 0)
			{
				return __fieldIndex_fieldDic;
			}

			// Guards the static descriptors. A_o_double stands for the whole group because all of
			// them are assigned together in this block.
			if (a_o_double == null)
			{
				a_o_double = new CSUtils.AField(10, "o_double", "o_double", "", typeof(double), EBaseType.R8, typeof(double), EBaseType.R8, typeof(double), EBaseType.R8, EFieldWeType.Base);
				a_loginState = new CSUtils.AField(11, "loginState", "状态", "(1 = 成功, 2 = 失败账号或密码错误, 3 = 重复登录)", typeof(int), EBaseType.I4, typeof(int), EBaseType.I4, typeof(int), EBaseType.I4, EFieldWeType.Base);
				a_playerId = new CSUtils.AField(13, "playerId", "playerId", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Base);
				a_o_chData = new CSUtils.AField(14, "o_chData", "o_chData", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Base);
				a_o_chDatas = new CSUtils.AField(15, "o_chDatas", "o_chDatas", "", typeof(string[]), EBaseType.Arr1, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Base);
				a_o_playerLevels = new CSUtils.AField(16, "o_playerLevels", "o_playerLevels", "", typeof(float[][]), EBaseType.Arr2, typeof(float), EBaseType.R4, typeof(float), EBaseType.R4, EFieldWeType.Base);
				a_o_playerId = new CSUtils.AField(17, "o_playerId", "o_playerId", "", typeof(long), EBaseType.I8, typeof(long), EBaseType.I8, typeof(long), EBaseType.I8, EFieldWeType.Base);
				a_o_isStart = new CSUtils.AField(18, "o_isStart", "o_isStart", "", typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.Base);
				a_o_isStartArr = new CSUtils.AField(19, "o_isStartArr", "o_isStartArr", "", typeof(bool[]), EBaseType.Arr1, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.Base);
				a_o_isSuccess = new CSUtils.AField(20, "o_isSuccess", "o_isSuccess", "", typeof(byte), EBaseType.U1, typeof(byte), EBaseType.U1, typeof(byte), EBaseType.U1, EFieldWeType.Base);
				a_o_isSuccessArr = new CSUtils.AField(21, "o_isSuccessArr", "o_isSuccessArr", "", typeof(byte[][]), EBaseType.Arr2, typeof(byte), EBaseType.U1, typeof(byte), EBaseType.U1, EFieldWeType.Base);
				a_o_isShow = new CSUtils.AField(23, "o_isShow", "o_isShow", "", typeof(double), EBaseType.R8, typeof(double), EBaseType.R8, typeof(double), EBaseType.R8, EFieldWeType.Base);
				a_o_isShowArr = new CSUtils.AField(24, "o_isShowArr", "o_isSuccessArr", "", typeof(double[]), EBaseType.Arr1, typeof(double), EBaseType.R8, typeof(double), EBaseType.R8, EFieldWeType.Base);
				a_o_isShowId = new CSUtils.AField(25, "o_isShowId", "o_isShowId", "", typeof(CInt4), EBaseType.CInt4, typeof(CInt4), EBaseType.CInt4, typeof(CInt4), EBaseType.CInt4, EFieldWeType.Base);
				a_o_isShowIdArr = new CSUtils.AField(26, "o_isShowIdArr", "o_isSuccessIdArr", "", typeof(CInt4[]), EBaseType.Arr1, typeof(CInt4), EBaseType.CInt4, typeof(CInt4), EBaseType.CInt4, EFieldWeType.Base);
				a_oLogin = new CSUtils.AField(27, "oLogin", "o_LoginResp", "", typeof(LansaVio.Resp_Login), EBaseType.Type, typeof(LansaVio.Resp_Login), EBaseType.Type, typeof(LansaVio.Resp_Login), EBaseType.Type, EFieldWeType.Base);
				a_o_LoginRespArr = new CSUtils.AField(28, "o_LoginRespArr", "o_LoginRespArr", "", typeof(LansaVio.Resp_Login[]), EBaseType.Arr1, typeof(LansaVio.Resp_Login), EBaseType.Type, typeof(LansaVio.Resp_Login), EBaseType.Type, EFieldWeType.Base);
				a_oIdLogin = new CSUtils.AField(30, "oIdLogin", "o_IdLoginReq", "", typeof(LansaVio.Req_IdLogin), EBaseType.Type, typeof(LansaVio.Req_IdLogin), EBaseType.Type, typeof(LansaVio.Req_IdLogin), EBaseType.Type, EFieldWeType.Base);
				a_o_IdLoginReqArr = new CSUtils.AField(31, "o_IdLoginReqArr", "o_IdLoginReqArr", "", typeof(LansaVio.Req_IdLogin[][]), EBaseType.Arr2, typeof(LansaVio.Req_IdLogin), EBaseType.Type, typeof(LansaVio.Req_IdLogin), EBaseType.Type, EFieldWeType.Base);
				a_o_byte = new CSUtils.AField(35, "o_byte", "o_byte", "", typeof(byte), EBaseType.U1, typeof(byte), EBaseType.U1, typeof(byte), EBaseType.U1, EFieldWeType.Base);
				a_o_short = new CSUtils.AField(36, "o_short", "o_short", "", typeof(short), EBaseType.I2, typeof(short), EBaseType.I2, typeof(short), EBaseType.I2, EFieldWeType.Base);
				a_o_int = new CSUtils.AField(37, "o_int", "o_int", "", typeof(int), EBaseType.I4, typeof(int), EBaseType.I4, typeof(int), EBaseType.I4, EFieldWeType.Base);
				a_o_float = new CSUtils.AField(38, "o_float", "o_float", "", typeof(float), EBaseType.R4, typeof(float), EBaseType.R4, typeof(float), EBaseType.R4, EFieldWeType.Base);
				a_o_long = new CSUtils.AField(39, "o_long", "o_long", "", typeof(long), EBaseType.I8, typeof(long), EBaseType.I8, typeof(long), EBaseType.I8, EFieldWeType.Base);
				// The three fields from here on use indices 566 to 568, outside the 10 to 39 range
				// of the attributed fields. They still go through the same dictionaries and
				// switches.
				a_ee_connectType = new CSUtils.AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.U1, typeof(byte), EBaseType.U1, typeof(byte), EBaseType.U1, EFieldWeType.Base);
				// Unlike every other descriptor here, which uses EFieldWeType.Base, this one is
				// marked EFieldWeType.UseSocektServerPool.
				a_playerClient = new CSUtils.AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, EFieldWeType.UseSocektServerPool);
                a_udpAddress = new CSUtils.AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object, EFieldWeType.Base);
            }

			// Per-instance wrappers. Every new instance needs its own set even when the static
			// descriptors already exist, because each WeField is built with this object.
			if (o__o_double == null)
			{
				o__o_double = new CSUtils.WeProtoCore.WeField(this, a_o_double);
				o__loginState = new CSUtils.WeProtoCore.WeField(this, a_loginState);
				o__playerId = new CSUtils.WeProtoCore.WeField(this, a_playerId);
				o__o_chData = new CSUtils.WeProtoCore.WeField(this, a_o_chData);
				o__o_chDatas = new CSUtils.WeProtoCore.WeField(this, a_o_chDatas);
				o__o_playerLevels = new CSUtils.WeProtoCore.WeField(this, a_o_playerLevels);
				o__o_playerId = new CSUtils.WeProtoCore.WeField(this, a_o_playerId);
				o__o_isStart = new CSUtils.WeProtoCore.WeField(this, a_o_isStart);
				o__o_isStartArr = new CSUtils.WeProtoCore.WeField(this, a_o_isStartArr);
				o__o_isSuccess = new CSUtils.WeProtoCore.WeField(this, a_o_isSuccess);
				o__o_isSuccessArr = new CSUtils.WeProtoCore.WeField(this, a_o_isSuccessArr);
				o__o_isShow = new CSUtils.WeProtoCore.WeField(this, a_o_isShow);
				o__o_isShowArr = new CSUtils.WeProtoCore.WeField(this, a_o_isShowArr);
				o__o_isShowId = new CSUtils.WeProtoCore.WeField(this, a_o_isShowId);
				o__o_isShowIdArr = new CSUtils.WeProtoCore.WeField(this, a_o_isShowIdArr);
				o__oLogin = new CSUtils.WeProtoCore.WeField(this, a_oLogin);
				o__o_LoginRespArr = new CSUtils.WeProtoCore.WeField(this, a_o_LoginRespArr);
				o__oIdLogin = new CSUtils.WeProtoCore.WeField(this, a_oIdLogin);
				o__o_IdLoginReqArr = new CSUtils.WeProtoCore.WeField(this, a_o_IdLoginReqArr);
				o__o_byte = new CSUtils.WeProtoCore.WeField(this, a_o_byte);
				o__o_short = new CSUtils.WeProtoCore.WeField(this, a_o_short);
				o__o_int = new CSUtils.WeProtoCore.WeField(this, a_o_int);
				o__o_float = new CSUtils.WeProtoCore.WeField(this, a_o_float);
				o__o_long = new CSUtils.WeProtoCore.WeField(this, a_o_long);
				o__ee_connectType = new CSUtils.WeProtoCore.WeField(this, a_ee_connectType);
				o__playerClient = new CSUtils.WeProtoCore.WeField(this, a_playerClient);
				o__udpAddress = new CSUtils.WeProtoCore.WeField(this, a_udpAddress);
			}

			// Keys are field indices, not positions, so gaps in the numbering such as 12, 22 and
			// 29 are fine. Each key must equal the index passed to the matching AField.
			__fieldIndex_fieldDic[10] = o__o_double;
			__fieldIndex_fieldDic[11] = o__loginState;
			__fieldIndex_fieldDic[13] = o__playerId;
			__fieldIndex_fieldDic[14] = o__o_chData;
			__fieldIndex_fieldDic[15] = o__o_chDatas;
			__fieldIndex_fieldDic[16] = o__o_playerLevels;
			__fieldIndex_fieldDic[17] = o__o_playerId;
			__fieldIndex_fieldDic[18] = o__o_isStart;
			__fieldIndex_fieldDic[19] = o__o_isStartArr;
			__fieldIndex_fieldDic[20] = o__o_isSuccess;
			__fieldIndex_fieldDic[21] = o__o_isSuccessArr;
			__fieldIndex_fieldDic[23] = o__o_isShow;
			__fieldIndex_fieldDic[24] = o__o_isShowArr;
			__fieldIndex_fieldDic[25] = o__o_isShowId;
			__fieldIndex_fieldDic[26] = o__o_isShowIdArr;
			__fieldIndex_fieldDic[27] = o__oLogin;
			__fieldIndex_fieldDic[28] = o__o_LoginRespArr;
			__fieldIndex_fieldDic[30] = o__oIdLogin;
			__fieldIndex_fieldDic[31] = o__o_IdLoginReqArr;
			__fieldIndex_fieldDic[35] = o__o_byte;
			__fieldIndex_fieldDic[36] = o__o_short;
			__fieldIndex_fieldDic[37] = o__o_int;
			__fieldIndex_fieldDic[38] = o__o_float;
			__fieldIndex_fieldDic[39] = o__o_long;
			__fieldIndex_fieldDic[566] = o__ee_connectType;
			__fieldIndex_fieldDic[567] = o__playerClient;
			__fieldIndex_fieldDic[568] = o__udpAddress;

			// The name dictionary uses the member names, not the display names in the attributes.
			// For example, index 27 is found under "oLogin", not "o_LoginResp".
			__fieldName_fieldDic["o_double"] = o__o_double;
			__fieldName_fieldDic["loginState"] = o__loginState;
			__fieldName_fieldDic["playerId"] = o__playerId;
			__fieldName_fieldDic["o_chData"] = o__o_chData;
			__fieldName_fieldDic["o_chDatas"] = o__o_chDatas;
			__fieldName_fieldDic["o_playerLevels"] = o__o_playerLevels;
			__fieldName_fieldDic["o_playerId"] = o__o_playerId;
			__fieldName_fieldDic["o_isStart"] = o__o_isStart;
			__fieldName_fieldDic["o_isStartArr"] = o__o_isStartArr;
			__fieldName_fieldDic["o_isSuccess"] = o__o_isSuccess;
			__fieldName_fieldDic["o_isSuccessArr"] = o__o_isSuccessArr;
			__fieldName_fieldDic["o_isShow"] = o__o_isShow;
			__fieldName_fieldDic["o_isShowArr"] = o__o_isShowArr;
			__fieldName_fieldDic["o_isShowId"] = o__o_isShowId;
			__fieldName_fieldDic["o_isShowIdArr"] = o__o_isShowIdArr;
			__fieldName_fieldDic["oLogin"] = o__oLogin;
			__fieldName_fieldDic["o_LoginRespArr"] = o__o_LoginRespArr;
			__fieldName_fieldDic["oIdLogin"] = o__oIdLogin;
			__fieldName_fieldDic["o_IdLoginReqArr"] = o__o_IdLoginReqArr;
			__fieldName_fieldDic["o_byte"] = o__o_byte;
			__fieldName_fieldDic["o_short"] = o__o_short;
			__fieldName_fieldDic["o_int"] = o__o_int;
			__fieldName_fieldDic["o_float"] = o__o_float;
			__fieldName_fieldDic["o_long"] = o__o_long;
			__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			__fieldName_fieldDic["playerClient"] = o__playerClient;
			__fieldName_fieldDic["udpAddress"] = o__udpAddress;

			// Returns the index-keyed dictionary. The name-keyed one is filled as a side effect.
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// Creates a table display descriptor for every field, once for all instances. It calls
		/// GetWeFieldDic first so the descriptors it writes to exist.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// As in GetWeFieldDic, one descriptor's tableShow stands for the whole group that is
			// set together.
			if (a_o_double.tableShow == null)
			{
				a_o_double.tableShow = new ATableShow(a_o_double, EFieldShowType.Show, "0", "100", null, 0, "");
				a_loginState.tableShow = new ATableShow(a_loginState, EFieldShowType.Show, "0", "100", null, 0, "");
				a_playerId.tableShow = new ATableShow(a_playerId, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_chData.tableShow = new ATableShow(a_o_chData, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_chDatas.tableShow = new ATableShow(a_o_chDatas, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_playerLevels.tableShow = new ATableShow(a_o_playerLevels, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_playerId.tableShow = new ATableShow(a_o_playerId, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isStart.tableShow = new ATableShow(a_o_isStart, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isStartArr.tableShow = new ATableShow(a_o_isStartArr, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isSuccess.tableShow = new ATableShow(a_o_isSuccess, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isSuccessArr.tableShow = new ATableShow(a_o_isSuccessArr, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isShow.tableShow = new ATableShow(a_o_isShow, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isShowArr.tableShow = new ATableShow(a_o_isShowArr, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isShowId.tableShow = new ATableShow(a_o_isShowId, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_isShowIdArr.tableShow = new ATableShow(a_o_isShowIdArr, EFieldShowType.Show, "0", "100", null, 0, "");
				a_oLogin.tableShow = new ATableShow(a_oLogin, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_LoginRespArr.tableShow = new ATableShow(a_o_LoginRespArr, EFieldShowType.Show, "0", "100", null, 0, "");
				a_oIdLogin.tableShow = new ATableShow(a_oIdLogin, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_IdLoginReqArr.tableShow = new ATableShow(a_o_IdLoginReqArr, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_byte.tableShow = new ATableShow(a_o_byte, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_short.tableShow = new ATableShow(a_o_short, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_int.tableShow = new ATableShow(a_o_int, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_float.tableShow = new ATableShow(a_o_float, EFieldShowType.Show, "0", "100", null, 0, "");
				a_o_long.tableShow = new ATableShow(a_o_long, EFieldShowType.Show, "0", "100", null, 0, "");
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Show, "0", "100", null, 0, "");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Show, "0", "100", null, 0, "");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Show, "0", "100", null, 0, "");
			}
		}

		/// <summary>
		/// Gives boxed access to fields by index, using the same numbers as the descriptors.
		/// </summary>
		public override object this[int fieldIndex]
		{
			get
			{
				// Value-type fields come back boxed. For example, index 17 returns the long
				// o_playerId as an object.
				switch (fieldIndex)
				{
					case 10:
						return this.o_double;
					case 11:
						return this.loginState;
					case 13:
						return this.playerId;
					case 14:
						return this.o_chData;
					case 15:
						return this.o_chDatas;
					case 16:
						return this.o_playerLevels;
					case 17:
						return this.o_playerId;
					case 18:
						return this.o_isStart;
					case 19:
						return this.o_isStartArr;
					case 20:
						return this.o_isSuccess;
					case 21:
						return this.o_isSuccessArr;
					case 23:
						return this.o_isShow;
					case 24:
						return this.o_isShowArr;
					case 25:
						return this.o_isShowId;
					case 26:
						return this.o_isShowIdArr;
					case 27:
						return this.oLogin;
					case 28:
						return this.o_LoginRespArr;
					case 30:
						return this.oIdLogin;
					case 31:
						return this.o_IdLoginReqArr;
					case 35:
						return this.o_byte;
					case 36:
						return this.o_short;
					case 37:
						return this.o_int;
					case 38:
						return this.o_float;
					case 39:
						return this.o_long;
					case 566:
						return this.ee_connectType;
					case 567:
						return this.playerClient;
					case 568:
						return this.udpAddress;
				}
				// An index with no field returns a boxed int 0, not null, so callers cannot tell
				// that result apart from a real zero field.
				return 0;
			}
			// Converts the incoming object to the field's type. A failed conversion or cast is
			// logged and not rethrown, leaving the field unchanged. An index with no matching case
			// changes nothing and logs nothing.
			set
			{
				bool _isLog = false;
				try
				{
					// The cases mirror the getter, so a field added to one switch needs the same
					// index in the other.
					switch (fieldIndex)
					{
						case 10:
							// Convert accepts any convertible value. A boxed int 5 becomes 5.0,
							// and the string "3" given to index 11 becomes 3. A byte field given
							// 300 throws OverflowException, which lands in the catch block.
							this.o_double = (double)Convert.ToDouble(value);
							break;
						case 11:
							this.loginState = (int)Convert.ToInt32(value);
							break;
						case 13:
							this.playerId = (string)Convert.ToString(value);
							break;
						case 14:
							this.o_chData = (string)Convert.ToString(value);
							break;
						case 15:
							// Array fields are not stored as given but go through
							// CArray.CopyNewArr, and two-level arrays through CopyNewArrArr.
							this.o_chDatas = CSUtils.CArray.CopyNewArr<string>(value);
							break;
						case 16:
							this.o_playerLevels = CSUtils.CArray.CopyNewArrArr<float>(value);
							break;
						case 17:
							this.o_playerId = (long)Convert.ToInt64(value);
							break;
						case 18:
							this.o_isStart = (bool)Convert.ToBoolean(value);
							break;
						case 19:
							this.o_isStartArr = CSUtils.CArray.CopyNewArr<bool>(value);
							break;
						case 20:
							this.o_isSuccess = (byte)Convert.ToByte(value);
							break;
						case 21:
							this.o_isSuccessArr = CSUtils.CArray.CopyNewArrArr<byte>(value);
							break;
						case 23:
							this.o_isShow = (double)Convert.ToDouble(value);
							break;
						case 24:
							this.o_isShowArr = CSUtils.CArray.CopyNewArr<double>(value);
							break;
						case 25:
							// A direct unboxing cast, not a conversion, so the value must already
							// be a CInt4. Anything else throws and is logged.
							this.o_isShowId = (CSUtils.CInt4)value;
							break;
						case 26:
							this.o_isShowIdArr = CSUtils.CArray.CopyNewArr<CSUtils.CInt4>(value);
							break;
						case 27:
							// Nested messages are stored by reference with a plain cast. A value
							// of another type throws InvalidCastException, which is caught below.
							this.oLogin = (LansaVio.Resp_Login)value;
							break;
						case 28:
							this.o_LoginRespArr = CSUtils.CArray.CopyNewArr<LansaVio.Resp_Login>(value);
							break;
						case 30:
							this.oIdLogin = (LansaVio.Req_IdLogin)value;
							break;
						case 31:
							this.o_IdLoginReqArr = CSUtils.CArray.CopyNewArrArr<LansaVio.Req_IdLogin>(value);
							break;
						case 35:
							this.o_byte = (byte)Convert.ToByte(value);
							break;
						case 36:
							this.o_short = (short)Convert.ToInt16(value);
							break;
						case 37:
							this.o_int = (int)Convert.ToInt32(value);
							break;
						case 38:
							this.o_float = (float)Convert.ToSingle(value);
							break;
						case 39:
							this.o_long = (long)Convert.ToInt64(value);
							break;
						case 566:
							this.ee_connectType = (byte)Convert.ToByte(value);
							break;
						case 567:
							// The client object is stored by reference. A value that does not
							// implement IPlayerClient fails the cast and is logged.
							this.playerClient = (IPlayerClient)value;
							break;
						case 568:
							this.udpAddress = (IPEndPoint)value;
							break;
					}
				}
				catch (Exception e)
				{
					// Captures the current stack with file information so the log entry shows
					// where the bad assignment came from.
					StackTrace st = new System.Diagnostics.StackTrace(true);
					// If the index is registered, the log names its WeField. Otherwise it falls
					// back to the bare index number.
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						var _field = __fieldIndex_fieldDic[fieldIndex];
						CSUtils.CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", _field, value), e, st);
				}
				else
				{
						CSUtils.CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), e, st);
					}
				}
				
			}
		}

		/// <summary>
		/// Returns an object to fill for the given field. Array fields get a new array whose outer
		/// length is len1, and nested message fields get a new instance. Scalar, string, CInt4 and
		/// the index 566 to 568 fields return the current value.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch (fieldIndex)
			{
				case 10:
						return  o_double;
				case 11:
						return  loginState;
				case 13:
						return  playerId;
				case 14:
						return  o_chData;
				case 15:
						// For example, GetNewFieldObj(15, 4) returns a string array of four nulls
						// that the caller must fill.
						return  new string[len1];
				case 16:
						return  new float[len1][];
				case 17:
						return  o_playerId;
				case 18:
						return  o_isStart;
				case 19:
						return  new bool[len1];
				case 20:
						return  o_isSuccess;
				case 21:
						return  new byte[len1][];
				case 23:
						return  o_isShow;
				case 24:
						return  new double[len1];
				case 25:
						return  o_isShowId;
				case 26:
						return  new CSUtils.CInt4[len1];
				case 27:
						// A fresh nested response with its fields unset, unlike the null that
						// InitData leaves in oLogin.
						return  new LansaVio.Resp_Login();
				case 28:
						return  new LansaVio.Resp_Login[len1];
				case 30:
						return  new LansaVio.Req_IdLogin();
				case 31:
						return  new LansaVio.Req_IdLogin[len1][];
				case 35:
						return  o_byte;
				case 36:
						return  o_short;
				case 37:
						return  o_int;
				case 38:
						return  o_float;
				case 39:
						return  o_long;
				case 566:
						return  ee_connectType;
				case 567:
						return  playerClient;
				case 568:
						return  udpAddress;
			}
			// As in the indexer getter, an unknown index gives a boxed int 0.
			return 0;
		}
}
}
