/*
 * Defines a client pop-up notification with a display type, a title and content, plus
 * connection-type, client and UDP endpoint members, mapped to WeProto field indices 11, 13, 15,
 * 566, 567 and 568. Field metadata is split between static AField descriptors shared by all
 * instances and per-instance WeField wrappers; GetWeFieldDic builds both and registers them by
 * index and by member name. InitData resets every value and then copies it into the descriptors as
 * a default, which needs the dictionary built first. Indexed reads and writes go through the
 * indexer, whose setter converts input and logs failures rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CSUtils;
using CSUtils.WeProtoCore;
using UnityCommon;
using System.Diagnostics;
using LansaVio;

namespace LansaVio {
	#region 1.7.1 客户端弹框通知
	/// <summary>
	/// CTipsViewResp
	/// </summary>
	[Serializable, ATitle4(0, 0, 1, 7, "CTipsViewResp", null, null, null, 1, EFileType.Common)]
	public class Resp_TipsView : IIProtocol {
		#region 自动生成
		
		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 7);
		public static readonly string m__TypeTag = "CTipsViewResp"; private const string _tag = "Resp_TipsView";
		private static ATitle4 _title4;
		/// <summary>
		/// o_type is a byte, so any value from 0 to 255 is stored without a range check, and
		/// InitData sets it to 0.
		/// </summary>
		private static AField a_o_type;private WeField o__o_type;/// <summary> 1=Tips,2=TipsView </summary>
		/// <summary>
		/// The attribute names this field "type", but the name map built in GetWeFieldDic uses
		/// "o_type", so a lookup by name there needs "o_type".
		/// </summary>
		[AField(11, "type", "1=Tips,2=TipsView",(int) EFieldWeType.Child)]
		public byte o_type;
		private static AField a_o_title;private WeField o__o_title;/// <summary> 标题 </summary>
		[AField(13, "标题", "",(int) EFieldWeType.Child)]
		public string o_title;
		private static AField a_o_content;private WeField o__o_content;/// <summary> 内容 </summary>
		[AField(15, "内容", "",(int) EFieldWeType.Child)]
		public string o_content;
		/// <summary>
		/// These descriptor and wrapper pairs back ee_connectType, playerClient and udpAddress at
		/// indices 566, 567 and 568.
		/// </summary>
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
			return new Resp_TipsView();
		}
		
		/// <summary>
		/// Delegates to InitData, so clearing and first-time initialisation leave identical values.
		/// </summary>
		protected override void ClearData0() {
			this.InitData();
		}

		public void InitData() {
			o_type= 0; //1=Tips,2=TipsView 
			o_title= ""; //标题 
			o_content= ""; //内容 
		
			//系统的子类必须继承
			this.ee_connectType = 0;
			this.playerClient = null;
			this.udpAddress = null;
		
			//初始化所有field的属性值
			this.GetWeFieldDic();
		
			#region --------- 不需要初始化的属性, 注释之 ---------
			// The descriptors are static and exist only after the GetWeFieldDic call above; each
			// instance that initialises rewrites the same defaults: 0, "" and null.
			a_o_type.__defaultValue = this.o_type;
		
			a_o_title.__defaultValue = this.o_title;
		
			a_o_content.__defaultValue = this.o_content;
		
			a_ee_connectType.__defaultValue = this.ee_connectType;
		
			a_playerClient.__defaultValue = this.playerClient;
		
			a_udpAddress.__defaultValue = this.udpAddress;
			#endregion
		}

		///<summary>获取子的WeProtoObj字典, 以便与父节点信息清理</summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
			// This message adds no entries, so the caller's dictionary comes back unchanged, or a
			// new empty one when null is passed.
			if(dic == null) dic = new Dictionary<WeProto, int>();
			return dic;
		}

		#region Title4

		public override ATitle4 GetTitle4() {
			// Created lazily and kept in a static, so every instance shares the title built with
			// whichever instance called first.
			if(_title4 != null) return _title4;
			_title4 = new ATitle4(this, 0, 0, 1, 7, "CTipsViewResp", null, null, "", 1, EFileType.Common);
			return _title4;
		}
		#endregion

		/// <summary>设置所有属性的字典</summary>
		public override Dictionary<int, WeField> GetWeFieldDic() {
			// A filled dictionary means this instance is already registered, so the rest is
			// skipped.
			if (this.__fieldIndex_fieldDic.Count > 0) return this.__fieldIndex_fieldDic;
			// All six descriptors are created in one block, so checking a_o_type alone decides for
			// the whole class, once.
			if(a_o_type == null) {
				a_o_type = new AField(11, "o_type", "type", "1=Tips,2=TipsView", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,  EFieldWeType.NotNull, EMatType.Text);
				a_o_title = new AField(13, "o_title", "标题", "", typeof(string), EBaseType.String,typeof(string), EBaseType.String,typeof(string), EBaseType.String,  EFieldWeType.NotNull, EMatType.Text);
				a_o_content = new AField(15, "o_content", "内容", "", typeof(string), EBaseType.String,typeof(string), EBaseType.String,typeof(string), EBaseType.String,  EFieldWeType.NotNull, EMatType.Text);
				a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,  EFieldWeType.NotNull, EMatType.Text);
				a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.WeProto,typeof(IPlayerClient), EBaseType.WeProto,typeof(IPlayerClient), EBaseType.WeProto,  EFieldWeType.Child, EMatType.Text);
				a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.WeProto,typeof(IPEndPoint), EBaseType.WeProto,typeof(IPEndPoint), EBaseType.WeProto,  EFieldWeType.NotNull, EMatType.Text);
			}
			// Wrappers are built per object, binding this instance to each shared descriptor.
			if(o__o_type == null) {
				this.o__o_type = new WeField(this, a_o_type);
				this.o__o_title = new WeField(this, a_o_title);
				this.o__o_content = new WeField(this, a_o_content);
				this.o__ee_connectType = new WeField(this, a_ee_connectType);
				this.o__playerClient = new WeField(this, a_playerClient);
				this.o__udpAddress = new WeField(this, a_udpAddress);
			}
			// Both maps point at the same wrappers: index 13 and the name "o_title" reach one
			// WeField.
			this.__fieldIndex_fieldDic[11] = o__o_type;
			this.__fieldIndex_fieldDic[13] = o__o_title;
			this.__fieldIndex_fieldDic[15] = o__o_content;
			this.__fieldIndex_fieldDic[566] = o__ee_connectType;
			this.__fieldIndex_fieldDic[567] = o__playerClient;
			this.__fieldIndex_fieldDic[568] = o__udpAddress;
			this.__fieldName_fieldDic["o_type"] = o__o_type;
			this.__fieldName_fieldDic["o_title"] = o__o_title;
			this.__fieldName_fieldDic["o_content"] = o__o_content;
			this.__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			this.__fieldName_fieldDic["playerClient"] = o__playerClient;
			this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
			return this.__fieldIndex_fieldDic;
		}

		public override void GetTableShowData() {
			this.GetWeFieldDic();
			// Display settings hang on the shared descriptors, so they are attached once per
			// class; the GetWeFieldDic call above makes sure the descriptors are not null.
			if(a_o_type.tableShow == null) {
				a_o_type.tableShow = new ATableShow(a_o_type, EFieldShowType.Normal, "0", "100");
				a_o_title.tableShow = new ATableShow(a_o_title, EFieldShowType.Normal, "0", "100");
				a_o_content.tableShow = new ATableShow(a_o_content, EFieldShowType.Normal, "0", "100");
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Normal, "0", "100");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Normal, "0", "100");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Normal, "0", "100");
			}
		}

		public override object this[int fieldIndex] {
			get {
				switch(fieldIndex) {
					case 11: return o_type;
					case 13: return o_title;
					case 15: return o_content;
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
					// An unregistered index returns a boxed int 0, so a caller cannot tell it
					// apart from a real 0 such as o_type after InitData.
					default: return 0;
				}
			}
			set {
				try {
					switch(fieldIndex) {
						case 11:
							// Convert.ToByte accepts numeric strings, so "2" stores 2, while 256
							// or "abc" throws and is logged by the catch below, leaving o_type
							// unchanged.
							o_type = Convert.ToByte(value);
							break;
						case 13:
							o_title = Convert.ToString(value);
							break;
						case 15:
							o_content = Convert.ToString(value);
							break;
						case 566:
							ee_connectType = Convert.ToByte(value);
							break;
						case 567:
							// A null value passes the cast, but an object of another type throws
							// InvalidCastException, which is caught and logged.
							playerClient = (IPlayerClient)value;
							break;
						case 568:
							udpAddress = (IPEndPoint)value;
							break;
						// Indices outside the six known ones are dropped silently, with no log
						// entry.
						default: return;
					}
				} catch(Exception e) {
					StackTrace stackTrace = new StackTrace(true);
					// The field appears in the log only if this index is in the dictionary, which
					// requires GetWeFieldDic to have run; otherwise the raw index is logged.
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
		/// The length arguments are not used; this returns the current member value, matching the
		/// indexer getter, and 0 for unknown indices.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
			switch(fieldIndex) {
				case 11:
					return o_type;
				case 13:
					return o_title;
				case 15:
					return o_content;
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
