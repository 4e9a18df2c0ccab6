/*
 * Defines a message type with type id 0,0,3,5. It carries a frame index and a room password, plus
 * connection type, player client and UDP endpoint entries. GetWeFieldDic builds static AField
 * metadata once per type and per-instance WeField wrappers, and registers them by index and by
 * name. InitData resets the values and then records them as defaults on that metadata; it calls
 * GetWeFieldDic itself so the metadata exists first. The int indexer and GetNewFieldObj let
 * generic code read and write fields through indices 11, 13, 566, 567 and 568.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSUtils;
using CSUtils.WeProtoCore;

//代码生成器自动生成
namespace LansaVio
{
	/// <summary>请求恢复帧数据.Req_RecoverFrame</summary>
	[System.Serializable]
	[ATitle4(0, 0,3,5, "请求恢复帧数据.Req_RecoverFrame")]
	public class Req_RecoverFrame : IIProtocol
	{
		#region 协议Type统一信息
		/// <summary>
		/// Tag passed to CLog.Ex when the indexer setter fails, so each log line names this type.
		/// </summary>
		private const string _tag = "Req_RecoverFrame";

		/// <summary>
		/// Shared by every instance and filled lazily by GetTitle4.
		/// </summary>
		static ATitle4 _title4 = null;
		/// <summary>
		/// AField entries are static, so all instances share one metadata object per field, while
		/// each WeField is per instance and wraps that metadata together with this object.
		/// </summary>
		private static AField _a_o_recoverFrameIndex;
		private WeField _o_recoverFrameIndex;
		private static AField _a_o_roomPassword;
		private WeField _o_roomPassword;
		private static AField _a_ee_connectType;
		private WeField _ee_connectType;
		private static AField _a_playerClient;
		private WeField _playerClient;
		private static AField _a_udpAddress;
		private WeField _udpAddress;
		/// <summary>
		/// This field is not registered in GetWeFieldDic or in the indexer, so code that works by
		/// field index never sees it.
		/// </summary>
		public ushort o_roomId;
		/// <summary>
		/// Index 11 here matches the index given to its AField in GetWeFieldDic and the indexer
		/// cases; these have to change together.
		/// </summary>
		[AField(11, "", "", 10)]
		public uint o_recoverFrameIndex;
		[AField(13, "", "", 10)]
		public string o_roomPassword;
		/// <summary>类型Id</summary>
		public new static readonly CInt4 m__TypeId = CInt4.Get(0, 0,3,5);
		/// <summary>类型Tag</summary>
		public new static readonly string m__TypeTag = "请求恢复帧数据.Req_RecoverFrame";
		/// <summary>类型Id</summary>
		public override CInt4 m__typeId { get { return m__TypeId; } }
		/// <summary>类型Tag</summary>
		public override string m__typeTag { get { return m__TypeTag; } }
		/// <summary>获取一个新的空的自己的实例</summary>
		public override WeProto GetNewObj()
		{
			return new Req_RecoverFrame();
		}
		/// <summary>清空数据</summary>
		protected sealed override void ClearData0()
		{
			// Clearing reuses InitData, so a cleared message ends up with the same values that
			// InitData records as defaults.
			InitData();
		}
		#endregion

		/// <summary>类的构造函数</summary>
		public Req_RecoverFrame() : base() { }

		/// <summary>重置初始化空数据</summary>
		public void InitData()
		{
			// The values set here become the defaults written into the shared metadata below.
			o_recoverFrameIndex = 0;
			o_roomPassword = "";
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			//快速赋值数据，设置默认值
			GetWeFieldDic();
			_a_o_recoverFrameIndex.__defaultValue = o_recoverFrameIndex;
			_a_o_roomPassword.__defaultValue = o_roomPassword;
			_a_ee_connectType.__defaultValue = ee_connectType;
			_a_playerClient.__defaultValue = playerClient;
			_a_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>首先调用，获取自己数组内所有的客户端数据类实例，主要用于断线保护机制和服务器存储，这是非常有必要的，按照经验似乎每次都会忘记</summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			// There are no nested objects to register, so the given or new dictionary comes back
			// unchanged.
			if (dic == null) dic = new Dictionary<WeProto, int>();

			return dic;
		}

		/// <summary>获取类型信息的额外信息</summary>
		public override ATitle4 GetTitle4()
		{
			// The instance that calls this first is the one passed to ATitle4, and later calls on
			// any instance return that same object.
			if (_title4 != null) return _title4;
			_title4 = new ATitle4(this,0, 0,3,5, "请求恢复帧数据.Req_RecoverFrame");
			return _title4;
		}

		/// <summary>获取自己所有的字段信息，链接</summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// Once the index dictionary has entries, this early return skips all rebuilding, so
			// anything below runs only while it is empty.
			if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
			// The first argument (11, 13, 566, 567, 568) is the key used in both dictionaries and
			// in the indexer cases; all three must stay aligned.
			if (_a_o_recoverFrameIndex == null) _a_o_recoverFrameIndex = new AField(11, "o_recoverFrameIndex", "", "", typeof(uint), EBaseType.UInt, typeof(uint), EBaseType.UInt, typeof(uint), EBaseType.UInt, EFieldWeType.Normal);
			if (_a_o_roomPassword == null) _a_o_roomPassword = new AField(13, "o_roomPassword", "", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Normal);
			if (_a_ee_connectType == null) _a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, EFieldWeType.Normal);
			if (_a_playerClient == null) _a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.IInt4, typeof(IPlayerClient), EBaseType.IInt4, typeof(IPlayerClient), EBaseType.IInt4, EFieldWeType.ExternImp);
			if (_a_udpAddress == null) _a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.IInt4, typeof(System.Net.IPEndPoint), EBaseType.IInt4, typeof(System.Net.IPEndPoint), EBaseType.IInt4, EFieldWeType.Normal);
			#region 初始化字段
			// Only the first wrapper is tested because all five are created together in this
			// block.
			if(_o_recoverFrameIndex == null)
			{
				_o_recoverFrameIndex = new WeField(this, _a_o_recoverFrameIndex);
				_o_roomPassword = new WeField(this, _a_o_roomPassword);
				_ee_connectType = new WeField(this, _a_ee_connectType);
				_playerClient = new WeField(this, _a_playerClient);
				_udpAddress = new WeField(this, _a_udpAddress);
			}
			#endregion
			// Both dictionaries point at the same WeField objects, so a lookup by index and a
			// lookup by name reach one wrapper.
			__fieldIndex_fieldDic[11] = _o_recoverFrameIndex;
			__fieldIndex_fieldDic[13] = _o_roomPassword;
			__fieldIndex_fieldDic[566] = _ee_connectType;
			__fieldIndex_fieldDic[567] = _playerClient;
			__fieldIndex_fieldDic[568] = _udpAddress;
			__fieldName_fieldDic["o_recoverFrameIndex"] = _o_recoverFrameIndex;
			__fieldName_fieldDic["o_roomPassword"] = _o_roomPassword;
			__fieldName_fieldDic["ee_connectType"] = _ee_connectType;
			__fieldName_fieldDic["playerClient"] = _playerClient;
			__fieldName_fieldDic["udpAddress"] = _udpAddress;
			return __fieldIndex_fieldDic;
		}

		/// <summary>获取字段的额外显示数据，用于excel表显示等</summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// The first field's tableShow stands in for all five, since they are assigned together
			// with identical arguments.
			if (_a_o_recoverFrameIndex.tableShow == null)
			{
				_a_o_recoverFrameIndex.tableShow = new ATableShow(_a_o_recoverFrameIndex, EFieldShowType.数值, "0", "100");
				_a_o_roomPassword.tableShow = new ATableShow(_a_o_roomPassword, EFieldShowType.数值, "0", "100");
				_a_ee_connectType.tableShow = new ATableShow(_a_ee_connectType, EFieldShowType.数值, "0", "100");
				_a_playerClient.tableShow = new ATableShow(_a_playerClient, EFieldShowType.数值, "0", "100");
				_a_udpAddress.tableShow = new ATableShow(_a_udpAddress, EFieldShowType.数值, "0", "100");
			}
		}

		#region 字段索引器
		/// <summary>通过字段整数类型，设置属性值（属性名称）</summary>
		public override object this[int fieldIndex] {
			get {
				switch (fieldIndex)
				{
					case 11: return o_recoverFrameIndex;
					case 13: return o_roomPassword;
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
				}
				// An unknown index gives a boxed int 0 rather than null or an exception.
				return 0;
			}
			set {
				try
				{
					switch (fieldIndex)
					{
						// Convert.ToUInt32 throws on negative or too-large input, e.g. -1 or
						// 5000000000; that lands in the catch and leaves the field unchanged.
						case 11: o_recoverFrameIndex = Convert.ToUInt32(value); break;
						// Convert.ToString turns a null object into an empty string, which matches
						// the InitData default.
						case 13: o_roomPassword = Convert.ToString(value); break;
						// Values below 0 or above 255 throw OverflowException here.
						case 566: ee_connectType = Convert.ToByte(value); break;
						// A null value casts without error, but a value of another type throws
						// InvalidCastException.
						case 567: playerClient = (IPlayerClient)value; break;
						case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}
				catch (System.Exception ex)
				{
					// Failures are logged and swallowed, so callers get no exception. The log
					// names the field when the index is registered, otherwise the raw index. An
					// index with no case never gets here and is ignored silently.
					System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						WeField field = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", ex, st);
					}
					else
					{
						CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, st);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Every case returns the current value rather than a new object, because none of these
		/// fields is an array; len1 and len2 are not read.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch (fieldIndex)
			{
			case 11: return o_recoverFrameIndex;
			case 13: return o_roomPassword;
			case 566: return ee_connectType;
			case 567: return playerClient;
			case 568: return udpAddress;
			}
			return 0;
		}
	}
}
