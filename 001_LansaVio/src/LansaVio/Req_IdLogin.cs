/*
 * Defines a login request that carries a player id and an optional password, plus connection-type,
 * client and UDP endpoint members, and exposes them to the WeProto framework by numeric field
 * index and by member name. GetWeFieldDic builds the class-wide AField descriptors once and this
 * instance's WeField wrappers once, then registers them under indices 11, 21, 566, 567 and 568.
 * InitData resets the values and then records them as descriptor defaults, so it has to build the
 * field dictionary first. The indexer maps the same indices onto the members, and its setter
 * converts input and logs failures instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CSUtils;
using CSUtils.WeProtoCore;
using UnityCommon;
using System.Diagnostics;
using Object = System.Object;
using LansaVio;

namespace LansaVio {
    #region 1.6.1 玩家Id登录
	/// <summary>
	/// 玩家Id登录Req
	/// </summary>
	[Serializable, ATitle4(0, 0, 1, 6, "玩家Id登录Req", null, null, null, 1, EFileType.Common)]
	public class Req_IdLogin : IIProtocol {
		#region 自动生成
		
		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 6);
		public static readonly string m__TypeTag = "玩家Id登录Req"; private const string _tag = "Req_IdLogin";
		private static ATitle4 _title4;
		/// <summary>
		/// Each field pairs a static AField descriptor, shared by every instance, with a
		/// per-instance WeField wrapper, and both stay null until GetWeFieldDic runs.
		/// </summary>
		private static AField a_playerId;private WeField o__playerId;/// <summary> 玩家Id </summary>
		[AField(11, "playerId", "", (int) EFieldWeType.Child)]
		public string playerId;
		private static AField a_o_password;private WeField o__o_password;/// <summary> 可选密码 </summary>
		[AField(21, "o_password", "", (int) EFieldWeType.Child)]
		public string o_password;
		private static AField a_ee_connectType;private WeField o__ee_connectType;
		private static AField a_playerClient;private WeField o__playerClient;
		private static AField a_udpAddress;private WeField o__udpAddress;
		public override CInt4 m__typeId {
			get { return m__TypeId; }
		}

		public override string m__typeTag {
			get { return m__TypeTag; }
		}

		public override WeProto GetNewObj() {
			return new Req_IdLogin();
		}
		
		/// <summary>
		/// Clearing reuses InitData, so a cleared request holds exactly the values of a freshly
		/// initialised one.
		/// </summary>
		protected override void ClearData0() {
			this.InitData();
		}

		public void InitData() {
			playerId= ""; //玩家Id 
			o_password= ""; //可选密码 
		
			//系统的子类必须继承
			this.ee_connectType = 0;
			this.playerClient = null;
			this.udpAddress = null;
		
			//初始化所有field的属性值
			this.GetWeFieldDic();
		
			#region --------- 不需要初始化的属性, 注释之 ---------
			// This runs after GetWeFieldDic because the a_ descriptors are created there; being
			// static, they are overwritten on every InitData call, always with the same values: ""
			// for the strings, 0 and null.
			a_playerId.__defaultValue = this.playerId;
		
			a_o_password.__defaultValue = this.o_password;
		
			a_ee_connectType.__defaultValue = this.ee_connectType;
		
			a_playerClient.__defaultValue = this.playerClient;
		
			a_udpAddress.__defaultValue = this.udpAddress;
			#endregion
		}

		///<summary>获取子的WeProtoObj字典, 以便与父节点信息清理</summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
			if(dic == null) dic = new Dictionary<WeProto, int>();
			return dic;
		}

		#region Title4

		public override ATitle4 GetTitle4() {
			// Built on the first call and cached in a static, so the instance passed as this is
			// whichever one asked first, and every later instance gets that same object.
			if(_title4 != null) return _title4;
			_title4 = new ATitle4(this, 0, 0, 1, 6, "玩家Id登录Req", null, null, "", 1, EFileType.Common);
			return _title4;
		}
		#endregion

		/// <summary>设置所有属性的字典</summary>
		public override Dictionary<int, WeField> GetWeFieldDic() {
			// Once this instance's dictionary has entries it is returned as is, so the repeated
			// calls from InitData and GetTableShowData cost only a count check.
			if (this.__fieldIndex_fieldDic.Count > 0) return this.__fieldIndex_fieldDic;
			// The five descriptors are created together, so a null a_playerId stands for all of
			// them and they are built once per class.
			if(a_playerId == null) {
				a_playerId = new AField(11, "playerId", "playerId", "", typeof(string), EBaseType.String,typeof(string), EBaseType.String,typeof(string), EBaseType.String,  EFieldWeType.NotNull, EMatType.Text);
				a_o_password = new AField(21, "o_password", "o_password", "", typeof(string), EBaseType.String,typeof(string), EBaseType.String,typeof(string), EBaseType.String,  EFieldWeType.NotNull, EMatType.Text);
				a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,  EFieldWeType.NotNull, EMatType.Text);
				a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.WeProto,typeof(IPlayerClient), EBaseType.WeProto,typeof(IPlayerClient), EBaseType.WeProto,  EFieldWeType.Child, EMatType.Text);
				a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.WeProto,typeof(IPEndPoint), EBaseType.WeProto,typeof(IPEndPoint), EBaseType.WeProto,  EFieldWeType.NotNull, EMatType.Text);
			}
			if(o__playerId == null) {
				this.o__playerId = new WeField(this, a_playerId);
				this.o__o_password = new WeField(this, a_o_password);
				this.o__ee_connectType = new WeField(this, a_ee_connectType);
				this.o__playerClient = new WeField(this, a_playerClient);
				this.o__udpAddress = new WeField(this, a_udpAddress);
			}
			// The index map and the name map hold the same WeField objects, so index 11 and the
			// name "playerId" reach one wrapper.
			this.__fieldIndex_fieldDic[11] = o__playerId;
			this.__fieldIndex_fieldDic[21] = o__o_password;
			this.__fieldIndex_fieldDic[566] = o__ee_connectType;
			this.__fieldIndex_fieldDic[567] = o__playerClient;
			this.__fieldIndex_fieldDic[568] = o__udpAddress;
			this.__fieldName_fieldDic["playerId"] = o__playerId;
			this.__fieldName_fieldDic["o_password"] = o__o_password;
			this.__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			this.__fieldName_fieldDic["playerClient"] = o__playerClient;
			this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
			return this.__fieldIndex_fieldDic;
		}

		public override void GetTableShowData() {
			this.GetWeFieldDic();
			if(a_playerId.tableShow == null) {
				a_playerId.tableShow = new ATableShow(a_playerId, EFieldShowType.Normal, "0", "100");
				a_o_password.tableShow = new ATableShow(a_o_password, EFieldShowType.Normal, "0", "100");
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Normal, "0", "100");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Normal, "0", "100");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Normal, "0", "100");
			}
		}

		public override object this[int fieldIndex] {
			get {
				switch(fieldIndex) {
					case 11: return playerId;
					case 21: return o_password;
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
					// An unknown index yields a boxed int 0, not null or an exception; this[99],
					// for example, returns 0.
					default: return 0;
				}
			}
			// Conversions follow System.Convert, so a null value becomes "" for the strings and 0
			// for the byte, while 300 at index 566 throws OverflowException, which the catch below
			// logs, and the member keeps its old value.
			set {
				try {
					switch(fieldIndex) {
						case 11:
							playerId = Convert.ToString(value);
								break;
						case 21:
							o_password = Convert.ToString(value);
							break;
						case 566:
							ee_connectType = Convert.ToByte(value);
							break;
						case 567:
							// A plain cast, so null is accepted but an object of any other type
							// throws InvalidCastException and is logged below.
							playerClient = (IPlayerClient)value;
							break;
						case 568:
							udpAddress = (IPEndPoint)value;
							break;
						default: return;
					}
				} catch(Exception e) {
					StackTrace stackTrace = new StackTrace(true);
					// The log names the WeField only if the index is registered, which needs
					// GetWeFieldDic to have run; otherwise it reports the raw index.
					if(this.__fieldIndex_fieldDic.ContainsKey(fieldIndex)){
						WeField field = this.__fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), e, stackTrace);
					} else {
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value),e, stackTrace);
					}

				}
			}
		}

		/// <summary>
		/// len1 and len2 are not used: this returns the current member value exactly as the indexer
		/// getter does, including 0 for an unknown index.
		/// </summary>
		public override Object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
			switch(fieldIndex) {
				case 11:
					return playerId;
				case 21:
					return o_password;
				case 566:
					return ee_connectType;
				case 567:
					return playerClient;
				case 568:
					return udpAddress;
				default: return 0;
			}
		}

		#endregion

	}

	#endregion

}
