/*
 * Defines the reply type with id 0,0,3,6. Its main payload is an array of Dto_ProtoArr objects at
 * field index 13, plus connection type, player client and UDP endpoint entries at 566 to 568.
 * GetWeFieldDic lazily builds static AField metadata and per-instance WeField wrappers, InitData
 * resets values and records defaults on that metadata, and the indexer and GetNewFieldObj give
 * index-based access. Unlike the request, GetSubWeProtoObjDic hands the array to WeArrToDic, and
 * GetNewFieldObj allocates a fresh array sized by len1 for index 13.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSUtils;
using CSUtils.WeProtoCore;

//代码生成器自动生成
namespace LansaVio
{
	/// <summary>请求恢复帧数据.Resp_RecoverFrame</summary>
	[System.Serializable]
	[ATitle4(0, 0,3,6, "请求恢复帧数据.Resp_RecoverFrame")]
	public class Resp_RecoverFrame : IIProtocol
	{
		#region 协议Type统一信息
		private const string _tag = "Resp_RecoverFrame";

		static ATitle4 _title4 = null;
		private static AField _a_data;
		private WeField __data;
		private static AField _a_ee_connectType;
		private WeField _ee_connectType;
		private static AField _a_playerClient;
		private WeField _playerClient;
		private static AField _a_udpAddress;
		private WeField _udpAddress;
		/// <summary>
		/// Index 13 is also the request type's password index, so an index only has meaning
		/// together with its type.
		/// </summary>
		[AField(13, "", "", 10)]
		public Dto_ProtoArr[] _data;
		/// <summary>
		/// o_data is not registered in GetWeFieldDic or in the indexer, so index-based code reads
		/// and writes only _data.
		/// </summary>
		public List<Dto_ProtoArr> o_data = new List<Dto_ProtoArr>();
		/// <summary>类型Id</summary>
		public new static readonly CInt4 m__TypeId = CInt4.Get(0, 0,3,6);
		/// <summary>类型Tag</summary>
		public new static readonly string m__TypeTag = "请求恢复帧数据.Resp_RecoverFrame";
		/// <summary>类型Id</summary>
		public override CInt4 m__typeId { get { return m__TypeId; } }
		/// <summary>类型Tag</summary>
		public override string m__typeTag { get { return m__TypeTag; } }
		/// <summary>获取一个新的空的自己的实例</summary>
		public override WeProto GetNewObj()
		{
			return new Resp_RecoverFrame();
		}
		/// <summary>清空数据</summary>
		protected sealed override void ClearData0()
		{
			InitData();
		}
		#endregion

		/// <summary>类的构造函数</summary>
		public Resp_RecoverFrame() : base() { }

		/// <summary>重置初始化空数据</summary>
		public void InitData()
		{
			// An empty array rather than null, so _data can be iterated after a reset without a
			// null check; this same array object becomes the metadata default below.
			_data = new Dto_ProtoArr[0];
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			//快速赋值数据，设置默认值
			GetWeFieldDic();
			_a_data.__defaultValue = _data;
			_a_ee_connectType.__defaultValue = ee_connectType;
			_a_playerClient.__defaultValue = playerClient;
			_a_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>首先调用，获取自己数组内所有的客户端数据类实例，主要用于断线保护机制和服务器存储，这是非常有必要的，按照经验似乎每次都会忘记</summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if (dic == null) dic = new Dictionary<WeProto, int>();
			// The array and the dictionary are passed to WeArrToDic; a null _data adds nothing.
			if (_data != null) _data.WeArrToDic(dic);

			return dic;
		}

		/// <summary>获取类型信息的额外信息</summary>
		public override ATitle4 GetTitle4()
		{
			// Cached static title; the instance that calls first is the one stored.
			if (_title4 != null) return _title4;
			_title4 = new ATitle4(this,0, 0,3,6, "请求恢复帧数据.Resp_RecoverFrame");
			return _title4;
		}

		/// <summary>获取自己所有的字段信息，链接</summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// Returns early once entries exist, so the code below runs only while this instance's
			// index dictionary is empty.
			if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
			// Declared as Array with Dto_ProtoArr elements of base type Object, which marks each
			// element as a nested object rather than a scalar.
			if (_a_data == null) _a_data = new AField(13, "_data", "", "", typeof(Dto_ProtoArr[]), EBaseType.Array, typeof(Dto_ProtoArr), EBaseType.Object, typeof(Dto_ProtoArr), EBaseType.Object, EFieldWeType.Normal);
			if (_a_ee_connectType == null) _a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, EFieldWeType.Normal);
			if (_a_playerClient == null) _a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.IInt4, typeof(IPlayerClient), EBaseType.IInt4, typeof(IPlayerClient), EBaseType.IInt4, EFieldWeType.ExternImp);
			if (_a_udpAddress == null) _a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.IInt4, typeof(System.Net.IPEndPoint), EBaseType.IInt4, typeof(System.Net.IPEndPoint), EBaseType.IInt4, EFieldWeType.Normal);
			#region 初始化字段
			// The four wrappers are always built together, so testing __data alone is enough.
			if(__data == null)
			{
				__data = new WeField(this, _a_data);
				_ee_connectType = new WeField(this, _a_ee_connectType);
				_playerClient = new WeField(this, _a_playerClient);
				_udpAddress = new WeField(this, _a_udpAddress);
			}
			#endregion
			__fieldIndex_fieldDic[13] = __data;
			__fieldIndex_fieldDic[566] = _ee_connectType;
			__fieldIndex_fieldDic[567] = _playerClient;
			__fieldIndex_fieldDic[568] = _udpAddress;
			__fieldName_fieldDic["_data"] = __data;
			__fieldName_fieldDic["ee_connectType"] = _ee_connectType;
			__fieldName_fieldDic["playerClient"] = _playerClient;
			__fieldName_fieldDic["udpAddress"] = _udpAddress;
			return __fieldIndex_fieldDic;
		}

		/// <summary>获取字段的额外显示数据，用于excel表显示等</summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// _a_data's tableShow acts as the guard for all four fields.
			if (_a_data.tableShow == null)
			{
				_a_data.tableShow = new ATableShow(_a_data, EFieldShowType.数值, "0", "100");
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
					case 13: return _data;
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
				}
				// An unregistered index returns a boxed int 0.
				return 0;
			}
			set {
				try
				{
					switch (fieldIndex)
					{
						// The value goes through CArray.CopyNewArr before it is stored; if that
						// throws, the catch below logs it and _data keeps its old value.
						case 13: _data = CArray.CopyNewArr<Dto_ProtoArr>(value); break;
						// Bytes outside 0 to 255 throw OverflowException, which is logged below.
						case 566: ee_connectType = Convert.ToByte(value); break;
						case 567: playerClient = (IPlayerClient)value; break;
						case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}
				catch (System.Exception ex)
				{
					// The error is logged with the field when the index is registered, otherwise
					// with the raw index, and is never rethrown.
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

		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch (fieldIndex)
			{
			// Returns a new array, e.g. len1 = 3 gives three null entries; len2 is ignored and the
			// current _data is left untouched.
			case 13: return new Dto_ProtoArr[len1];
			case 566: return ee_connectType;
			case 567: return playerClient;
			case 568: return udpAddress;
			}
			// An unknown index gives a boxed int 0.
			return 0;
		}
	}
}
