/*
 * Holds one message record of four values, an int, a byte, a player-client reference and an
 * IPEndPoint, reachable by field indexes 11, 566, 567 and 568. GetWeFieldDic builds static AField
 * metadata on first use, shared by all instances, then this instance's WeField wrappers, and fills
 * the inherited index and name lookup tables. InitData clears the values and stores them as
 * defaults, relying on that metadata, and ClearData0 simply calls it. Reads go through the indexer
 * or GetNewFieldObj; writes go through the indexer setter, which converts the value and logs
 * rather than throws on failure.
 */
using CSUtils;
using System.Collections.Generic;
using System;
using CSUtils.WeProtoCore;
using CSExcelTools;

namespace LansaVio
{
	[System.Serializable]
	[ATitle4(0, 0, 8, 16, "Msg_016_退出或解散队伍", null, null, null, 1, EFileType.none)]
	public class Msg_016_退出或解散队伍 : IIProtocol
	{
		#region WeProto 代码
		private const string _tag = "Msg_016_退出或解散队伍";
		/// <summary>
		/// The same 0,0,8,16 id is repeated in the class attribute and in GetTitle4; keep them in
		/// step.
		/// </summary>
		public readonly static CInt4 m__TypeId = CInt4.Get(0, 0, 8, 16);
		public readonly static string m__TypeTag = "Msg_016_退出或解散队伍";
		public override CInt4 m__typeId { get { return m__TypeId; } }
		public override string m__typeTag { get { return m__TypeTag; } }

		
		[AField(11, "", "", 10)]
		public int ii;
		// ii
		static AField a_ii;
		private WeField o__ii;

		
		static AField a_ee_connectType;
		private WeField o__ee_connectType;

		// 游戏玩家对线
		static AField a_playerClient;
		private WeField o__playerClient;

		static AField a_udpAddress;
		private WeField o__udpAddress;

		static ATitle4 _title4;
		#endregion

		public override WeProto GetNewObj()
		{
			return new Msg_016_退出或解散队伍();
		}

		protected override void ClearData0()
		{
			InitData();
		}

		public void InitData()
		{
			ii = 0;
			ee_connectType = 0;
			playerClient = null;
			udpAddress = null;

			// Must run before the default assignments below, because the static AField objects are
			// only created inside GetWeFieldDic.
			GetWeFieldDic();

			a_ii.__defaultValue = ii;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
		}

		/// <summary>
		/// 获取子级weProto
		/// </summary>
		/// <param name="dic"></param>
		/// <returns></returns>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			// Nothing is added here because the class registers no nested WeProto fields; a null
			// argument gets a fresh empty dictionary.
			if (dic == null)
			{
				dic = new Dictionary<WeProto, int>();
			}

			return dic;
		}

		/// <summary>
		/// 获取Title4;
		/// </summary>
		/// <returns></returns>
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null)
				return _title4;

			_title4 = new ATitle4(this, 0, 0, 8, 16, _tag, null, null, "", 1, EFileType.none);

			return _title4;
		}

		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// A non-empty table is taken to mean registration is finished, so everything below is
			// skipped on repeat calls.
			if (__fieldIndex_fieldDic.Count > 0)
			{
				return __fieldIndex_fieldDic;
			}

			// Static metadata is created once for the type; each new instance still builds its own
			// WeField wrappers below.
			if (a_ii == null)
			{

				a_ii = new AField(11, "ii", "", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.baseField, EMatType.none);

				a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.baseField, EMatType.none);

				// 游戏玩家对线
				a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.WeProto, typeof(IPlayerClient), EBaseType.WeProto, typeof(IPlayerClient), EBaseType.WeProto, EFieldWeType.weProto, EMatType.none);

				a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.WeProto, typeof(System.Net.IPEndPoint), EBaseType.WeProto, typeof(System.Net.IPEndPoint), EBaseType.WeProto, EFieldWeType.baseField, EMatType.none);
			}

			// 如果不能确保___fieldIndex_fieldDic中没有其他key则不能用Count来大量赋值这个对象
			if (o__ii == null)
			{
				o__ii = new WeField(this, a_ii);
				o__ee_connectType = new WeField(this, a_ee_connectType);
				o__playerClient = new WeField(this, a_playerClient);
				o__udpAddress = new WeField(this, a_udpAddress);
			}

			// Keys here must stay equal to the indexes handled in the indexer and GetNewFieldObj.
			__fieldIndex_fieldDic[11] = o__ii;
			__fieldIndex_fieldDic[566] = o__ee_connectType;
			__fieldIndex_fieldDic[567] = o__playerClient;
			__fieldIndex_fieldDic[568] = o__udpAddress;

			__fieldName_fieldDic["ii"] = o__ii;
			__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
			__fieldName_fieldDic["playerClient"] = o__playerClient;
			__fieldName_fieldDic["udpAddress"] = o__udpAddress;

			return __fieldIndex_fieldDic;
		}

		public override void GetTableShowData()
		{
			GetWeFieldDic();

			// Display settings are attached once; checking a_ii alone works because all four are
			// set in the same block.
			if (a_ii.tableShow == null)
			{
				a_ii.tableShow = new ATableShow(a_ii, EFieldShowType.xian, "0", "100", null, 0, "");
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.xian, "0", "100", null, 0, "");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.xian, "0", "100", null, 0, "");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.xian, "0", "100", null, 0, "");
			}
		}

		public override object this[int fieldIndex]
		{
			get
			{
				switch (fieldIndex)
				{
					case 11:
						return ii;
					case 566:
						return ee_connectType;
					case 567:
						return playerClient;
					case 568:
						return udpAddress;
				}

				// Unknown indexes return boxed int 0 rather than null, the same as a zero ii.
				return 0;
			}
			set
			{
				try
				{
					switch (fieldIndex)
					{
						case 11:
							// Convert.ToInt32 accepts other numeric types and numeric strings,
							// e.g. "12" gives 12, and null gives 0.
							ii = Convert.ToInt32(value);
							break;
						case 566:
							// Convert.ToByte throws OverflowException for values such as 256 or
							// -1; the catch below logs it and the field keeps its old value.
							ee_connectType = Convert.ToByte(value);
							break;
						case 567:
							// null is a valid assignment; an object of an unrelated type throws
							// InvalidCastException.
							playerClient = (IPlayerClient)value;
							break;
						case 568:
							udpAddress = (System.Net.IPEndPoint)value;
							break;
					}
				}
				catch (Exception ex)
				{
					// Failures are logged with a stack trace and not rethrown; the log names the
					// WeField when the index is registered, otherwise the raw index.
					System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(true);
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						WeField field = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", ex, trace);
					}
					else
					{
						CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, trace);
					}
				}
			}
		}

		/// <summary>
		/// Gives the field's current value, as the indexer getter does, with 0 for unknown indexes;
		/// len1 and len2 do not change the result.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch (fieldIndex)
			{
				case 11:
					return ii;
				case 566:
					return ee_connectType;
				case 567:
					return playerClient;
				case 568:
					return udpAddress;
			}

			return 0;
		}
	}
}
