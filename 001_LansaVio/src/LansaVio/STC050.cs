/*
 * Holds the nearby-players message for the WeProtoCore framework as seven arrays: ids, names,
 * avatars, server IPs, power values and X/Y coordinates. It also has ee_connectType, playerClient
 * and udpAddress. GetWeFieldDic lazily creates the AField descriptors, which are static and shared
 * across instances, and the WeField wrappers, which belong to each instance. It registers them by
 * index and by name. InitData is reached through ClearData0; it resets every array to length zero
 * and records those values as defaults. The int indexer reads fields, and writes them through
 * CArray.CopyNewArr for arrays or by conversion for scalars, logging any failure under _tag.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;
using LansaVio;

namespace LansaVio
{
	/// <summary>
	///  附近的玩家
	/// </summary>
	[Serializable]
	[ATitle4(0,0,2,50,"附近的玩家")]
	public class STC050_附近的玩家: IIProtocol
	{
		/// <summary>
		/// Log tag used when an indexer assignment fails.
		/// </summary>
		private const string _tag = "STC050_附近的玩家";

		/// <summary>
		/// The four numbers (0,0,2,50) are repeated in the class attribute and in GetTitle4, so a
		/// type id change has to touch all three.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(0,0,2,50);
		public static readonly string m__TypeTag = "附近的玩家";

		public override CInt4 m__typeId
		{
			get{ return m__TypeId; }
		}

		public override string m__typeTag
		{
			get{ return m__TypeTag; }
		}

		/// <summary>
		/// Gives the framework a new blank instance of this message type.
		/// </summary>
		public override WeProto GetNewObj ()
		{
			return new STC050_附近的玩家 ();
		}
			
		/// <summary>
		/// All clearing goes through InitData, so new fields must be reset there.
		/// </summary>
		protected override void ClearData0 ()
		{
			InitData ();
		}

		/// <summary>清空数据</summary>
		public void InitData()
		{
						// Arrays are reset to empty rather than null, so a cleared message reports
						// length 0 for every list instead of failing on Length.
						z目标ID = new string[0];
						z目标姓名 = new string[0];
						z目标头像 = new string[0];
						z目标服务器IP = new string[0];
						z战斗力 = new short[0];
						zX经度 = new int[0];
						zY纬度 = new int[0];
			ee_connectType = (byte)0;
			playerClient = null;
			udpAddress = null;

			// Creates the static AFields before their defaults are written; without it the first
			// InitData would dereference null descriptors.
			GetWeFieldDic ();
						// The defaults live on static AFields, so every InitData call on any
						// instance replaces them with that instance's empty arrays.
						_AField_z目标ID.__defaultValue = z目标ID;
						_AField_z目标姓名.__defaultValue = z目标姓名;
						_AField_z目标头像.__defaultValue = z目标头像;
						_AField_z目标服务器IP.__defaultValue = z目标服务器IP;
						_AField_z战斗力.__defaultValue = z战斗力;
						_AField_zX经度.__defaultValue = zX经度;
						_AField_zY纬度.__defaultValue = zY纬度;
			_AField_ee_connectType.__defaultValue = ee_connectType;
			_AField_playerClient.__defaultValue = playerClient;
			_AField_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>
		/// No nested WeProto objects exist here, so the dictionary is returned unchanged, or newly
		/// created when null.
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if (dic == null) dic = new Dictionary<WeProto, int>();
			return dic;
		}

		/// <summary>
		/// Title cached once per class, shared by all instances.
		/// </summary>
		static private ATitle4 _title4 = null;
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null) return _title4;
			// Built from whichever instance calls first.
			_title4 = new ATitle4(this,0,0,2,50,"附近的玩家");
			return _title4;
		}

		#region 字段

				
		//目标ID
		#pragma warning disable 0414
		static private AField _AField_z目标ID = null;
		#pragma warning restore 0414
		/// <summary>
		/// The static AField holds the per-class description; the per-instance WeField binds it to
		/// this object.
		/// </summary>
		private WeField _WeField_z目标ID = null;
		//目标姓名
		#pragma warning disable 0414
		static private AField _AField_z目标姓名 = null;
		#pragma warning restore 0414
		private WeField _WeField_z目标姓名 = null;
		//目标头像
		#pragma warning disable 0414
		static private AField _AField_z目标头像 = null;
		#pragma warning restore 0414
		private WeField _WeField_z目标头像 = null;
		//目标服务器IP
		#pragma warning disable 0414
		static private AField _AField_z目标服务器IP = null;
		#pragma warning restore 0414
		private WeField _WeField_z目标服务器IP = null;
		//战斗力
		#pragma warning disable 0414
		static private AField _AField_z战斗力 = null;
		#pragma warning restore 0414
		private WeField _WeField_z战斗力 = null;
		//X经度
		#pragma warning disable 0414
		static private AField _AField_zX经度 = null;
		#pragma warning restore 0414
		private WeField _WeField_zX经度 = null;
		//Y纬度
		#pragma warning disable 0414
		static private AField _AField_zY纬度 = null;
		#pragma warning restore 0414
		private WeField _WeField_zY纬度 = null;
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
		/// <summary>
		/// The seven arrays that follow are separate fields; nothing here checks that they have
		/// equal lengths.
		/// </summary>
		private WeField _WeField_udpAddress = null;

				
//目标ID
[AField(11,"","",10)]
public string[] z目标ID;
//目标姓名
[AField(13,"","",10)]
public string[] z目标姓名;
//目标头像
[AField(15,"","",10)]
public string[] z目标头像;
//目标服务器IP
[AField(18,"","",10)]
public string[] z目标服务器IP;
//战斗力
[AField(21,"","",10)]
public short[] z战斗力;
//X经度
[AField(25,"","",10)]
public int[] zX经度;
//Y纬度
[AField(26,"","",10)]
public int[] zY纬度;


		#endregion

		#region 字典

		/// <summary>用字段名索引得到AField</summary>
		public override Dictionary<int,WeField> GetWeFieldDic() 
		{
			// A filled dictionary is returned at once; both dictionaries are filled only on the
			// first call.
			if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;

			// Array fields record the array type with EBaseType._long_array and the element type
			// (here string) separately. Changing an element type means updating this call, the
			// matching CopyNewArr<T> in the setter and the array created in GetNewFieldObj.
			if (_AField_z目标ID == null) _AField_z目标ID = new AField(11,"z目标ID","","",typeof(string[]),EBaseType._long_array,typeof(string),EBaseType._string,typeof(string),EBaseType._string,EFieldWeType.定长,EMatType.NUL);
			if (_AField_z目标姓名 == null) _AField_z目标姓名 = new AField(13,"z目标姓名","","",typeof(string[]),EBaseType._long_array,typeof(string),EBaseType._string,typeof(string),EBaseType._string,EFieldWeType.定长,EMatType.NUL);
			if (_AField_z目标头像 == null) _AField_z目标头像 = new AField(15,"z目标头像","","",typeof(string[]),EBaseType._long_array,typeof(string),EBaseType._string,typeof(string),EBaseType._string,EFieldWeType.定长,EMatType.NUL);
			if (_AField_z目标服务器IP == null) _AField_z目标服务器IP = new AField(18,"z目标服务器IP","","",typeof(string[]),EBaseType._long_array,typeof(string),EBaseType._string,typeof(string),EBaseType._string,EFieldWeType.定长,EMatType.NUL);
			// Element type short, as z战斗力 is declared short[].
			if (_AField_z战斗力 == null) _AField_z战斗力 = new AField(21,"z战斗力","","",typeof(short[]),EBaseType._long_array,typeof(short),EBaseType._short,typeof(short),EBaseType._short,EFieldWeType.定长,EMatType.NUL);
			if (_AField_zX经度 == null) _AField_zX经度 = new AField(25,"zX经度","","",typeof(int[]),EBaseType._long_array,typeof(int),EBaseType._int,typeof(int),EBaseType._int,EFieldWeType.定长,EMatType.NUL);
			if (_AField_zY纬度 == null) _AField_zY纬度 = new AField(26,"zY纬度","","",typeof(int[]),EBaseType._long_array,typeof(int),EBaseType._int,typeof(int),EBaseType._int,EFieldWeType.定长,EMatType.NUL);
			// The last three fields use indices 566–568, the same numbers used for these fields in
			// the room vote request.
			if (_AField_ee_connectType == null) _AField_ee_connectType = new AField(566,"ee_connectType","","",typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,typeof(byte),EBaseType._byte,EFieldWeType.定长,EMatType.NUL);
			//游戏玩家对线
			if (_AField_playerClient == null) _AField_playerClient = new AField(567,"playerClient","游戏玩家对线","",typeof(IPlayerClient),EBaseType._class,typeof(IPlayerClient),EBaseType._class,typeof(IPlayerClient),EBaseType._class,EFieldWeType.服务端本地变量,EMatType.NUL);
			// udpAddress is marked with EFieldWeType 定长, like the array fields; only playerClient
			// uses 服务端本地变量.
			if (_AField_udpAddress == null) _AField_udpAddress = new AField(568,"udpAddress","","",typeof(System.Net.IPEndPoint),EBaseType._class,typeof(System.Net.IPEndPoint),EBaseType._class,typeof(System.Net.IPEndPoint),EBaseType._class,EFieldWeType.定长,EMatType.NUL);


			// The null checks keep one WeField per field per instance.
			if (_WeField_z目标ID==null) _WeField_z目标ID = new WeField(this, _AField_z目标ID);
			if (_WeField_z目标姓名==null) _WeField_z目标姓名 = new WeField(this, _AField_z目标姓名);
			if (_WeField_z目标头像==null) _WeField_z目标头像 = new WeField(this, _AField_z目标头像);
			if (_WeField_z目标服务器IP==null) _WeField_z目标服务器IP = new WeField(this, _AField_z目标服务器IP);
			if (_WeField_z战斗力==null) _WeField_z战斗力 = new WeField(this, _AField_z战斗力);
			if (_WeField_zX经度==null) _WeField_zX经度 = new WeField(this, _AField_zX经度);
			if (_WeField_zY纬度==null) _WeField_zY纬度 = new WeField(this, _AField_zY纬度);
			if (_WeField_ee_connectType==null) _WeField_ee_connectType = new WeField(this, _AField_ee_connectType);
			if (_WeField_playerClient==null) _WeField_playerClient = new WeField(this, _AField_playerClient);
			if (_WeField_udpAddress==null) _WeField_udpAddress = new WeField(this, _AField_udpAddress);
			// Keys must equal the indices given to the AField constructors and handled by the
			// indexer switch.
			__fieldIndex_fieldDic[11]= _WeField_z目标ID;
			__fieldIndex_fieldDic[13]= _WeField_z目标姓名;
			__fieldIndex_fieldDic[15]= _WeField_z目标头像;
			__fieldIndex_fieldDic[18]= _WeField_z目标服务器IP;
			__fieldIndex_fieldDic[21]= _WeField_z战斗力;
			__fieldIndex_fieldDic[25]= _WeField_zX经度;
			__fieldIndex_fieldDic[26]= _WeField_zY纬度;
			__fieldIndex_fieldDic[566]= _WeField_ee_connectType;
			__fieldIndex_fieldDic[567]= _WeField_playerClient;
			__fieldIndex_fieldDic[568]= _WeField_udpAddress;
			// Name keys point to the same WeField objects as the index keys.
			__fieldName_fieldDic["z目标ID"]= _WeField_z目标ID;
			__fieldName_fieldDic["z目标姓名"]= _WeField_z目标姓名;
			__fieldName_fieldDic["z目标头像"]= _WeField_z目标头像;
			__fieldName_fieldDic["z目标服务器IP"]= _WeField_z目标服务器IP;
			__fieldName_fieldDic["z战斗力"]= _WeField_z战斗力;
			__fieldName_fieldDic["zX经度"]= _WeField_zX经度;
			__fieldName_fieldDic["zY纬度"]= _WeField_zY纬度;
			__fieldName_fieldDic["ee_connectType"]= _WeField_ee_connectType;
			__fieldName_fieldDic["playerClient"]= _WeField_playerClient;
			__fieldName_fieldDic["udpAddress"]= _WeField_udpAddress;				
			return __fieldIndex_fieldDic;			
		}
		/// <summary>得到界面显示信息</summary>
		public override void GetTableShowData()
		{
			// Ensures the descriptors exist before tableShow is checked.
			GetWeFieldDic();
			// Set once per class because tableShow lives on the static AField.
			if (_AField_z目标ID.tableShow == null) _AField_z目标ID.tableShow = new ATableShow(_AField_z目标ID,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_z目标姓名.tableShow == null) _AField_z目标姓名.tableShow = new ATableShow(_AField_z目标姓名,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_z目标头像.tableShow == null) _AField_z目标头像.tableShow = new ATableShow(_AField_z目标头像,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_z目标服务器IP.tableShow == null) _AField_z目标服务器IP.tableShow = new ATableShow(_AField_z目标服务器IP,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_z战斗力.tableShow == null) _AField_z战斗力.tableShow = new ATableShow(_AField_z战斗力,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_zX经度.tableShow == null) _AField_zX经度.tableShow = new ATableShow(_AField_zX经度,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_zY纬度.tableShow == null) _AField_zY纬度.tableShow = new ATableShow(_AField_zY纬度,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_ee_connectType.tableShow == null) _AField_ee_connectType.tableShow = new ATableShow(_AField_ee_connectType,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_playerClient.tableShow == null) _AField_playerClient.tableShow = new ATableShow(_AField_playerClient,EFieldShowType.Table_可读可写,"0","100",null,0,"");
			if (_AField_udpAddress.tableShow == null) _AField_udpAddress.tableShow = new ATableShow(_AField_udpAddress,EFieldShowType.Table_可读可写,"0","100",null,0,"");
		}

		public override object this[int fieldIndex]
		{
			get
			{
				// The getter returns the array object held by the field; an unknown index gives a
				// boxed int 0.
				switch(fieldIndex)
				{
								case 11: return z目标ID;
								case 13: return z目标姓名;
								case 15: return z目标头像;
								case 18: return z目标服务器IP;
								case 21: return z战斗力;
								case 25: return zX经度;
								case 26: return zY纬度;
					case 566: return ee_connectType;
					case 567: return playerClient;
					case 568: return udpAddress;
				}
				// Fallback for indices outside the switch.
				return 0;
			}
			set
			{
				try
				{
					switch(fieldIndex)
					{
								// Array fields are assigned through CArray.CopyNewArr<T> instead
								// of a direct cast, and T must match the field's element type.
								case 11: z目标ID = CArray.CopyNewArr<string>(value); break;
								case 13: z目标姓名 = CArray.CopyNewArr<string>(value); break;
								case 15: z目标头像 = CArray.CopyNewArr<string>(value); break;
								case 18: z目标服务器IP = CArray.CopyNewArr<string>(value); break;
								// The short element type here must agree with the short[]
								// declaration and the AField for index 21.
								case 21: z战斗力 = CArray.CopyNewArr<short>(value); break;
								case 25: zX经度 = CArray.CopyNewArr<int>(value); break;
								case 26: zY纬度 = CArray.CopyNewArr<int>(value); break;
						// Scalar conversion: the int 3 becomes byte 3; a value above 255 throws,
						// is caught and logged, and leaves the field as it was.
						case 566: ee_connectType = (byte)System.Convert.ToByte(value); break;
						case 567: playerClient = (IPlayerClient)value; break;
						// Direct casts; a wrong runtime type throws InvalidCastException, which
						// ends up in the catch below.
						case 568: udpAddress = (System.Net.IPEndPoint)value; break;
					}
				}
				catch (Exception ex)
				{
					// A stack trace is captured so the log shows the caller of the failed
					// assignment.
					System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);
					// If the index is registered, the log names the field; otherwise, when the
					// dictionary is unbuilt or the index is unknown, it logs the raw index.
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
			switch(fieldIndex)
			{
								// Array fields get a new array of length len1; len2 is never read,
								// so GetNewFieldObj(21, 3) yields a short[3] of zeros, and a
								// negative len1 makes the allocation throw OverflowException.
								case 11: return new string[len1];
								case 13: return new string[len1];
								case 15: return new string[len1];
								case 18: return new string[len1];
								case 21: return new short[len1];
								case 25: return new int[len1];
								case 26: return new int[len1];
				// The scalar and reference fields return their current values rather than new
				// objects.
				case 566: return ee_connectType;
				case 567: return playerClient;
				case 568: return udpAddress;
			}
			// An unknown index returns a boxed int 0, matching the indexer getter.
			return 0;
		}


		#endregion
	}
}
