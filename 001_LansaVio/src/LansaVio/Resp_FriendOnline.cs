/*
 * Declares a serializable protocol message with type id 0,0,2,17. It holds seven arrays (four of
 * strings, one of shorts and two of ints) plus the inherited ee_connectType, playerClient and
 * udpAddress members. All instances share the static AField descriptors, made once on the first
 * GetWeFieldDic call. Each instance wraps them in its own WeField objects and enters those into
 * the base index and name dictionaries. InitData empties every member and needs that registration
 * to have run before it writes the descriptor defaults. Generic code then reaches members through
 * the int indexer and allocates them through GetNewFieldObj, both keyed by the same ten indices.
 */
using System.Collections.Generic;
using DallaBexCommon;
using CSUtils.WeProtoCore;
using CSUtils;
using separatepart;
using TypeId = CSUtils.CInt4;

namespace LansaVio
{
	/// <summary>
	/// 回复好友是否在线
	/// </summary>
	[System.Serializable]
	[ATitle4( 0, 0, 2, 17, "回复好友是否在线" )]
	public class Resp_回复好友是否在线 : IIProtocol
	{
		const string _tag = "Resp_回复好友是否在线";
		/// <summary>协议标志</summary>
		public static readonly TypeId m__TypeId = TypeId.Get( 0, 0, 2, 17 );
		public static readonly string m__TypeTag = "回复好友是否在线";

		static ATitle4 _title4;
		/// <summary>
		/// Each static a_ descriptor is created once and shared by all instances, while its o__
		/// counterpart is per instance and ties that descriptor to this object.
		/// </summary>
		static AField a_z目标ID;
		WeField o__z目标ID;
		static AField a_z目标姓名;
		WeField o__z目标姓名;
		static AField a_z目标头像;
		WeField o__z目标头像;
		static AField a_z目标服务器IP;
		WeField o__z目标服务器IP;
		static AField a_z战斗力;
		WeField o__z战斗力;
		static AField a_zX经度;
		WeField o__zX经度;
		static AField a_zY纬度;
		WeField o__zY纬度;
		static AField a_ee_connectType;
		WeField o__ee_connectType;
		static AField a_playerClient;
		WeField o__playerClient;
		static AField a_udpAddress;
		WeField o__udpAddress;

		/// <summary>
		/// The indices 11, 13, 15, 18, 21, 25 and 26 are repeated by hand in GetWeFieldDic, the
		/// indexer and GetNewFieldObj; changing one without the others breaks lookup by index for
		/// that member.
		/// </summary>
		[AField( 11, "", "", 10 )]
		public string[] z目标ID;
		[AField( 13, "", "", 10 )]
		public string[] z目标姓名;
		[AField( 15, "", "", 10 )]
		public string[] z目标头像;
		[AField( 18, "", "", 10 )]
		public string[] z目标服务器IP;
		[AField( 21, "", "", 10 )]
		public short[] z战斗力;
		[AField( 25, "", "", 10 )]
		public int[] zX经度;
		[AField( 26, "", "", 10 )]
		public int[] zY纬度;

		public override CSUtils.CInt4 m__typeId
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
			return new Resp_回复好友是否在线();
		}

		/// <summary>
		/// 清除数据，初始化
		/// </summary>
		protected override void ClearData0()
		{
			InitData();
		}

		public void InitData()
		{
			// Each array starts empty rather than null, so a freshly cleared message reports
			// length 0 for every list.
			z目标ID = new string[]{};
			z目标姓名 = new string[]{};
			z目标头像 = new string[]{};
			z目标服务器IP = new string[]{};
			z战斗力 = new short[]{};
			zX经度 = new int[]{};
			zY纬度 = new int[]{};
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			// Called before the default assignments because the static descriptors do not exist
			// until the first registration, and writing to them earlier would throw
			// NullReferenceException.
			GetWeFieldDic();
			// These defaults sit on shared static descriptors, so each InitData call overwrites
			// them with this instance's new empty arrays.
			a_z目标ID.__defaultValue = z目标ID;
			a_z目标姓名.__defaultValue = z目标姓名;
			a_z目标头像.__defaultValue = z目标头像;
			a_z目标服务器IP.__defaultValue = z目标服务器IP;
			a_z战斗力.__defaultValue = z战斗力;
			a_zX经度.__defaultValue = zX经度;
			a_zY纬度.__defaultValue = zY纬度;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>
		/// 获取字典。dic[变量]=类型，key是数据类型，value是类
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic( Dictionary<WeProto, int> dic = null )
		{
			// No member here is a nested WeProto, so the dictionary comes back unchanged, or as a
			// new empty one when none was given.
			if( dic == null )
			{
				dic = new Dictionary<WeProto, int>();
			}
			return dic;
		}

		public override ATitle4 GetTitle4()
		{
			// Built once from whichever instance asks first, then returned unchanged to every
			// later caller.
			if( _title4 != null ) return _title4;
			_title4 = new ATitle4( this, 0, 0, 2, 17, "回复好友是否在线" );
			return _title4;
		}

		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// Returns straight away once this instance has registered its ten fields; otherwise
			// registration proceeds below.
			if( __fieldIndex_fieldDic.Count > 0 ) return __fieldIndex_fieldDic;

			// Only the first descriptor is checked because all ten are created together in this
			// block.
			if( a_z目标ID == null )
			{
				a_z目标ID = new AField(
			11, "z目标ID", "", "", typeof( string[] )
			, EBaseType.STRARR, typeof( string ), EBaseType.STR, typeof( string ), EBaseType.STR
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_z目标姓名 = new AField(
			13, "z目标姓名", "", "", typeof( string[] )
			, EBaseType.STRARR, typeof( string ), EBaseType.STR, typeof( string ), EBaseType.STR
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_z目标头像 = new AField(
			15, "z目标头像", "", "", typeof( string[] )
			, EBaseType.STRARR, typeof( string ), EBaseType.STR, typeof( string ), EBaseType.STR
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_z目标服务器IP = new AField(
			18, "z目标服务器IP", "", "", typeof( string[] )
			, EBaseType.STRARR, typeof( string ), EBaseType.STR, typeof( string ), EBaseType.STR
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_z战斗力 = new AField(
			21, "z战斗力", "", "", typeof( short[] )
			, EBaseType.STRARR, typeof( short ), EBaseType.SHORT, typeof( short ), EBaseType.SHORT
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_zX经度 = new AField(
			25, "zX经度", "", "", typeof( int[] )
			, EBaseType.STRARR, typeof( int ), EBaseType.INT, typeof( int ), EBaseType.INT
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_zY纬度 = new AField(
			26, "zY纬度", "", "", typeof( int[] )
			, EBaseType.STRARR, typeof( int ), EBaseType.INT, typeof( int ), EBaseType.INT
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_ee_connectType = new AField(
			566, "ee_connectType", "", "", typeof( byte )
			, EBaseType.BYTE, typeof( byte ), EBaseType.BYTE, typeof( byte ), EBaseType.BYTE
			, EFieldWeType.BASE, EMatType.NORMAL
		);
				a_playerClient = new AField(
			567, "playerClient", "游戏玩家对线", "", typeof( IPlayerClient )
			, EBaseType.OBJ, typeof( IPlayerClient ), EBaseType.OBJ, typeof( IPlayerClient ), EBaseType.OBJ
			, EFieldWeType.WE_TYPE, EMatType.NORMAL
		);
				a_udpAddress = new AField(
			568, "udpAddress", "", "", typeof( System.Net.IPEndPoint )
			, EBaseType.OBJ, typeof( System.Net.IPEndPoint ), EBaseType.OBJ, typeof( System.Net.IPEndPoint ), EBaseType.OBJ
			, EFieldWeType.BASE, EMatType.NORMAL
		);
			}
            //fn_FieldIndex成员索引
            if (o__z目标ID == null)
            {
				o__z目标ID = new WeField( this, a_z目标ID );
				o__z目标姓名 = new WeField( this, a_z目标姓名 );
				o__z目标头像 = new WeField( this, a_z目标头像 );
				o__z目标服务器IP = new WeField( this, a_z目标服务器IP );
				o__z战斗力 = new WeField( this, a_z战斗力 );
				o__zX经度 = new WeField( this, a_zX经度 );
				o__zY纬度 = new WeField( this, a_zY纬度 );
				o__ee_connectType = new WeField( this, a_ee_connectType );
				o__playerClient = new WeField( this, a_playerClient );
				o__udpAddress = new WeField( this, a_udpAddress );
            }
			// Keys here must match the indexer cases; the setter's catch block uses this
			// dictionary to name the field in its log message.
			__fieldIndex_fieldDic[11] = o__z目标ID;
			__fieldIndex_fieldDic[13] = o__z目标姓名;
			__fieldIndex_fieldDic[15] = o__z目标头像;
			__fieldIndex_fieldDic[18] = o__z目标服务器IP;
			__fieldIndex_fieldDic[21] = o__z战斗力;
			__fieldIndex_fieldDic[25] = o__zX经度;
			__fieldIndex_fieldDic[26] = o__zY纬度;
			__fieldIndex_fieldDic[566] = o__ee_connectType;
			__fieldIndex_fieldDic[567] = o__playerClient;
			__fieldIndex_fieldDic[568] = o__udpAddress;

			// The same WeField objects are also registered by member name, so name and index
			// lookups return the same wrapper.
			__fieldName_fieldDic["z目标ID"] = o__z目标ID;
			__fieldName_fieldDic["z目标姓名"] = o__z目标姓名;
			__fieldName_fieldDic["z目标头像"] = o__z目标头像;
			__fieldName_fieldDic["z目标服务器IP"] = o__z目标服务器IP;
			__fieldName_fieldDic["z战斗力"] = o__z战斗力;
			__fieldName_fieldDic["zX经度"] = o__zX经度;
			__fieldName_fieldDic["zY纬度"] = o__zY纬度;
			__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			__fieldName_fieldDic["playerClient"] = o__playerClient;
			__fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
		}

		public override void GetTableShowData()
		{
			GetWeFieldDic();
            // The first descriptor's tableShow stands in for all ten, which get identical default
            // show settings in one pass.
            if( a_z目标ID.tableShow == null )
            {
                a_z目标ID.tableShow = new ATableShow( a_z目标ID, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_z目标姓名.tableShow = new ATableShow( a_z目标姓名, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_z目标头像.tableShow = new ATableShow( a_z目标头像, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_z目标服务器IP.tableShow = new ATableShow( a_z目标服务器IP, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_z战斗力.tableShow = new ATableShow( a_z战斗力, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_zX经度.tableShow = new ATableShow( a_zX经度, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_zY纬度.tableShow = new ATableShow( a_zY纬度, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_ee_connectType.tableShow = new ATableShow( a_ee_connectType, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_playerClient.tableShow = new ATableShow( a_playerClient, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_udpAddress.tableShow = new ATableShow( a_udpAddress, EFieldShowType.DEFAULT_SHOW, "0", "100" );
            }
		}

		public override object this[int fieldIndex]
		{
			get
			{
				// An index with no case returns a boxed int 0 instead of null or an exception.
				switch( fieldIndex )
				{
					case 11:
						return z目标ID;
					case 13:
						return z目标姓名;
					case 15:
						return z目标头像;
					case 18:
						return z目标服务器IP;
					case 21:
						return z战斗力;
					case 25:
						return zX经度;
					case 26:
						return zY纬度;
					case 566:
						return ee_connectType;
					case 567:
						return playerClient;
					case 568:
						return udpAddress;
					default:
						break;
				}
				return 0;
			}
			set
			{
				bool _Change = false;
				WeField _field;
				try
				{
					// An index with no case is ignored silently, and any exception from a cast or
					// conversion is caught and logged, leaving the member with its previous value.
					switch( fieldIndex )
					{
						case 11:
							z目标ID = CArray.CopyNewArr<string>( value );
							break;
						case 13:
							z目标姓名 = CArray.CopyNewArr<string>( value );
							break;
						case 15:
							z目标头像 = CArray.CopyNewArr<string>( value );
							break;
						case 18:
							z目标服务器IP = CArray.CopyNewArr<string>( value );
							break;
						case 21:
							z战斗力 = CArray.CopyNewArr<short>( value );
							break;
						case 25:
							zX经度 = CArray.CopyNewArr<int>( value );
							break;
						case 26:
							zY纬度 = CArray.CopyNewArr<int>( value );
							break;
						case 566:
							// For example a value of 300 exceeds the byte range, so Convert.ToByte
							// throws OverflowException, the catch logs it and ee_connectType keeps
							// its old value.
							ee_connectType = System.Convert.ToByte( value );
							break;
						case 567:
							// A value of the wrong type raises InvalidCastException, which is
							// logged the same way; null passes the cast and clears the member.
							playerClient = (IPlayerClient)value;
							break;
						case 568:
							udpAddress = (System.Net.IPEndPoint)value;
							break;
						default:
							break;
					}
				}
				catch( System.Exception ex )
				{
					System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace( true );
					// When this instance never ran GetWeFieldDic the dictionary is empty, so the
					// log shows the raw index instead of the field.
					if( __fieldIndex_fieldDic.ContainsKey( fieldIndex ) )
					{
						_field = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex( _tag, string.Format( "设置数据错误......field={0}.....value={1}", _field, value ), ex, st );
					}
					else
					{
						CLog.Ex( _tag, string.Format( "设置数据错误......index={0}.....value={1}", fieldIndex, value ), ex, st );
					}
				}
			}
		}

        public override object GetNewFieldObj( int fieldIndex, int len1 = 0, int len2 = 0 )
        {
            // Array indices allocate a fresh array of len1 elements; for instance index 25 with
            // len1 4 gives an int array of four zeros.
            switch( fieldIndex )
            {
				case 11:
					return new string[len1];
				case 13:
					return new string[len1];
				case 15:
					return new string[len1];
				case 18:
					return new string[len1];
				case 21:
					return new short[len1];
				case 25:
					return new int[len1];
				case 26:
					return new int[len1];
				// Non-array indices return the member's current value rather than a new object,
				// and an unknown index returns a boxed int 0.
				case 566:
					return ee_connectType;
				case 567:
					return playerClient;
				case 568:
					return udpAddress;
				default:
					break;
            }
            return 0;
        }

	}
}
