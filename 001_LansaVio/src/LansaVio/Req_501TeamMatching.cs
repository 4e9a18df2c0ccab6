/*
 * Three message classes make up a team-matching exchange: a request, its response, and a cancel
 * request. Each maps numbered fields to typed members so the CSUtils.WeProtoCore framework can
 * read and write them by index or by name. Each class lazily builds static AField descriptors
 * shared by all its instances, then per-instance WeField wrappers, and registers them in index and
 * name dictionaries from the base type. InitData resets the members and calls GetWeFieldDic first,
 * because it then writes default values into those static descriptors. The attribute, the
 * dictionaries, the indexer and GetNewFieldObj all key on the same field numbers, so changing a
 * number in one place means changing it in all of them.
 */
using System;
using CSUtils;
using CSUtils.CC;

using CSUtils.WeProtoCore;
using System.Collections.Generic;

namespace LansaVio
{
    
    /// <summary>
    /// Request message whose own fields are a package name (index 11) and a room id (index 14). The
    /// connection type, player client and UDP endpoint at indices 566–568 are assigned but not
    /// declared here, so they come from the IIProtocol base.
    /// </summary>
    [Serializable]
    [CSUtils.ATitle4(0, 0, 3, 13, "组队匹配_邀请其他玩家.Req", null, null, null, 1)]
       public class Req_501TeamMatching:IIProtocol
    {
    	/// <summary>
    	/// Category passed to CLog.Ex when the indexer setter fails to convert a value.
    	/// </summary>
    	private const string _tag = "Req_501TeamMatching";

		/// <summary>
		/// The four numbers given to CInt4.Get must match the ATitle4 attribute and the arguments
		/// in GetTitle4; all three carry 0, 0, 3, 13.
		/// </summary>
		static public readonly CSUtils.CInt4 m__TypeId = CSUtils.CInt4.Get( 0, 0, 3, 13 );
		static public readonly string m__TypeTag = "组队匹配_邀请其他玩家.Req";

		/// <summary>
		/// The instance accessors return the static values, so code holding only a base reference
		/// still sees this class's id and tag.
		/// </summary>
		public override CSUtils.CInt4 m__typeId
		{
			get{ return m__TypeId;}
		}
		public override string m__typeTag
		{
			get{ return m__TypeTag;}
		}
		
		/// <summary>
		/// Returns a fresh instance rather than a copy; its members hold their declared initial
		/// values until InitData or ClearData0 runs.
		/// </summary>
		public override CSUtils.WeProtoCore.WeProto GetNewObj()
		{
			return new Req_501TeamMatching();
		}
		
		/// <summary>
		/// Clearing goes through InitData, so a cleared object and a freshly initialised one hold
		/// the same defaults.
		/// </summary>
		protected override void ClearData0()
		{
			InitData();
		}

		/// <summary>
		/// Cached once per class, not per instance, by GetTitle4.
		/// </summary>
		private static CSUtils.ATitle4 _title4;	

		/// <summary>
		/// Resets every member, then calls GetWeFieldDic so the static descriptors exist before
		/// their __defaultValue is written. Without that call the a_ fields would still be null on
		/// the first run and the assignments would throw. Because the descriptors are static, every
		/// call rewrites the shared defaults, with the same values each time.
		/// </summary>
		public void InitData()
		{
			o_roomId = 0;
			o_gamePackageName="";
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			GetWeFieldDic();
			a_o_gamePackageName.__defaultValue = o_gamePackageName;
			a_o_roomId.__defaultValue = o_roomId;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>
		/// This message holds no nested WeProto members, so nothing is added. The caller's
		/// dictionary is returned as is, or a new empty one when the argument is null.
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if(dic == null) dic = new Dictionary<WeProto, int>();

			return dic;			
		}
		
		/// <summary>
		/// Built on the first call using the calling instance; every later call, from any instance,
		/// gets that same object back.
		/// </summary>
		public override CSUtils.ATitle4 GetTitle4()
		{
			if( _title4 != null) return _title4;
			_title4 = new CSUtils.ATitle4( this, 0, 0, 3, 13, "组队匹配_邀请其他玩家.Req", null, null, "", 1);
			return _title4;
		}
		
		/// <summary>
		/// The index 11 in this attribute must equal the key used in GetWeFieldDic, the indexer and
		/// GetNewFieldObj.
		/// </summary>
		[AField(11, "包名", "", 10)]
		public string o_gamePackageName;
		private static CSUtils.AField a_o_gamePackageName;
		private CSUtils.WeProtoCore.WeField o__o_gamePackageName;

		[AField(14, "", "", 10)]
		public ushort o_roomId;
		private static CSUtils.AField a_o_roomId;
		private CSUtils.WeProtoCore.WeField o__o_roomId;

		private static CSUtils.AField a_ee_connectType;
		private CSUtils.WeProtoCore.WeField o__ee_connectType;

		private static CSUtils.AField a_playerClient;
		private CSUtils.WeProtoCore.WeField o__playerClient; 

		private static CSUtils.AField a_udpAddress;
		private CSUtils.WeProtoCore.WeField o__udpAddress; 

		/// <summary>
		/// Once the index dictionary holds any entry, the method returns it unchanged, so
		/// registration happens only on the first call per instance. Static AField descriptors are
		/// created once per class; per-instance WeField wrappers then bind those descriptors to
		/// this object. Both dictionaries are filled with the same wrappers, one keyed by field
		/// number and the other by member name.
		/// </summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			if(__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;

			// Only a_o_gamePackageName is tested; the other four descriptors are created in the
			// same block, so they are treated as existing whenever it does.
			if(a_o_gamePackageName == null){
				a_o_gamePackageName = new CSUtils.AField(11, "o_gamePackageName", "包名", "", typeof(string), EBaseType.t_string, typeof(string), EBaseType.t_string, typeof(string), EBaseType.t_string, EFieldWeType.other, EMatType.None);
				a_o_roomId= new CSUtils.AField(14, "o_roomId", "", "", typeof(ushort), EBaseType.t_ushort, typeof(ushort), EBaseType.t_ushort, typeof(ushort), EBaseType.t_ushort, EFieldWeType.other, EMatType.None);
				a_ee_connectType = new CSUtils.AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, EFieldWeType.other, EMatType.None);
				// The player client is marked EFieldWeType.in_wayconn, while the other four fields
				// use EFieldWeType.other.
				a_playerClient = new CSUtils.AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.t_other, typeof(IPlayerClient), EBaseType.t_other, typeof(IPlayerClient), EBaseType.t_other, EFieldWeType.in_wayconn, EMatType.None);
				a_udpAddress = new CSUtils.AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.t_other, typeof(System.Net.IPEndPoint), EBaseType.t_other, typeof(System.Net.IPEndPoint), EBaseType.t_other, EFieldWeType.other, EMatType.None);
			}

			if(o__o_gamePackageName == null){
				o__o_gamePackageName = new CSUtils.WeProtoCore.WeField(this, a_o_gamePackageName);
				o__o_roomId= new CSUtils.WeProtoCore.WeField(this, a_o_roomId);
				o__ee_connectType= new CSUtils.WeProtoCore.WeField(this, a_ee_connectType);
				o__playerClient= new CSUtils.WeProtoCore.WeField(this, a_playerClient);
				o__udpAddress= new CSUtils.WeProtoCore.WeField(this, a_udpAddress);
			}
			__fieldIndex_fieldDic[11] = o__o_gamePackageName;
			__fieldIndex_fieldDic[14] = o__o_roomId;
			__fieldIndex_fieldDic[566] = o__ee_connectType;
			__fieldIndex_fieldDic[567] = o__playerClient;
			__fieldIndex_fieldDic[568] = o__udpAddress;
			
			
			
			
			
			__fieldName_fieldDic["o_gamePackageName"] = o__o_gamePackageName;
			__fieldName_fieldDic["o_roomId"] = o__o_roomId;
			__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			__fieldName_fieldDic["playerClient"] = o__playerClient;
			__fieldName_fieldDic["udpAddress"] = o__udpAddress;


			
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// Calls GetWeFieldDic first so the static descriptors are non-null before their tableShow
		/// is read. The display settings are then attached once per class, guarded by the first
		/// descriptor.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();

			if(a_o_gamePackageName.tableShow == null){
				a_o_gamePackageName.tableShow = new CSUtils.ATableShow(a_o_gamePackageName, CSUtils.EFieldShowType.show, "0", "100");
				a_o_roomId.tableShow = new CSUtils.ATableShow(a_o_roomId, CSUtils.EFieldShowType.show, "0", "100");
				a_ee_connectType.tableShow = new CSUtils.ATableShow(a_ee_connectType, CSUtils.EFieldShowType.show, "0", "100");
				a_playerClient.tableShow = new CSUtils.ATableShow(a_playerClient, CSUtils.EFieldShowType.show, "0", "100");
				a_udpAddress.tableShow = new CSUtils.ATableShow(a_udpAddress, CSUtils.EFieldShowType.show, "0", "100");
			}
		}
		
		/// <summary>
		/// Reads and writes members by field number, boxing value types. An unregistered number
		/// reads as a boxed int 0, not null.
		/// </summary>
		public override object this[int fieldIndex]
		{
			get{
				switch(fieldIndex)
				{
				case 11: return o_gamePackageName;
				case 14: return o_roomId;
				case 566: return ee_connectType;
				case 567: return playerClient;
				case 568: return udpAddress;
				}
				return 0;}
			// Each case converts the incoming object to the member's type. Setting index 14 to
			// 70000 makes Convert.ToUInt16 throw OverflowException, and setting 567 to an object
			// that is not an IPlayerClient throws InvalidCastException. Either exception is caught
			// and logged, and the member keeps its old value. A null value for index 11 becomes an
			// empty string through Convert.ToString. An index that matches no case is ignored
			// without logging.
			set{
				try{
					switch(fieldIndex)
					{
					case 11: o_gamePackageName = Convert.ToString(value); break;
					case 14: o_roomId = Convert.ToUInt16(value); break;
					case 566: ee_connectType = Convert.ToByte(value); break;
					case 567: playerClient = (IPlayerClient)value; break;
					case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}catch(Exception ex){
					var st = new System.Diagnostics.StackTrace(true);
					if(__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						CSUtils.WeProtoCore.WeField f = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", f, value), ex, st);
					}else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the member's current value for the given field number, using the same mapping as
		/// the indexer getter and a boxed 0 for unknown numbers.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch(fieldIndex)
			{
			case 11: return o_gamePackageName;
			case 14: return o_roomId;
			case 566: return ee_connectType;
			case 567: return playerClient;
			case 568: return udpAddress;
			}
			return 0;
		}
	}
    
    
    /// <summary>
    /// Response message with a state byte (index 11), a room id (index 13) and a signed countdown
    /// (index 16), plus the inherited fields at 566–568. Its type id is 0, 0, 3, 14, one above the
    /// request's.
    /// </summary>
    [Serializable]
    [CSUtils.ATitle4(0, 0, 3, 14, "组队匹配_邀请其他玩家.Resp", null, null, null, 1)]
    public class Resp_501TeamMatching:IIProtocol
    {
    	private const string _tag = "Resp_501TeamMatching";

		static public readonly CSUtils.CInt4 m__TypeId = CSUtils.CInt4.Get( 0, 0, 3, 14 );
		static public readonly string m__TypeTag = "组队匹配_邀请其他玩家.Resp";

		public override CSUtils.CInt4 m__typeId
		{
			get{ return m__TypeId;}
		}
		public override string m__typeTag
		{
			get{ return m__TypeTag;}
		}
		
		public override CSUtils.WeProtoCore.WeProto GetNewObj()
		{
			return new Resp_501TeamMatching();
		}
		
		protected override void ClearData0()
		{
			InitData();
		}

		private static CSUtils.ATitle4 _title4;	

		/// <summary>
		/// The same ordering rule holds as in the request: GetWeFieldDic must run before the
		/// __defaultValue writes. All three own fields reset to 0.
		/// </summary>
		public void InitData()
		{
			o_state = 0;
			o_roomId = 0;
			o_roomStartCountdown = 0;
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			GetWeFieldDic();
			a_o_state.__defaultValue = o_state;
			a_o_roomId.__defaultValue = o_roomId;
			a_o_roomStartCountdown.__defaultValue = o_roomStartCountdown;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
		}

		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if(dic == null) dic = new Dictionary<WeProto, int>();

			return dic;			
		}
		
		public override CSUtils.ATitle4 GetTitle4()
		{
			if( _title4 != null) return _title4;
			_title4 = new CSUtils.ATitle4( this, 0, 0, 3, 14, "组队匹配_邀请其他玩家.Resp", null, null, "", 1);
			return _title4;
		}
		

		[AField(11, "", "", 10)]
		public byte o_state;
		private static CSUtils.AField a_o_state;
		private CSUtils.WeProtoCore.WeField o__o_state;

		[AField(13, "", "", 10)]
		public ushort o_roomId;
		private static CSUtils.AField a_o_roomId;
		private CSUtils.WeProtoCore.WeField o__o_roomId;

		/// <summary>
		/// Stored as a short, so the setter uses Convert.ToInt16, and values outside -32768 to
		/// 32767 are rejected and logged.
		/// </summary>
		[AField(16, "", "", 10)]
		public short o_roomStartCountdown;
		private static CSUtils.AField a_o_roomStartCountdown;
		private CSUtils.WeProtoCore.WeField o__o_roomStartCountdown;

		private static CSUtils.AField a_ee_connectType;
		private CSUtils.WeProtoCore.WeField o__ee_connectType;

		private static CSUtils.AField a_playerClient;
		private CSUtils.WeProtoCore.WeField o__playerClient; 

		private static CSUtils.AField a_udpAddress;
		private CSUtils.WeProtoCore.WeField o__udpAddress; 

		/// <summary>
		/// The same lazy build as the request class, guarded here by a_o_state and o__o_state. The
		/// keys 11, 13 and 16 differ from the request's 11 and 14, so a field number only has
		/// meaning within one class.
		/// </summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			if(__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;

			if(a_o_state == null){
				a_o_state = new CSUtils.AField(11, "o_state", "", "", typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, EFieldWeType.other, EMatType.None);
				a_o_roomId= new CSUtils.AField(13, "o_roomId", "", "", typeof(ushort), EBaseType.t_ushort, typeof(ushort), EBaseType.t_ushort, typeof(ushort), EBaseType.t_ushort, EFieldWeType.other, EMatType.None);
				a_o_roomStartCountdown= new CSUtils.AField(16, "o_roomStartCountdown", "", "", typeof(short), EBaseType.t_short, typeof(short), EBaseType.t_short, typeof(short), EBaseType.t_short, EFieldWeType.other, EMatType.None);
				a_ee_connectType = new CSUtils.AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, EFieldWeType.other, EMatType.None);
				a_playerClient = new CSUtils.AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.t_other, typeof(IPlayerClient), EBaseType.t_other, typeof(IPlayerClient), EBaseType.t_other, EFieldWeType.in_wayconn,EMatType.None);
				a_udpAddress = new CSUtils.AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.t_other, typeof(System.Net.IPEndPoint), EBaseType.t_other, typeof(System.Net.IPEndPoint), EBaseType.t_other, EFieldWeType.other, EMatType.None);
			}

			if(o__o_state == null){
				o__o_state = new CSUtils.WeProtoCore.WeField(this, a_o_state);
				o__o_roomId= new CSUtils.WeProtoCore.WeField(this, a_o_roomId);
				o__o_roomStartCountdown= new CSUtils.WeProtoCore.WeField(this, a_o_roomStartCountdown);
				o__ee_connectType= new CSUtils.WeProtoCore.WeField(this, a_ee_connectType);
				o__playerClient= new CSUtils.WeProtoCore.WeField(this, a_playerClient);
				o__udpAddress= new CSUtils.WeProtoCore.WeField(this, a_udpAddress);
			}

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

			return __fieldIndex_fieldDic;
		}


		/// <summary>
		/// Same pattern as the request's table setup, with the first-descriptor guard on a_o_state.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();

			if(a_o_state.tableShow == null){
				a_o_state.tableShow = new CSUtils.ATableShow(a_o_state, CSUtils.EFieldShowType.show, "0", "100");
				a_o_roomId.tableShow = new CSUtils.ATableShow(a_o_roomId, CSUtils.EFieldShowType.show, "0", "100");
				a_o_roomStartCountdown.tableShow = new CSUtils.ATableShow(a_o_roomStartCountdown, CSUtils.EFieldShowType.show, "0", "100");
				a_ee_connectType.tableShow = new CSUtils.ATableShow(a_ee_connectType, CSUtils.EFieldShowType.show, "0", "100");
				a_playerClient.tableShow = new CSUtils.ATableShow(a_playerClient, CSUtils.EFieldShowType.show, "0", "100");
				a_udpAddress.tableShow = new CSUtils.ATableShow(a_udpAddress, CSUtils.EFieldShowType.show, "0", "100");
			}
		}
		
		public override object this[int fieldIndex]
		{
			get{
				switch(fieldIndex)
				{
				case 11: return o_state;
				case 13: return o_roomId;
				case 16: return o_roomStartCountdown;
				case 566: return ee_connectType;
				case 567: return playerClient;
				case 568: return udpAddress;
				}
				return 0;}
			set{
				try{
					switch(fieldIndex)
					{
					// Setting index 11 to 256 overflows Convert.ToByte; the catch below logs it
					// and o_state keeps its previous value.
					case 11: o_state = Convert.ToByte(value); break;
					case 13: o_roomId = Convert.ToUInt16(value); break;
					case 16: o_roomStartCountdown = Convert.ToInt16(value); break;
					case 566: ee_connectType = Convert.ToByte(value); break;
					case 567: playerClient = (IPlayerClient)value; break;
					case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}catch(Exception ex){
					var st = new System.Diagnostics.StackTrace(true);
					if(__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						CSUtils.WeProtoCore.WeField f = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", f, value), ex, st);
					}else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
					}
				}
			}
		}
		
		/// <summary>
		/// Mirrors the getter above, so indices 11, 13 and 16 return the state, room id and
		/// countdown, and anything unregistered returns 0.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch(fieldIndex)
			{
			case 11: return o_state;
			case 13: return o_roomId;
			case 16: return o_roomStartCountdown;
			case 566: return ee_connectType;
			case 567: return playerClient;
			case 568: return udpAddress;
			}
			return 0;
		}
	}
    
    
    /// <summary>
    /// Cancel request with the same field layout as the team-matching request (package name at 11,
    /// room id at 14, inherited fields at 566–568) but with type id 0, 0, 3, 21.
    /// </summary>
    [Serializable]
    [CSUtils.ATitle4(0, 0, 3, 21, "取消匹配.CCancelMatchingReq", null, null, null, 1)]
    public class Req_503CancelMatching:IIProtocol
    {
    	private const string _tag = "Req_503CancelMatching";

		static public readonly CSUtils.CInt4 m__TypeId = CSUtils.CInt4.Get( 0, 0, 3, 21 );
		static public readonly string m__TypeTag = "取消匹配.CCancelMatchingReq";

		public override CSUtils.CInt4 m__typeId
		{
			get{ return m__TypeId;}
		}
		public override string m__typeTag
		{
			get{ return m__TypeTag;}
		}
		
		public override CSUtils.WeProtoCore.WeProto GetNewObj()
		{
			return new Req_503CancelMatching();
		}
		
		protected override void ClearData0()
		{
			InitData();
		}

		private static CSUtils.ATitle4 _title4;	

		public void InitData()
		{
			// The room id resets to 50, not 0 as in the team-matching request. The declaration
			// gives the same 50, so a new instance and a cleared one agree.
			o_roomId = 50;
			o_gamePackageName="";
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			GetWeFieldDic();
			a_o_gamePackageName.__defaultValue = o_gamePackageName;
			a_o_roomId.__defaultValue = o_roomId;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;

		}

		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if(dic == null) dic = new Dictionary<WeProto, int>();

			return dic;			
		}
		
		public override CSUtils.ATitle4 GetTitle4()
		{
			if( _title4 != null) return _title4;
			_title4 = new CSUtils.ATitle4( this, 0, 0, 3, 21, "取消匹配.CCancelMatchingReq", null, null, "", 1);
			return _title4;
		}

		[AField(11, "", "", 10)]
		public string o_gamePackageName;
		private static CSUtils.AField a_o_gamePackageName;
		private CSUtils.WeProtoCore.WeField o__o_gamePackageName;

		/// <summary>
		/// This initial value of 50 has to stay in step with InitData, which also writes 50 and
		/// records it as the descriptor's default.
		/// </summary>
		[AField(14, "", "", 10)]
		public ushort o_roomId =50;

		private static CSUtils.AField a_o_roomId;
		private CSUtils.WeProtoCore.WeField o__o_roomId;

		private static CSUtils.AField a_ee_connectType;
		private CSUtils.WeProtoCore.WeField o__ee_connectType;

		private static CSUtils.AField a_playerClient;
		private CSUtils.WeProtoCore.WeField o__playerClient; 

		private static CSUtils.AField a_udpAddress;
		private CSUtils.WeProtoCore.WeField o__udpAddress; 


		/// <summary>
		/// Registration is guarded by a_o_gamePackageName and o__o_gamePackageName, as in the
		/// team-matching request. The two classes keep separate static descriptors even though
		/// their field numbers match.
		/// </summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			if(__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;

			if(a_o_gamePackageName == null){
				a_o_gamePackageName = new CSUtils.AField(11, "o_gamePackageName", "", "", typeof(string), EBaseType.t_string, typeof(string), EBaseType.t_string, typeof(string), EBaseType.t_string, EFieldWeType.other, EMatType.None);
				a_o_roomId= new CSUtils.AField(14, "o_roomId", "", "", typeof(ushort), EBaseType.t_ushort, typeof(ushort), EBaseType.t_ushort, typeof(ushort), EBaseType.t_ushort, EFieldWeType.other, EMatType.None);
				a_ee_connectType = new CSUtils.AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, typeof(byte), EBaseType.t_byte, EFieldWeType.other, EMatType.None);
				a_playerClient = new CSUtils.AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.t_other, typeof(IPlayerClient), EBaseType.t_other, typeof(IPlayerClient), EBaseType.t_other, EFieldWeType.in_wayconn,EMatType.None);
				a_udpAddress = new CSUtils.AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.t_other, typeof(System.Net.IPEndPoint), EBaseType.t_other, typeof(System.Net.IPEndPoint), EBaseType.t_other, EFieldWeType.other, EMatType.None);
			}

			if(o__o_gamePackageName == null){
				o__o_gamePackageName = new CSUtils.WeProtoCore.WeField(this, a_o_gamePackageName);
				o__o_roomId= new CSUtils.WeProtoCore.WeField(this, a_o_roomId);
				o__ee_connectType= new CSUtils.WeProtoCore.WeField(this, a_ee_connectType);
				o__playerClient= new CSUtils.WeProtoCore.WeField(this, a_playerClient);
				o__udpAddress= new CSUtils.WeProtoCore.WeField(this, a_udpAddress);
			}
			__fieldIndex_fieldDic[11] = o__o_gamePackageName;
			__fieldIndex_fieldDic[14] = o__o_roomId;
			__fieldIndex_fieldDic[566] = o__ee_connectType;
			__fieldIndex_fieldDic[567] = o__playerClient;
			__fieldIndex_fieldDic[568] = o__udpAddress;
			
			
			
			
			
			__fieldName_fieldDic["o_gamePackageName"] = o__o_gamePackageName;
			__fieldName_fieldDic["o_roomId"] = o__o_roomId;
			__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			__fieldName_fieldDic["playerClient"] = o__playerClient;
			__fieldName_fieldDic["udpAddress"] = o__udpAddress;

			
			return __fieldIndex_fieldDic;
		}

		public override void GetTableShowData()
		{
			GetWeFieldDic();
			
			if(a_o_gamePackageName.tableShow == null){
				a_o_gamePackageName.tableShow = new CSUtils.ATableShow(a_o_gamePackageName, CSUtils.EFieldShowType.show, "0", "100");
				a_o_roomId.tableShow = new CSUtils.ATableShow(a_o_roomId, CSUtils.EFieldShowType.show, "0", "100");
				a_ee_connectType.tableShow = new CSUtils.ATableShow(a_ee_connectType, CSUtils.EFieldShowType.show, "0", "100");
				a_playerClient.tableShow = new CSUtils.ATableShow(a_playerClient, CSUtils.EFieldShowType.show, "0", "100");
				a_udpAddress.tableShow = new CSUtils.ATableShow(a_udpAddress, CSUtils.EFieldShowType.show, "0", "100");
			}
		}
		
		/// <summary>
		/// Index 14 is converted with Convert.ToUInt16, so a value such as -1 or 65536 is caught
		/// and logged rather than stored.
		/// </summary>
		public override object this[int fieldIndex]
		{
			get{
				switch(fieldIndex)
				{
				case 11: return o_gamePackageName;
				case 14: return o_roomId;
				case 566: return ee_connectType;
				case 567: return playerClient;
				case 568: return udpAddress;
				}
				return 0;}
			set{
				try{
					switch(fieldIndex)
					{
					case 11: o_gamePackageName = Convert.ToString(value); break;
					case 14: o_roomId = Convert.ToUInt16(value); break;
					case 566: ee_connectType = Convert.ToByte(value); break;
					case 567: playerClient = (IPlayerClient)value; break;
					case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}catch(Exception ex){
					var st = new System.Diagnostics.StackTrace(true);
					if(__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						CSUtils.WeProtoCore.WeField f = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", f, value), ex, st);
					}else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the current value, so on an object that has not been set it gives the default
		/// room id of 50 for index 14.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch(fieldIndex)
			{
			case 11: return o_gamePackageName;
			case 14: return o_roomId;
			case 566: return ee_connectType;
			case 567: return playerClient;
			case 568: return udpAddress;
			}
			return 0;
		}

	}
}
