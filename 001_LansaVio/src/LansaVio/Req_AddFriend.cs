/*
 * Defines one protocol message type whose fields can be read and written by number or by name
 * through a shared field registry. Each field has three parts: a static AField descriptor that all
 * instances share, a per-instance WeField wrapper, and the public value field. GetWeFieldDic
 * builds the descriptors and wrappers lazily and registers the wrappers in the inherited index and
 * name dictionaries. InitData and GetTableShowData call it first, because the static descriptors
 * stay null until it has run. The integer indexer and GetNewFieldObj map the same numeric indices
 * to the value fields, converting the value when writing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq.Expressions;

using System.Security.Cryptography;

using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Net.Http;

using CSUtils;
using CSUtils.WeProtoCore;

namespace LansaVio{
	//申请添加好友
	[Serializable]
	[ATitle4(0, 0, 2, 10, "申请添加好友", null, null, null, 1, EFileType.TableFile)]
	public class Req_申请添加好友 : IIProtocol{
		private const string _tag = "Req_申请添加好友";
		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 2, 10);
		public static readonly string m__TypeTag = "申请添加好友";
		private static ATitle4 _title4;
		public override CInt4 m__typeId{ get{ return m__TypeId; } }
		public override string m__typeTag{ get{ return m__TypeTag; } }
		public override WeProto GetNewObj(){ return new Req_申请添加好友(); }
		/// <summary>
		/// Clearing does the same work as a fresh initialisation, so a reused instance is reset to
		/// the same defaults as a new one.
		/// </summary>
		protected override void ClearData0(){ InitData(); }
		/// <summary>
		/// Resets every value and then records it as the descriptor default. The GetWeFieldDic call
		/// must come before the default assignments, because on the first instance the static a_
		/// descriptors are still null and those writes would throw. The defaults live on shared
		/// static descriptors, so every instance writes the same values.
		/// </summary>
		public void InitData(){
			z申请者ID = "";
			z申请者姓名 = "";
			z申请者头像 = "";
			z申请者服务器IP = "";
			z战斗力 = 0;
			zX经度 = 0;
			zY纬度 = 0;
			z目标ID = 0;
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;
			GetWeFieldDic();
			a_z申请者ID.__defaultValue = z申请者ID;
			a_z申请者姓名.__defaultValue = z申请者姓名;
			a_z申请者头像.__defaultValue = z申请者头像;
			a_z申请者服务器IP.__defaultValue = z申请者服务器IP;
			a_z战斗力.__defaultValue = z战斗力;
			a_zX经度.__defaultValue = zX经度;
			a_zY纬度.__defaultValue = zY纬度;
			a_z目标ID.__defaultValue = z目标ID;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
		}
		/// <summary>
		/// No field holds a nested WeProto, so nothing is added: a passed dictionary comes back
		/// unchanged, and null yields a new empty one.
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null){
			if(dic == null){ dic = new Dictionary<WeProto, int>(); }
			return dic;
		}
		/// <summary>
		/// The title is cached in a static field, so only the first call builds it, and it is built
		/// from whichever instance makes that call.
		/// </summary>
		public override ATitle4 GetTitle4(){
			if(_title4 != null){ return _title4; }
			_title4 = new ATitle4(this, 0, 0, 2, 10, "申请添加好友", null, null, "", 1, EFileType.TableFile);
			return _title4;
		}
		/// <summary>
		/// Field indices are not contiguous (11, 12, 14, 16, 17, 19, 21, 23). The indexer,
		/// GetNewFieldObj, GetWeFieldDic and the attribute must all use the same number for a
		/// field.
		/// </summary>
		static AField a_z申请者ID;
		WeField o__z申请者ID;
		[AField(11, "", "", 10)]
		public string z申请者ID;
		static AField a_z申请者姓名;
		WeField o__z申请者姓名;
		[AField(12, "", "", 10)]
		public string z申请者姓名;
		static AField a_z申请者头像;
		WeField o__z申请者头像;
		[AField(14, "", "", 10)]
		public string z申请者头像;
		static AField a_z申请者服务器IP;
		WeField o__z申请者服务器IP;
		[AField(16, "", "", 10)]
		public string z申请者服务器IP;
		static AField a_z战斗力;
		WeField o__z战斗力;
		[AField(17, "", "", 10)]
		public short z战斗力;
		static AField a_zX经度;
		WeField o__zX经度;
		[AField(19, "", "", 10)]
		public int zX经度;
		static AField a_zY纬度;
		WeField o__zY纬度;
		[AField(21, "", "", 10)]
		public int zY纬度;
		static AField a_z目标ID;
		WeField o__z目标ID;
		[AField(23, "", "", 10)]
		public int z目标ID;
		/// <summary>
		/// These three fields have descriptors and wrappers but no AField attribute, and they use
		/// the separate index range 566 to 568.
		/// </summary>
		static AField a_ee_connectType;
		WeField o__ee_connectType;
		static AField a_playerClient;
		WeField o__playerClient;
		static AField a_udpAddress;
		WeField o__udpAddress;
		/// <summary>
		/// A non-empty index dictionary means registration already happened, so a second call
		/// returns at once. The name dictionary is not checked here and is filled only on the first
		/// pass.
		/// </summary>
		public override Dictionary<int, WeField> GetWeFieldDic(){
			if(__fieldIndex_fieldDic.Count > 0){ return __fieldIndex_fieldDic; }
			// Only the first descriptor is null-checked. All the static descriptors are created
			// together, so one check stands for every one of them.
			if(a_z申请者ID == null){
				a_z申请者ID = new AField(11, "z申请者ID", "", "", typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, EFieldWeType.s_ClientToS);
				a_z申请者姓名 = new AField(12, "z申请者姓名", "", "", typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, EFieldWeType.s_ClientToS);
				a_z申请者头像 = new AField(14, "z申请者头像", "", "", typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, EFieldWeType.s_ClientToS);
				a_z申请者服务器IP = new AField(16, "z申请者服务器IP", "", "", typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, typeof(string), EBaseType._UTF8Str, EFieldWeType.s_ClientToS);
				// Base types here follow the value type: strings use _UTF8Str, short uses _4, int
				// uses _6, byte uses _3, and the two reference-typed fields use _PChar.
				a_z战斗力 = new AField(17, "z战斗力", "", "", typeof(System.Int16), EBaseType._4, typeof(System.Int16), EBaseType._4, typeof(System.Int16), EBaseType._4, EFieldWeType.s_ClientToS);
				a_zX经度 = new AField(19, "zX经度", "", "", typeof(System.Int32), EBaseType._6, typeof(System.Int32), EBaseType._6, typeof(System.Int32), EBaseType._6, EFieldWeType.s_ClientToS);
				a_zY纬度 = new AField(21, "zY纬度", "", "", typeof(System.Int32), EBaseType._6, typeof(System.Int32), EBaseType._6, typeof(System.Int32), EBaseType._6, EFieldWeType.s_ClientToS);
				a_z目标ID = new AField(23, "z目标ID", "", "", typeof(System.Int32), EBaseType._6, typeof(System.Int32), EBaseType._6, typeof(System.Int32), EBaseType._6, EFieldWeType.s_ClientToS);
				
				a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType._3, typeof(byte), EBaseType._3, typeof(byte), EBaseType._3, EFieldWeType.s_ClientToS);
				// playerClient is the only field marked s_Other; every other field is marked
				// s_ClientToS.
				a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType._PChar, typeof(IPlayerClient), EBaseType._PChar, typeof(IPlayerClient), EBaseType._PChar, EFieldWeType.s_Other);
				a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType._PChar, typeof(IPEndPoint), EBaseType._PChar, typeof(IPEndPoint), EBaseType._PChar, EFieldWeType.s_ClientToS);
				
			}
			// Wrappers are per instance and bind this object to the shared descriptor. They are
			// created once per object, guarded by the first wrapper.
			if(o__z申请者ID == null){
				o__z申请者ID = new WeField(this, a_z申请者ID);
				o__z申请者姓名 = new WeField(this, a_z申请者姓名);
				o__z申请者头像 = new WeField(this, a_z申请者头像);
				o__z申请者服务器IP = new WeField(this, a_z申请者服务器IP);
				o__z战斗力 = new WeField(this, a_z战斗力);
				o__zX经度 = new WeField(this, a_zX经度);
				o__zY纬度 = new WeField(this, a_zY纬度);
				o__z目标ID = new WeField(this, a_z目标ID);
				
				o__ee_connectType = new WeField(this, a_ee_connectType);
				o__playerClient = new WeField(this, a_playerClient);
				o__udpAddress = new WeField(this, a_udpAddress);
				
			}
			__fieldIndex_fieldDic[11] = o__z申请者ID;
			__fieldIndex_fieldDic[12] = o__z申请者姓名;
			__fieldIndex_fieldDic[14] = o__z申请者头像;
			__fieldIndex_fieldDic[16] = o__z申请者服务器IP;
			__fieldIndex_fieldDic[17] = o__z战斗力;
			__fieldIndex_fieldDic[19] = o__zX经度;
			__fieldIndex_fieldDic[21] = o__zY纬度;
			__fieldIndex_fieldDic[23] = o__z目标ID;
			
			__fieldIndex_fieldDic[566] = o__ee_connectType;
			__fieldIndex_fieldDic[567] = o__playerClient;
			__fieldIndex_fieldDic[568] = o__udpAddress;
			
			// The name keys must match the field names exactly, because lookups by name go through
			// this dictionary.
			__fieldName_fieldDic["z申请者ID"] = o__z申请者ID;
			__fieldName_fieldDic["z申请者姓名"] = o__z申请者姓名;
			__fieldName_fieldDic["z申请者头像"] = o__z申请者头像;
			__fieldName_fieldDic["z申请者服务器IP"] = o__z申请者服务器IP;
			__fieldName_fieldDic["z战斗力"] = o__z战斗力;
			__fieldName_fieldDic["zX经度"] = o__zX经度;
			__fieldName_fieldDic["zY纬度"] = o__zY纬度;
			__fieldName_fieldDic["z目标ID"] = o__z目标ID;
			
			
			__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			__fieldName_fieldDic["playerClient"] = o__playerClient;
			__fieldName_fieldDic["udpAddress"] = o__udpAddress;
			return __fieldIndex_fieldDic;
		}
		/// <summary>
		/// Makes sure the descriptors exist, then attaches display settings once for all instances.
		/// The first field's tableShow stands as the guard for the whole group.
		/// </summary>
		public override void GetTableShowData(){
			GetWeFieldDic();
			if(a_z申请者ID.tableShow == null){
				a_z申请者ID.tableShow = new ATableShow(a_z申请者ID, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_z申请者姓名.tableShow = new ATableShow(a_z申请者姓名, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_z申请者头像.tableShow = new ATableShow(a_z申请者头像, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_z申请者服务器IP.tableShow = new ATableShow(a_z申请者服务器IP, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_z战斗力.tableShow = new ATableShow(a_z战斗力, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_zX经度.tableShow = new ATableShow(a_zX经度, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_zY纬度.tableShow = new ATableShow(a_zY纬度, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_z目标ID.tableShow = new ATableShow(a_z目标ID, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				
				
				
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Col_Many_Row_One_Hide, "0", "100");
				
				
			}
		}
		/// <summary>
		/// Reads box the current value, so index 17 yields a boxed Int16.
		/// </summary>
		public override object this[int fieldIndex]{
			get{
				switch(fieldIndex){
					case 11: return z申请者ID;
					case 12: return z申请者姓名;
					case 14: return z申请者头像;
					case 16: return z申请者服务器IP;
					case 17: return z战斗力;
					case 19: return zX经度;
					case 21: return zY纬度;
					case 23: return z目标ID;
					
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
				}
				// An index with no matching case yields a boxed int 0 rather than null or an
				// exception.
				return 0;
			}
			// Writes convert the value to the field's type. For example, setting index 17 to the
			// string "300" stores 300. The value 40000 overflows Int16, so the conversion throws,
			// the error is logged, and the field keeps its old value. For the string fields, a
			// null value becomes an empty string through Convert.ToString. An unknown index is
			// ignored silently.
			set{
				try{
					switch(fieldIndex){
						case 11: z申请者ID = Convert.ToString(value); break;
						case 12: z申请者姓名 = Convert.ToString(value); break;
						case 14: z申请者头像 = Convert.ToString(value); break;
						case 16: z申请者服务器IP = Convert.ToString(value); break;
						case 17: z战斗力 = Convert.ToInt16(value); break;
						case 19: zX经度 = Convert.ToInt32(value); break;
						case 21: zY纬度 = Convert.ToInt32(value); break;
						case 23: z目标ID = Convert.ToInt32(value); break;
						
						case 566: ee_connectType = Convert.ToByte(value); break;
						// Plain casts are used here, so null is stored as null, but an object of
						// another type throws InvalidCastException, which the catch below logs.
						case 567: playerClient = (IPlayerClient)value; break;
						case 568: udpAddress = (IPEndPoint)value; break;
					}
				}catch(Exception ex){
					// The log names the registered wrapper when the index is in the dictionary and
					// falls back to the raw index otherwise. The dictionary stays empty until
					// GetWeFieldDic has run.
					StackTrace st = new StackTrace(true);
					if(__fieldIndex_fieldDic.ContainsKey(fieldIndex)){
						WeField f = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", f, value), ex, st);
					}else{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the field's current value rather than a new object, and len1 and len2 are not
		/// used. Unknown indices yield 0, as in the indexer getter.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0){
			switch(fieldIndex){
				case 11: return z申请者ID;
				case 12: return z申请者姓名;
				case 14: return z申请者头像;
				case 16: return z申请者服务器IP;
				case 17: return z战斗力;
				case 19: return zX经度;
				case 21: return zY纬度;
				case 23: return z目标ID;
				
				case 566: return ee_connectType;
				case 567: return playerClient;
				case 568: return udpAddress;
			}
			return 0;
		}
		
	}//endof cls
	
	
}//endof namespace
