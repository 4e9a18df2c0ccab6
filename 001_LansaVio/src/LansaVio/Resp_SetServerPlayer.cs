/*
 * Defines three message classes, each mapping numbered field indices to typed public fields so
 * generic code can read, write, reset and describe them by index or by name. GetWeFieldDic sets up
 * each class's static AField descriptors the first time it runs, gives each instance its own
 * WeField wrappers, and registers every wrapper by index and by name. InitData resets the values
 * and records them as descriptor defaults. The indexer converts values to and from object by
 * index, and GetTitle4 caches one type header per class. InitData must call GetWeFieldDic before
 * it touches any a_ descriptor, because those statics stay null until then.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.Tools;
using CSUtils.WeProtoCore;
using System.Net;

namespace LansaVio
{
    /// <summary>
    /// Message with one string id plus the connection-type, client and UDP endpoint values; its
    /// type numbers 0,0,3,46 appear in the attribute, in m__TypeId and in GetTitle4, so all three
    /// must change together.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 3,46, "指定服务器玩家Resp", null,null, null)]
    public class Resp_SetServerPlayer : IIProtocol
    {
        /// <summary>
        /// Log tag passed to CLog.Ex when the indexer setter fails to convert a value.
        /// </summary>
        private const string _tag = "Resp_SetServerPlayer";

		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 3,46);
		public static readonly string m__TypeTag = "指定服务器玩家Resp";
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

		/// <summary>
		/// Returns a fresh instance of the same concrete type with no field values copied from this
		/// one.
		/// </summary>
		public override WeProto GetNewObj()
		{
			return new Resp_SetServerPlayer();                             
		}

		/// <summary>
		/// Clearing delegates entirely to InitData, so a cleared message holds exactly the defaults
		/// recorded there.
		/// </summary>
		protected override void ClearData0()
		{
			InitData();
		}

		/// <summary>
		/// Resets the fields first, then calls GetWeFieldDic so the static a_ descriptors exist;
		/// without that call the __defaultValue assignments below would throw on the first use of
		/// the class.
		/// </summary>
		public void InitData()
		{
			o_serverPlayerId = "";
			
			
			ee_connectType = 0;
			
			playerClient = null;
			
			udpAddress = null;
			
			GetWeFieldDic();
			
			// Defaults are stored on static descriptors, so they are shared by every instance of
			// this class; each call writes the same values: "", 0, null, null.
			a_o_serverPlayerId.__defaultValue = o_serverPlayerId; 
			
			a_ee_connectType.__defaultValue = ee_connectType; 
			
			a_playerClient.__defaultValue = playerClient; 
			
			a_udpAddress.__defaultValue = udpAddress; 
			
		}

		/// <summary>
		/// Adds no entries; a null argument gets a new empty dictionary, otherwise the caller's
		/// dictionary comes back unchanged.
		/// </summary>
		public override Dictionary<WeProto, Int32> GetSubWeProtoObjDic(Dictionary<WeProto, Int32> dic = null)
		{
			if (dic == null)
				dic = new Dictionary<WeProto, Int32>();



			return dic;
		}

		/// <summary>
		/// Builds the header once per class and keeps it in a static, so the instance passed to
		/// ATitle4 is whichever called first and every later caller gets that same object.
		/// </summary>
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null)
				return _title4;

			_title4 = new ATitle4(this,0, 0, 3,46, "指定服务器玩家Resp", null,null, "");

			return _title4;
		}

		private static ATitle4 _title4;

		/// <summary>
		/// Each field has a static descriptor shared by the class and a per-instance WeField that
		/// binds that descriptor to this object.
		/// </summary>
		private static AField a_o_serverPlayerId;
		private WeField o__o_serverPlayerId;
		private static AField a_ee_connectType;
		private WeField o__ee_connectType;
		private static AField a_playerClient;
		private WeField o__playerClient;
		private static AField a_udpAddress;
		private WeField o__udpAddress;

		/// <summary>
		/// Returns at once if the index map is already filled; otherwise creates any missing
		/// descriptors, then this instance's wrappers, and registers each by index and by name.
		/// Example: a fresh object's first call fills indices 30, 566, 567 and 568; a second call
		/// sees Count 4 and returns early.
		/// </summary>
		public override Dictionary<Int32, WeField> GetWeFieldDic()
		{
			if (this.__fieldIndex_fieldDic.Count > 0)
				return __fieldIndex_fieldDic;

			//创建所有字段的静态AField实例
			if(a_o_serverPlayerId == null)
			{
				// Index 30 must match the indexer cases, the GetNewFieldObj cases and the AField
				// attribute on o_serverPlayerId; all three type slots name String.
				a_o_serverPlayerId =new AField(30, "o_serverPlayerId"
				,"serverId"
				,""
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_ee_connectType == null)
			{
				a_ee_connectType =new AField(566, "ee_connectType"
				,""
				,""
				,typeof(Byte),EBaseType.Ty03
				,typeof(Byte),EBaseType.Ty03
				,typeof(Byte),EBaseType.Ty03
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_playerClient == null)
			{
				// This descriptor is marked EFieldWeType.F10, where the other fields here use F2.
				a_playerClient =new AField(567, "playerClient"
				,"游戏玩家对线"
				,""
				,typeof(IPlayerClient),EBaseType.Ty20
				,typeof(IPlayerClient),EBaseType.Ty20
				,typeof(IPlayerClient),EBaseType.Ty20
				,EFieldWeType.F10
				,EMatType.IIProtoMat
				);
			}

			if(a_udpAddress == null)
			{
				a_udpAddress =new AField(568, "udpAddress"
				,""
				,""
				,typeof(IPEndPoint),EBaseType.Ty20
				,typeof(IPEndPoint),EBaseType.Ty20
				,typeof(IPEndPoint),EBaseType.Ty20
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}



            //创建所有WeFileld实例

			if(o__o_serverPlayerId == null)
			{
				// Only the first wrapper is tested because all four are created together, so one
				// null wrapper means all are null.
				o__o_serverPlayerId = new WeField(this,a_o_serverPlayerId);
				o__ee_connectType = new WeField(this,a_ee_connectType);
				o__playerClient = new WeField(this,a_playerClient);
				o__udpAddress = new WeField(this,a_udpAddress);
			}


            //将WeField按index放入fieldIndex数组
            this.__fieldIndex_fieldDic[30] = o__o_serverPlayerId;
            this.__fieldIndex_fieldDic[566] = o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = o__playerClient;
            this.__fieldIndex_fieldDic[568] = o__udpAddress;
            


            //将WeField按name放入fieldName数组
            this.__fieldName_fieldDic["o_serverPlayerId"] = o__o_serverPlayerId;
            this.__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
            
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// Ensures the descriptors exist, then gives each a default ATableShow. Only the first
		/// field's tableShow is checked, so all four are treated as set or unset together, and the
		/// result is shared through the statics.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			
			if(a_o_serverPlayerId.tableShow == null)
			{
				//如果字段旁没有单独修饰，则生成默认修饰信息
				a_o_serverPlayerId.tableShow = new ATableShow(a_o_serverPlayerId);
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType);
				a_playerClient.tableShow = new ATableShow(a_playerClient);
				a_udpAddress.tableShow = new ATableShow(a_udpAddress);
			}

		}

		/// <summary>
		/// The getter returns the field boxed; for an index not listed it returns a boxed Int32 0,
		/// not null, which looks the same as a zero numeric value.
		/// </summary>
		public override Object this[int fieldIndex]
		{
			get
			{
				switch (fieldIndex)
				{
					case 30 :
						return o_serverPlayerId;
					case 566 :
						return ee_connectType;
					case 567 :
						return playerClient;
					case 568 :
						return udpAddress;
				}

				return 0;
			}
			// Converts the incoming object to the field's type. An unlisted index matches no case
			// and is ignored without logging; a conversion error is caught and logged, and the
			// field keeps its old value.
			set
			{
				WeField __field = null;
				try
				{
					switch (fieldIndex)
					{
					case 30:
						// Convert.ToString turns a null value into an empty string.
						o_serverPlayerId = Convert.ToString(value);
						break;
					case 566:
						// Convert.ToByte throws OverflowException for values such as 300 and
						// FormatException for non-numeric text; both reach the catch below.
						ee_connectType = Convert.ToByte(value);
						break;
					case 567:
						// A plain cast: null is accepted, and an object that is not an
						// IPlayerClient throws InvalidCastException.
						playerClient = (IPlayerClient)value;
						break;
					case 568:
						udpAddress = (IPEndPoint)value;
						break;
					}
				}
				catch (Exception ex)
				{
				    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
					// The log shows the WeField when the index is registered, which needs
					// GetWeFieldDic to have run; otherwise it shows the raw index.
					if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						__field = this.__fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag,string.Format("设置数据错误......field={0}.....value={1}", __field,value),ex, st);
					}
					else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}",  fieldIndex, value), ex, st);
					}
				}
			}
		}

		/// <summary>
		/// Returns the current value for the index, with the same boxed-zero fallback as the
		/// indexer getter.
		/// </summary>
		public override Object GetNewFieldObj(Int32 fieldIndex, Int32 len1 = 0, Int32 len2 = 0)
		{
			switch (fieldIndex)
			{
			case 30:
				return o_serverPlayerId;
			case 566:
				return ee_connectType;
			case 567:
				return playerClient;
			case 568:
				return udpAddress;
			}

			return 0;
		}




		/// <summary>
		/// Index 30 here must match the descriptor built in GetWeFieldDic; the label is serverId,
		/// not the field name.
		/// </summary>
		[AField(30, "serverId", "", 10)]
		public String o_serverPlayerId;

	}
	
    
    /// <summary>
    /// Message with a room number and three player strings plus the connection values, registered
    /// as seven fields under indices 13, 32, 33, 34, 566, 567 and 568.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 3,48, "进入游戏房间Resp", null,null, null)]
    public class Resp_EnterGameRoom : IIProtocol
    {
        private const string _tag = "Resp_EnterGameRoom";

		/// <summary>
		/// Must stay equal to the four numbers in the attribute above and in GetTitle4.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 3,48);
		public static readonly string m__TypeTag = "进入游戏房间Resp";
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
			return new Resp_EnterGameRoom();                             
		}

		protected override void ClearData0()
		{
			InitData();
		}

		/// <summary>
		/// Same pattern as the first class: reset all seven fields, set up the descriptors, then
		/// copy each value into its descriptor. roomId defaults to 0, and the three strings default
		/// to empty, not null.
		/// </summary>
		public void InitData()
		{
			roomId = 0;
			
			playerId = "";
			
			playerName = "";
			
			playerHeadPortrait = "";
			
			
			ee_connectType = 0;
			
			playerClient = null;
			
			udpAddress = null;
			
			GetWeFieldDic();
			
			a_roomId.__defaultValue = roomId; 
			
			a_playerId.__defaultValue = playerId; 
			
			a_playerName.__defaultValue = playerName; 
			
			a_playerHeadPortrait.__defaultValue = playerHeadPortrait; 
			
			a_ee_connectType.__defaultValue = ee_connectType; 
			
			a_playerClient.__defaultValue = playerClient; 
			
			a_udpAddress.__defaultValue = udpAddress; 
			
		}

		/// <summary>
		/// Adds no entries; returns the given dictionary, or a new empty one when none is passed.
		/// </summary>
		public override Dictionary<WeProto, Int32> GetSubWeProtoObjDic(Dictionary<WeProto, Int32> dic = null)
		{
			if (dic == null)
				dic = new Dictionary<WeProto, Int32>();



			return dic;
		}

		/// <summary>
		/// This class has its own static _title4, separate from the other classes, and it is cached
		/// the same way.
		/// </summary>
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null)
				return _title4;

			_title4 = new ATitle4(this,0, 0, 3,48, "进入游戏房间Resp", null,null, "");

			return _title4;
		}

		private static ATitle4 _title4;

		private static AField a_roomId;
		private WeField o__roomId;
		private static AField a_playerId;
		private WeField o__playerId;
		private static AField a_playerName;
		private WeField o__playerName;
		private static AField a_playerHeadPortrait;
		private WeField o__playerHeadPortrait;
		private static AField a_ee_connectType;
		private WeField o__ee_connectType;
		private static AField a_playerClient;
		private WeField o__playerClient;
		private static AField a_udpAddress;
		private WeField o__udpAddress;

		/// <summary>
		/// These a_ statics are separate from the like-named ones in the other classes, so indices
		/// 566 to 568 are declared independently in each class and must be kept consistent by hand.
		/// </summary>
		public override Dictionary<Int32, WeField> GetWeFieldDic()
		{
			if (this.__fieldIndex_fieldDic.Count > 0)
				return __fieldIndex_fieldDic;

			//创建所有字段的静态AField实例
			if(a_roomId == null)
			{
				// roomId is UInt16 here, while Req_ForceQuitGame uses the same index 13 for Int16,
				// so an index identifies a field only within one class.
				a_roomId =new AField(13, "roomId"
				,"房间Id"
				,""
				,typeof(UInt16),EBaseType.Ty05
				,typeof(UInt16),EBaseType.Ty05
				,typeof(UInt16),EBaseType.Ty05
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_playerId == null)
			{
				a_playerId =new AField(32, "playerId"
				,"playerId"
				,""
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_playerName == null)
			{
				a_playerName =new AField(33, "playerName"
				,"名字"
				,""
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_playerHeadPortrait == null)
			{
				a_playerHeadPortrait =new AField(34, "playerHeadPortrait"
				,"头像"
				,""
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,typeof(String),EBaseType.Ty12
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_ee_connectType == null)
			{
				a_ee_connectType =new AField(566, "ee_connectType"
				,""
				,""
				,typeof(Byte),EBaseType.Ty03
				,typeof(Byte),EBaseType.Ty03
				,typeof(Byte),EBaseType.Ty03
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_playerClient == null)
			{
				a_playerClient =new AField(567, "playerClient"
				,"游戏玩家对线"
				,""
				,typeof(IPlayerClient),EBaseType.Ty20
				,typeof(IPlayerClient),EBaseType.Ty20
				,typeof(IPlayerClient),EBaseType.Ty20
				,EFieldWeType.F10
				,EMatType.IIProtoMat
				);
			}

			if(a_udpAddress == null)
			{
				a_udpAddress =new AField(568, "udpAddress"
				,""
				,""
				,typeof(IPEndPoint),EBaseType.Ty20
				,typeof(IPEndPoint),EBaseType.Ty20
				,typeof(IPEndPoint),EBaseType.Ty20
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}



            //创建所有WeFileld实例

			if(o__roomId == null)
			{
				o__roomId = new WeField(this,a_roomId);
				o__playerId = new WeField(this,a_playerId);
				o__playerName = new WeField(this,a_playerName);
				o__playerHeadPortrait = new WeField(this,a_playerHeadPortrait);
				o__ee_connectType = new WeField(this,a_ee_connectType);
				o__playerClient = new WeField(this,a_playerClient);
				o__udpAddress = new WeField(this,a_udpAddress);
			}


            //将WeField按index放入fieldIndex数组
            this.__fieldIndex_fieldDic[13] = o__roomId;
            this.__fieldIndex_fieldDic[32] = o__playerId;
            this.__fieldIndex_fieldDic[33] = o__playerName;
            this.__fieldIndex_fieldDic[34] = o__playerHeadPortrait;
            this.__fieldIndex_fieldDic[566] = o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = o__playerClient;
            this.__fieldIndex_fieldDic[568] = o__udpAddress;
            


            //将WeField按name放入fieldName数组
            this.__fieldName_fieldDic["roomId"] = o__roomId;
            this.__fieldName_fieldDic["playerId"] = o__playerId;
            this.__fieldName_fieldDic["playerName"] = o__playerName;
            this.__fieldName_fieldDic["playerHeadPortrait"] = o__playerHeadPortrait;
            this.__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
            
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// The default table-show data for all seven descriptors depends on whether roomId already
		/// has one.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			
			if(a_roomId.tableShow == null)
			{
				//如果字段旁没有单独修饰，则生成默认修饰信息
				a_roomId.tableShow = new ATableShow(a_roomId);
				a_playerId.tableShow = new ATableShow(a_playerId);
				a_playerName.tableShow = new ATableShow(a_playerName);
				a_playerHeadPortrait.tableShow = new ATableShow(a_playerHeadPortrait);
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType);
				a_playerClient.tableShow = new ATableShow(a_playerClient);
				a_udpAddress.tableShow = new ATableShow(a_udpAddress);
			}

		}

		/// <summary>
		/// Unknown indices return a boxed Int32 0, not null.
		/// </summary>
		public override Object this[int fieldIndex]
		{
			get
			{
				switch (fieldIndex)
				{
					case 13 :
						return roomId;
					case 32 :
						return playerId;
					case 33 :
						return playerName;
					case 34 :
						return playerHeadPortrait;
					case 566 :
						return ee_connectType;
					case 567 :
						return playerClient;
					case 568 :
						return udpAddress;
				}

				return 0;
			}
			set
			{
				WeField __field = null;
				try
				{
					switch (fieldIndex)
					{
					case 13:
						// Convert.ToUInt16 rejects negatives and values above 65535; 70000 throws
						// OverflowException and is logged, while null converts to 0.
						roomId = Convert.ToUInt16(value);
						break;
					case 32:
						// A null value becomes an empty string, as for the other two string
						// fields.
						playerId = Convert.ToString(value);
						break;
					case 33:
						playerName = Convert.ToString(value);
						break;
					case 34:
						playerHeadPortrait = Convert.ToString(value);
						break;
					case 566:
						ee_connectType = Convert.ToByte(value);
						break;
					case 567:
						playerClient = (IPlayerClient)value;
						break;
					case 568:
						udpAddress = (IPEndPoint)value;
						break;
					}
				}
				catch (Exception ex)
				{
				    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
					if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						__field = this.__fieldIndex_fieldDic[fieldIndex];
						// Logs the registered WeField and the rejected value; the field keeps its
						// previous contents.
						CLog.Ex(_tag,string.Format("设置数据错误......field={0}.....value={1}", __field,value),ex, st);
					}
					else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}",  fieldIndex, value), ex, st);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors the indexer getter, returning current values rather than new objects, with the
		/// same boxed-zero fallback.
		/// </summary>
		public override Object GetNewFieldObj(Int32 fieldIndex, Int32 len1 = 0, Int32 len2 = 0)
		{
			switch (fieldIndex)
			{
			case 13:
				return roomId;
			case 32:
				return playerId;
			case 33:
				return playerName;
			case 34:
				return playerHeadPortrait;
			case 566:
				return ee_connectType;
			case 567:
				return playerClient;
			case 568:
				return udpAddress;
			}

			return 0;
		}




		/// <summary>
		/// These attribute indices must match the descriptor indices and switch cases above; the
		/// three connection fields have no attribute here.
		/// </summary>
		[AField(13, "房间Id", "", 10)]
		public UInt16 roomId;

		[AField(32, "playerId", "", 10)]
		public String playerId;

		[AField(33, "名字", "", 10)]
		public String playerName;

		[AField(34, "头像", "", 10)]
		public String playerHeadPortrait;

	}
	
    
    /// <summary>
    /// Request carrying numeric room and player ids plus the connection values; it uses indices 13
    /// and 32 with Int16 and Int32, where Resp_EnterGameRoom uses UInt16 and String.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 3,51, "强制退出游戏", null,null, null)]
    public class Req_ForceQuitGame : IIProtocol
    {
        /// <summary>
        /// Log tag used when a setter conversion fails in this class.
        /// </summary>
        private const string _tag = "Req_ForceQuitGame";

		/// <summary>
		/// Must match the attribute above and the numbers in GetTitle4.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 3,51);
		public static readonly string m__TypeTag = "强制退出游戏";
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
			return new Req_ForceQuitGame();                             
		}

		protected override void ClearData0()
		{
			InitData();
		}

		/// <summary>
		/// Both ids reset to 0; then the descriptors are set up and take these values as defaults,
		/// as in the classes above.
		/// </summary>
		public void InitData()
		{
			o_roomId = 0;
			
			o_playerId = 0;
			
			
			ee_connectType = 0;
			
			playerClient = null;
			
			udpAddress = null;
			
			GetWeFieldDic();
			
			a_o_roomId.__defaultValue = o_roomId; 
			
			a_o_playerId.__defaultValue = o_playerId; 
			
			a_ee_connectType.__defaultValue = ee_connectType; 
			
			a_playerClient.__defaultValue = playerClient; 
			
			a_udpAddress.__defaultValue = udpAddress; 
			
		}

		/// <summary>
		/// Adds no entries; returns the given dictionary, or a new empty one.
		/// </summary>
		public override Dictionary<WeProto, Int32> GetSubWeProtoObjDic(Dictionary<WeProto, Int32> dic = null)
		{
			if (dic == null)
				dic = new Dictionary<WeProto, Int32>();



			return dic;
		}

		/// <summary>
		/// Cached once in this class's own static, built from the first instance that asks.
		/// </summary>
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null)
				return _title4;

			_title4 = new ATitle4(this,0, 0, 3,51, "强制退出游戏", null,null, "");

			return _title4;
		}

		private static ATitle4 _title4;

		private static AField a_o_roomId;
		private WeField o__o_roomId;
		private static AField a_o_playerId;
		private WeField o__o_playerId;
		private static AField a_ee_connectType;
		private WeField o__ee_connectType;
		private static AField a_playerClient;
		private WeField o__playerClient;
		private static AField a_udpAddress;
		private WeField o__udpAddress;

		/// <summary>
		/// Builds five descriptors and wrappers on the first call and returns the filled map
		/// unchanged after that.
		/// </summary>
		public override Dictionary<Int32, WeField> GetWeFieldDic()
		{
			if (this.__fieldIndex_fieldDic.Count > 0)
				return __fieldIndex_fieldDic;

			//创建所有字段的静态AField实例
			if(a_o_roomId == null)
			{
				// Int16 here, so values set through the indexer must lie between -32768 and 32767.
				a_o_roomId =new AField(13, "o_roomId"
				,"房间Id"
				,""
				,typeof(Int16),EBaseType.Ty04
				,typeof(Int16),EBaseType.Ty04
				,typeof(Int16),EBaseType.Ty04
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_o_playerId == null)
			{
				a_o_playerId =new AField(32, "o_playerId"
				,"playerIds"
				,""
				,typeof(Int32),EBaseType.Ty06
				,typeof(Int32),EBaseType.Ty06
				,typeof(Int32),EBaseType.Ty06
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_ee_connectType == null)
			{
				a_ee_connectType =new AField(566, "ee_connectType"
				,""
				,""
				,typeof(Byte),EBaseType.Ty03
				,typeof(Byte),EBaseType.Ty03
				,typeof(Byte),EBaseType.Ty03
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}

			if(a_playerClient == null)
			{
				a_playerClient =new AField(567, "playerClient"
				,"游戏玩家对线"
				,""
				,typeof(IPlayerClient),EBaseType.Ty20
				,typeof(IPlayerClient),EBaseType.Ty20
				,typeof(IPlayerClient),EBaseType.Ty20
				,EFieldWeType.F10
				,EMatType.IIProtoMat
				);
			}

			if(a_udpAddress == null)
			{
				a_udpAddress =new AField(568, "udpAddress"
				,""
				,""
				,typeof(IPEndPoint),EBaseType.Ty20
				,typeof(IPEndPoint),EBaseType.Ty20
				,typeof(IPEndPoint),EBaseType.Ty20
				,EFieldWeType.F2
				,EMatType.IIProtoMat
				);
			}



            //创建所有WeFileld实例

			if(o__o_roomId == null)
			{
				// Created as a group, so the single null test above covers all five.
				o__o_roomId = new WeField(this,a_o_roomId);
				o__o_playerId = new WeField(this,a_o_playerId);
				o__ee_connectType = new WeField(this,a_ee_connectType);
				o__playerClient = new WeField(this,a_playerClient);
				o__udpAddress = new WeField(this,a_udpAddress);
			}


            //将WeField按index放入fieldIndex数组
            this.__fieldIndex_fieldDic[13] = o__o_roomId;
            this.__fieldIndex_fieldDic[32] = o__o_playerId;
            this.__fieldIndex_fieldDic[566] = o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = o__playerClient;
            this.__fieldIndex_fieldDic[568] = o__udpAddress;
            


            //将WeField按name放入fieldName数组
            this.__fieldName_fieldDic["o_roomId"] = o__o_roomId;
            this.__fieldName_fieldDic["o_playerId"] = o__o_playerId;
            this.__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
            
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// Descriptors are ensured first; the tableShow check on o_roomId stands for all five
		/// fields.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			
			if(a_o_roomId.tableShow == null)
			{
				//如果字段旁没有单独修饰，则生成默认修饰信息
				a_o_roomId.tableShow = new ATableShow(a_o_roomId);
				a_o_playerId.tableShow = new ATableShow(a_o_playerId);
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType);
				a_playerClient.tableShow = new ATableShow(a_playerClient);
				a_udpAddress.tableShow = new ATableShow(a_udpAddress);
			}

		}

		/// <summary>
		/// A boxed Int32 0 comes back both for an unknown index and for an o_playerId of 0; an
		/// o_roomId of 0 comes back as a boxed Int16.
		/// </summary>
		public override Object this[int fieldIndex]
		{
			get
			{
				switch (fieldIndex)
				{
					case 13 :
						return o_roomId;
					case 32 :
						return o_playerId;
					case 566 :
						return ee_connectType;
					case 567 :
						return playerClient;
					case 568 :
						return udpAddress;
				}

				return 0;
			}
			set
			{
				WeField __field = null;
				try
				{
					switch (fieldIndex)
					{
					case 13:
						// 40000 is out of Int16 range and throws OverflowException, which is
						// logged, and o_roomId keeps its old value.
						o_roomId = Convert.ToInt16(value);
						break;
					case 32:
						// Numeric text such as "12" converts to 12; non-numeric text throws
						// FormatException and is logged.
						o_playerId = Convert.ToInt32(value);
						break;
					case 566:
						ee_connectType = Convert.ToByte(value);
						break;
					case 567:
						playerClient = (IPlayerClient)value;
						break;
					case 568:
						udpAddress = (IPEndPoint)value;
						break;
					}
				}
				catch (Exception ex)
				{
				    // Captures the stack with file information for the log entry.
				    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
					if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						__field = this.__fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag,string.Format("设置数据错误......field={0}.....value={1}", __field,value),ex, st);
					}
					else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}",  fieldIndex, value), ex, st);
					}
				}
			}
		}

		/// <summary>
		/// Returns current values by index, with the same boxed Int32 0 fallback as the getter.
		/// </summary>
		public override Object GetNewFieldObj(Int32 fieldIndex, Int32 len1 = 0, Int32 len2 = 0)
		{
			switch (fieldIndex)
			{
			case 13:
				return o_roomId;
			case 32:
				return o_playerId;
			case 566:
				return ee_connectType;
			case 567:
				return playerClient;
			case 568:
				return udpAddress;
			}

			return 0;
		}




		/// <summary>
		/// Attribute indices 13 and 32 must match the descriptors, the switch cases and the
		/// dictionary keys above.
		/// </summary>
		[AField(13, "房间Id", "", 10)]
		public Int16 o_roomId;

		[AField(32, "playerIds", "", 10)]
		public Int32 o_playerId;

	}
	
}
