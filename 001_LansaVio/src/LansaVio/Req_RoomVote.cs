/*
 * Holds the room vote request message for the WeProtoCore framework: e_voteId, e_playerId and
 * e_voteResult, plus ee_connectType, playerClient and udpAddress, each keyed by a numeric field
 * index. GetWeFieldDic lazily builds AField descriptors, which are static and shared by every
 * instance, and WeField wrappers, which belong to each instance. It registers both in an index
 * dictionary and a name dictionary. InitData is reached through ClearData0; it resets the values
 * and records them as the descriptors' defaults. The int indexer reads and writes fields by index,
 * converting values and logging any failure. GetTableShowData attaches display metadata to the
 * same descriptors.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;
using LansaVio;

namespace LansaVio
{
	[Serializable]
	[ATitle4(0,0,3,1,"房间投票Req")]
	public class Req_RoomVote: II_RoomVoteReq<Req_RoomVote,Resp_RoomVote>
	{
		/// <summary>
		/// Tag passed to CLog.Ex when the indexer setter fails.
		/// </summary>
		private const string _tag = "Req_RoomVote";

		/// <summary>
		/// The same four numbers (0,0,3,1) appear in the class attribute and in GetTitle4, so a
		/// change to the type id has to be made in all three places.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(0,0,3,1);
		public static readonly string m__TypeTag = "房间投票Req";

		public override CInt4 m__typeId
		{
			get{ return m__TypeId; }
		}

		public override string m__typeTag
		{
			get{ return m__TypeTag; }
		}

		/// <summary>
		/// Factory used by the framework to get a fresh, empty instance of this exact message type.
		/// </summary>
		public override WeProto GetNewObj ()
		{
			return new Req_RoomVote ();
		}
			
		/// <summary>
		/// Clearing is delegated entirely to InitData, so any field added later must be reset there
		/// to be cleared.
		/// </summary>
		protected override void ClearData0 ()
		{
			InitData ();
		}

		/// <summary>清空数据</summary>
		public void InitData()
		{
						// Numeric fields reset to 0 and the player id to an empty string rather
						// than null, so a cleared message still converts cleanly through the
						// indexer.
						e_voteId = (byte)0;
						e_playerId = "";
						e_voteResult = (byte)0;
			ee_connectType = (byte)0;
			playerClient = null;
			udpAddress = null;

			// Must run before the default assignments below, because it creates the static AField
			// objects; on the first call they are still null and the writes would throw.
			GetWeFieldDic ();
						_AField_e_voteId.__defaultValue = e_voteId;
						_AField_e_playerId.__defaultValue = e_playerId;
						_AField_e_voteResult.__defaultValue = e_voteResult;
			_AField_ee_connectType.__defaultValue = ee_connectType;
			_AField_playerClient.__defaultValue = playerClient;
			_AField_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>
		/// The message has no nested WeProto children, so the given dictionary comes back
		/// unchanged, or a new empty one when null is passed.
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if (dic == null) dic = new Dictionary<WeProto, int>();
			return dic;
		}

		/// <summary>
		/// Static cache: the title is built once per class and then shared by every instance.
		/// </summary>
		static private ATitle4 _title4 = null;
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null) return _title4;
			// Built from whichever instance first asks for it.
			_title4 = new ATitle4(this,0,0,3,1,"房间投票Req");
			return _title4;
		}

		#region 字段

				
		//投票Id
		#pragma warning disable 0414
		static private AField _AField_e_voteId = null;
		#pragma warning restore 0414
		/// <summary>
		/// Each field pairs a static AField, which describes the field once per class, with a
		/// per-instance WeField that binds that description to this object.
		/// </summary>
		private WeField _WeField_e_voteId = null;
		//playerId
		#pragma warning disable 0414
		static private AField _AField_e_playerId = null;
		#pragma warning restore 0414
		private WeField _WeField_e_playerId = null;
		//投票结果
		#pragma warning disable 0414
		static private AField _AField_e_voteResult = null;
		#pragma warning restore 0414
		private WeField _WeField_e_voteResult = null;
		#pragma warning disable 0414
		static private AField _AField_ee_connectType = null;
		#pragma warning restore 0414
		private WeField _WeField_ee_connectType = null;
		//游戏玩家对线
		#pragma warning disable 0414
		static private AField _AField_playerClient = null;
		#pragma warning restore 0414
		private WeField _WeField_playerClient = null;
		#pragma warning disable 0414
		static private AField _AField_udpAddress = null;
		#pragma warning restore 0414
		private WeField _WeField_udpAddress = null;


		#endregion

		#region 字典

		/// <summary>用字段名索引得到AField</summary>
		public override Dictionary<int,WeField> GetWeFieldDic() 
		{
			// Once filled, the dictionary is returned as is, so repeated calls cost nothing and
			// the name dictionary is never refilled.
			if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;

			// The first argument is the field index (here 20), and it must match the key used in
			// both dictionaries and the indexer cases below.
			if (_AField_e_voteId == null) _AField_e_voteId = new AField(20,"e_voteId","投票Id","",typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,EFieldWeType.定长,EMatType.NUL);
			if (_AField_e_playerId == null) _AField_e_playerId = new AField(22,"e_playerId","playerId","",typeof(string),EBaseType._string,typeof(string),EBaseType._string,typeof(string),EBaseType._string,EFieldWeType.定长,EMatType.NUL);
			if (_AField_e_voteResult == null) _AField_e_voteResult = new AField(26,"e_voteResult","投票结果","",typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,EFieldWeType.定长,EMatType.NUL);
			// Unlike the other fields, this one has an empty display name.
			if (_AField_ee_connectType == null) _AField_ee_connectType = new AField(566,"ee_connectType","","",typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,EFieldWeType.定长,EMatType.NUL);
			//游戏玩家对线
			if (_AField_playerClient == null) _AField_playerClient = new AField(567,"playerClient","游戏玩家对线","",typeof(IPlayerClient),EBaseType._class,typeof(IPlayerClient),EBaseType._class,typeof(IPlayerClient),EBaseType._class,EFieldWeType.服务端本地变量,EMatType.NUL);
			if (_AField_udpAddress == null) _AField_udpAddress = new AField(568,"udpAddress","","",typeof(System.Net.IPEndPoint),EBaseType._class,typeof(System.Net.IPEndPoint),EBaseType._class,typeof(System.Net.IPEndPoint),EBaseType._class,EFieldWeType.定长,EMatType.NUL);


			// Null checks keep each WeField single per instance even if the dictionaries were
			// cleared and rebuilt.
			if (_WeField_e_voteId==null) _WeField_e_voteId = new WeField(this, _AField_e_voteId);
			if (_WeField_e_playerId==null) _WeField_e_playerId = new WeField(this, _AField_e_playerId);
			if (_WeField_e_voteResult==null) _WeField_e_voteResult = new WeField(this, _AField_e_voteResult);
			if (_WeField_ee_connectType==null) _WeField_ee_connectType = new WeField(this, _AField_ee_connectType);
			if (_WeField_playerClient==null) _WeField_playerClient = new WeField(this, _AField_playerClient);
			if (_WeField_udpAddress==null) _WeField_udpAddress = new WeField(this, _AField_udpAddress);
			// Index keys 20, 22, 26, 566, 567 and 568 repeat the numbers passed to the AField
			// constructors above.
			__fieldIndex_fieldDic[20]= _WeField_e_voteId;
			__fieldIndex_fieldDic[22]= _WeField_e_playerId;
			__fieldIndex_fieldDic[26]= _WeField_e_voteResult;
			__fieldIndex_fieldDic[566]= _WeField_ee_connectType;
			__fieldIndex_fieldDic[567]= _WeField_playerClient;
			__fieldIndex_fieldDic[568]= _WeField_udpAddress;
			// The same WeField objects are also keyed by field name, so lookups by index and by
			// name reach one shared wrapper.
			__fieldName_fieldDic["e_voteId"]= _WeField_e_voteId;
			__fieldName_fieldDic["e_playerId"]= _WeField_e_playerId;
			__fieldName_fieldDic["e_voteResult"]= _WeField_e_voteResult;
			__fieldName_fieldDic["ee_connectType"]= _WeField_ee_connectType;
			__fieldName_fieldDic["playerClient"]= _WeField_playerClient;
			__fieldName_fieldDic["udpAddress"]= _WeField_udpAddress;				
			return __fieldIndex_fieldDic;			
		}
		/// <summary>得到界面显示信息</summary>
		public override void GetTableShowData()
		{
			// Guarantees the static AFields exist before their tableShow is read.
			GetWeFieldDic();
			// Display metadata is created only once per class, since it lives on the shared static
			// AField.
			if (_AField_e_voteId.tableShow == null) _AField_e_voteId.tableShow = new ATableShow(_AField_e_voteId,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_e_playerId.tableShow == null) _AField_e_playerId.tableShow = new ATableShow(_AField_e_playerId,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_e_voteResult.tableShow == null) _AField_e_voteResult.tableShow = new ATableShow(_AField_e_voteResult,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_ee_connectType.tableShow == null) _AField_ee_connectType.tableShow = new ATableShow(_AField_ee_connectType,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_playerClient.tableShow == null) _AField_playerClient.tableShow = new ATableShow(_AField_playerClient,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_udpAddress.tableShow == null) _AField_udpAddress.tableShow = new ATableShow(_AField_udpAddress,EFieldShowType.Table_可读可写,"0","100",null,0,"");
		}

		public override object this[int fieldIndex]
		{
			get
			{
				// An unknown index falls through and yields a boxed int 0, not null.
				switch(fieldIndex)
				{
								case 20: return e_voteId;
								case 22: return e_playerId;
								case 26: return e_voteResult;
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
				}
				return 0;
			}
			set
			{
				try
				{
					switch(fieldIndex)
					{
								// Values are converted, not just cast: the string "5" or the int 5
								// both store byte 5, while 300 throws OverflowException, which is
								// caught below, and the field keeps its old value.
								case 20: e_voteId = (byte)System.Convert.ToByte(value); break;
								case 22: e_playerId = (string)System.Convert.ToString(value); break;
								case 26: e_voteResult = (byte)System.Convert.ToByte(value); break;
						case 566: ee_connectType = (byte)System.Convert.ToByte(value); break;
						// Reference fields are cast directly; null is accepted, and a value of the
						// wrong type throws InvalidCastException, which is logged below.
						case 567: playerClient = (IPlayerClient)value; break;
						case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}
				catch (Exception ex)
				{
					// The stack trace is captured here so the log shows where the bad assignment
					// came from.
					System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);
					// If the dictionary has not been built yet, or the index is unknown, the
					// message falls back to the raw index.
					if( __fieldIndex_fieldDic.ContainsKey(fieldIndex) )
					{
						WeField aField = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag,string.Format( "设置数据错误......field={0}.....value={1}", aField, value), ex,trace);
					}
					else 
					{
						CLog.Ex(_tag,string.Format( "设置数据错误......index={0}.....value={1}", fieldIndex, value), ex,trace);
					}
				}
			}
		}

		/// <summary>仅用作测试用</summary>
		public override object GetNewFieldObj(int fieldIndex,int len1 = 0,int len2 = 0)
		{
			// For this message, every case returns the field's current value; len1 and len2 are
			// not used.
			switch(fieldIndex)
			{
								case 20: return e_voteId;
								case 22: return e_playerId;
								case 26: return e_voteResult;
				case 566: return ee_connectType;
				case 567: return playerClient;
				case 568: return udpAddress;
			}
			return 0;
		}


		#endregion
	}
}
