/*
 * Defines a serializable protocol message, identified by the four-part type id 0,0,2,15, that
 * carries the string array o_playerIds alongside the inherited ee_connectType, playerClient and
 * udpAddress members. All instances share the static AField descriptors, which are built once.
 * Each instance wraps them in its own WeField objects and registers those by index and by name in
 * the base dictionaries. InitData resets the values and needs that registration to have run first.
 * The int indexer and GetNewFieldObj then let generic code read, write and allocate members by the
 * same indices.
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
	/// 发送好友是否在线
	/// </summary>
	[System.Serializable]
	[ATitle4( 0, 0, 2, 15, "发送好友是否在线" )]
	public class Req_发送好友是否在线 : IIProtocol
	{
		const string _tag = "Req_发送好友是否在线";
		/// <summary>协议标志</summary>
		public static readonly TypeId m__TypeId = TypeId.Get( 0, 0, 2, 15 );
		public static readonly string m__TypeTag = "发送好友是否在线";

		static ATitle4 _title4;
		/// <summary>
		/// Static descriptors like this one are shared by all instances and created only on the
		/// first GetWeFieldDic call; the matching WeField below wraps it for this one object.
		/// </summary>
		static AField a_o_playerIds;
		WeField o__o_playerIds;
		static AField a_ee_connectType;
		WeField o__ee_connectType;
		static AField a_playerClient;
		WeField o__playerClient;
		static AField a_udpAddress;
		WeField o__udpAddress;

		/// <summary>
		/// Index 15 here must match the 15 used in GetWeFieldDic, the indexer and GetNewFieldObj,
		/// or lookups by index miss this member.
		/// </summary>
		[AField( 15, "", "", 10 )]
		public string[] o_playerIds;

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
			return new Req_发送好友是否在线();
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
			o_playerIds = new string[]{};
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			// Must run before the default assignments below, since on a fresh type the static
			// descriptors are still null and writing to them would throw NullReferenceException.
			GetWeFieldDic();
			// The shared static default is overwritten on every InitData call, so it ends up
			// referring to the empty array of the last instance initialised.
			a_o_playerIds.__defaultValue = o_playerIds;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>
		/// 获取字典。dic[变量]=类型，key是数据类型，value是类
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic( Dictionary<WeProto, int> dic = null )
		{
			if( dic == null )
			{
				dic = new Dictionary<WeProto, int>();
			}
			return dic;
		}

		public override ATitle4 GetTitle4()
		{
			if( _title4 != null ) return _title4;
			_title4 = new ATitle4( this, 0, 0, 2, 15, "发送好友是否在线" );
			return _title4;
		}

		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// A non-empty dictionary means this instance already registered its fields, so
			// repeated calls cost only this check.
			if( __fieldIndex_fieldDic.Count > 0 ) return __fieldIndex_fieldDic;

			if( a_o_playerIds == null )
			{
				a_o_playerIds = new AField(
			15, "o_playerIds", "", "", typeof( string[] )
			, EBaseType.STRARR, typeof( string ), EBaseType.STR, typeof( string ), EBaseType.STR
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
            if (o__o_playerIds == null)
            {
				o__o_playerIds = new WeField( this, a_o_playerIds );
				o__ee_connectType = new WeField( this, a_ee_connectType );
				o__playerClient = new WeField( this, a_playerClient );
				o__udpAddress = new WeField( this, a_udpAddress );
            }
			__fieldIndex_fieldDic[15] = o__o_playerIds;
			__fieldIndex_fieldDic[566] = o__ee_connectType;
			__fieldIndex_fieldDic[567] = o__playerClient;
			__fieldIndex_fieldDic[568] = o__udpAddress;

			__fieldName_fieldDic["o_playerIds"] = o__o_playerIds;
			__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			__fieldName_fieldDic["playerClient"] = o__playerClient;
			__fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
		}

		public override void GetTableShowData()
		{
			GetWeFieldDic();
            if( a_o_playerIds.tableShow == null )
            {
                a_o_playerIds.tableShow = new ATableShow( a_o_playerIds, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_ee_connectType.tableShow = new ATableShow( a_ee_connectType, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_playerClient.tableShow = new ATableShow( a_playerClient, EFieldShowType.DEFAULT_SHOW, "0", "100" );
				a_udpAddress.tableShow = new ATableShow( a_udpAddress, EFieldShowType.DEFAULT_SHOW, "0", "100" );
            }
		}

		public override object this[int fieldIndex]
		{
			get
			{
				// An unrecognised index falls through to return a boxed int 0 rather than null or
				// an exception.
				switch( fieldIndex )
				{
					case 15:
						return o_playerIds;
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
					// Unrecognised indices are ignored without logging, and failures are caught
					// below so the member keeps its previous value: setting index 566 to 300 makes
					// Convert.ToByte throw OverflowException, which is logged while ee_connectType
					// stays unchanged.
					switch( fieldIndex )
					{
						case 15:
							o_playerIds = CArray.CopyNewArr<string>( value );
							break;
						case 566:
							ee_connectType = System.Convert.ToByte( value );
							break;
						case 567:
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

        /// <summary>
        /// Array members get a fresh array of len1 elements, e.g. index 15 with len1 3 yields a
        /// string array of three nulls; the other indices return the member's current value instead
        /// of allocating.
        /// </summary>
        public override object GetNewFieldObj( int fieldIndex, int len1 = 0, int len2 = 0 )
        {
            switch( fieldIndex )
            {
				case 15:
					return new string[len1];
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
