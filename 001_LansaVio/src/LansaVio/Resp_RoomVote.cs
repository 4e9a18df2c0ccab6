/*
 * Defines the room-vote reply with type id 0,0,3,3. It carries a vote id byte, a string array of
 * player ids and a byte array of vote results, plus connection type, player client and UDP
 * endpoint entries; its base type is parameterised with Req_RoomVote and this class. GetWeFieldDic
 * creates static AField metadata once and per-instance WeField wrappers, keyed by indices 20, 24,
 * 28 and 566 to 568 and by name. InitData resets values and stores them as defaults on that
 * metadata, and the indexer and GetNewFieldObj expose the fields to index-based code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSUtils;
using CSUtils.WeProtoCore;

//代码生成器自动生成
namespace LansaVio
{
	/// <summary>房间投票Resp</summary>
	[System.Serializable]
	[ATitle4(0, 0,3,3, "房间投票Resp")]
	public class Resp_RoomVote : II_RoomVoteResp<Req_RoomVote, Resp_RoomVote>
	{
		#region 协议Type统一信息
		/// <summary>
		/// Tag used by CLog.Ex when the indexer setter fails.
		/// </summary>
		private const string _tag = "Resp_RoomVote";

		/// <summary>
		/// Created lazily by GetTitle4 and shared by all instances.
		/// </summary>
		static ATitle4 _title4 = null;
		/// <summary>
		/// Static metadata is shared per type, while the matching WeField below is per instance.
		/// </summary>
		private static AField _a_e_voteId;
		private WeField _e_voteId;
		private static AField _a_e_playerIds;
		private WeField _e_playerIds;
		private static AField _a_e_voteResults;
		private WeField _e_voteResults;
		private static AField _a_ee_connectType;
		private WeField _ee_connectType;
		private static AField _a_playerClient;
		private WeField _playerClient;
		private static AField _a_udpAddress;
		private WeField _udpAddress;
		/// <summary>类型Id</summary>
		public new static readonly CInt4 m__TypeId = CInt4.Get(0, 0,3,3);
		/// <summary>类型Tag</summary>
		public new static readonly string m__TypeTag = "房间投票Resp";
		/// <summary>类型Id</summary>
		public override CInt4 m__typeId { get { return m__TypeId; } }
		/// <summary>类型Tag</summary>
		public override string m__typeTag { get { return m__TypeTag; } }
		/// <summary>获取一个新的空的自己的实例</summary>
		public override WeProto GetNewObj()
		{
			return new Resp_RoomVote();
		}
		/// <summary>清空数据</summary>
		protected sealed override void ClearData0()
		{
			// Clearing runs InitData, so the vote data goes back to the recorded defaults.
			InitData();
		}
		#endregion

		/// <summary>类的构造函数</summary>
		public Resp_RoomVote() : base() { }

		/// <summary>重置初始化空数据</summary>
		public void InitData()
		{
			e_voteId = 0;
			// Player ids reset to an empty array but vote results reset to null, so code reading
			// e_voteResults after a reset has to handle null.
			e_playerIds = new string[0];
			e_voteResults = null;
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			//快速赋值数据，设置默认值
			GetWeFieldDic();
			_a_e_voteId.__defaultValue = e_voteId;
			_a_e_playerIds.__defaultValue = e_playerIds;
			_a_e_voteResults.__defaultValue = e_voteResults;
			_a_ee_connectType.__defaultValue = ee_connectType;
			_a_playerClient.__defaultValue = playerClient;
			_a_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>首先调用，获取自己数组内所有的客户端数据类实例，主要用于断线保护机制和服务器存储，这是非常有必要的，按照经验似乎每次都会忘记</summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			// Neither array holds WeProto objects, so nothing is added to the dictionary.
			if (dic == null) dic = new Dictionary<WeProto, int>();

			return dic;
		}

		/// <summary>获取类型信息的额外信息</summary>
		public override ATitle4 GetTitle4()
		{
			// The first caller's instance is passed to ATitle4, and later calls reuse that object.
			if (_title4 != null) return _title4;
			_title4 = new ATitle4(this,0, 0,3,3, "房间投票Resp");
			return _title4;
		}

		/// <summary>获取自己所有的字段信息，链接</summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// Skips all work once the index dictionary has entries.
			if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
			if (_a_e_voteId == null) _a_e_voteId = new AField(20, "e_voteId", "投票Id", "", typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, EFieldWeType.Normal);
			// A string array: base type Array with String elements, which is why the setter and
			// GetNewFieldObj treat it as an array.
			if (_a_e_playerIds == null) _a_e_playerIds = new AField(24, "e_playerIds", "playerIds", "", typeof(string[]), EBaseType.Array, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Normal);
			// Declared as ByteArray with UByte elements rather than Array, and the setter and
			// GetNewFieldObj handle it differently from e_playerIds.
			if (_a_e_voteResults == null) _a_e_voteResults = new AField(28, "e_voteResults", "投票结果", "", typeof(byte[]), EBaseType.ByteArray, typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, EFieldWeType.Normal);
			if (_a_ee_connectType == null) _a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, typeof(byte), EBaseType.UByte, EFieldWeType.Normal);
			if (_a_playerClient == null) _a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.IInt4, typeof(IPlayerClient), EBaseType.IInt4, typeof(IPlayerClient), EBaseType.IInt4, EFieldWeType.ExternImp);
			if (_a_udpAddress == null) _a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.IInt4, typeof(System.Net.IPEndPoint), EBaseType.IInt4, typeof(System.Net.IPEndPoint), EBaseType.IInt4, EFieldWeType.Normal);
			#region 初始化字段
			// All six wrappers are created in this one block, so one null check covers them.
			if(_e_voteId == null)
			{
				_e_voteId = new WeField(this, _a_e_voteId);
				_e_playerIds = new WeField(this, _a_e_playerIds);
				_e_voteResults = new WeField(this, _a_e_voteResults);
				_ee_connectType = new WeField(this, _a_ee_connectType);
				_playerClient = new WeField(this, _a_playerClient);
				_udpAddress = new WeField(this, _a_udpAddress);
			}
			#endregion
			// The index dictionary and the name dictionary share the same WeField objects.
			__fieldIndex_fieldDic[20] = _e_voteId;
			__fieldIndex_fieldDic[24] = _e_playerIds;
			__fieldIndex_fieldDic[28] = _e_voteResults;
			__fieldIndex_fieldDic[566] = _ee_connectType;
			__fieldIndex_fieldDic[567] = _playerClient;
			__fieldIndex_fieldDic[568] = _udpAddress;
			__fieldName_fieldDic["e_voteId"] = _e_voteId;
			__fieldName_fieldDic["e_playerIds"] = _e_playerIds;
			__fieldName_fieldDic["e_voteResults"] = _e_voteResults;
			__fieldName_fieldDic["ee_connectType"] = _ee_connectType;
			__fieldName_fieldDic["playerClient"] = _playerClient;
			__fieldName_fieldDic["udpAddress"] = _udpAddress;
			return __fieldIndex_fieldDic;
		}

		/// <summary>获取字段的额外显示数据，用于excel表显示等</summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// One field's tableShow guards the whole block.
			if (_a_e_voteId.tableShow == null)
			{
				_a_e_voteId.tableShow = new ATableShow(_a_e_voteId, EFieldShowType.数值, "0", "100");
				_a_e_playerIds.tableShow = new ATableShow(_a_e_playerIds, EFieldShowType.数值, "0", "100");
				_a_e_voteResults.tableShow = new ATableShow(_a_e_voteResults, EFieldShowType.数值, "0", "100");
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
					case 20: return e_voteId;
					case 24: return e_playerIds;
					case 28: return e_voteResults;
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
				}
				// An unknown index gives a boxed int 0.
				return 0;
			}
			set {
				try
				{
					switch (fieldIndex)
					{
						// Convert.ToByte throws on values outside 0 to 255, e.g. 256, and the vote
						// id keeps its old value.
						case 20: e_voteId = Convert.ToByte(value); break;
						// Player ids go through CArray.CopyNewArr<string> before they are stored.
						case 24: e_playerIds = CArray.CopyNewArr<string>(value); break;
						// A plain cast stores the caller's array reference itself, so later
						// changes to that array show in this message; a value that is not a byte[]
						// throws InvalidCastException.
						case 28: e_voteResults = (byte[])value; break;
						case 566: ee_connectType = Convert.ToByte(value); break;
						case 567: playerClient = (IPlayerClient)value; break;
						case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}
				catch (System.Exception ex)
				{
					// The failure is logged and not rethrown; an index with no case never throws
					// and is ignored.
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
		/// Result shapes differ by field: index 24 gets a new array, while the scalars and the byte
		/// array come back as their current values.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch (fieldIndex)
			{
			case 20: return e_voteId;
			// A fresh string array of len1 null entries, e.g. len1 = 2 gives two nulls; len2 is
			// unused.
			case 24: return new string[len1];
			// Returns the current byte array, which may be null after InitData, rather than
			// allocating one.
			case 28: return e_voteResults;
			case 566: return ee_connectType;
			case 567: return playerClient;
			case 568: return udpAddress;
			}
			return 0;
		}
	}
}
