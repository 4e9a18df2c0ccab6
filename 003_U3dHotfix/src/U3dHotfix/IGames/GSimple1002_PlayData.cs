/*
 * Holds playback flags for a player data object and exposes six fields to the WeProto framework
 * under indices 20, 22, 25, 26, 28 and 50. Only subIGPlayDataJsonStr is declared in this class;
 * the five bool fields come from the IGPlayData base. GetWeFieldDic creates the static AField
 * descriptors once per type and the WeField wrappers once per instance, then registers them by
 * index and by name. InitData and GetTableShowData call it first, so the descriptors are never
 * null when they are used. The indexer converts values by index and logs a failed conversion
 * instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSUtils.WeProtoCore;
using StackTrace = System.Diagnostics.StackTrace;

namespace U3dHotfix.IGames
{
	/// <summary>
	/// 通用播放器,协议 自动生成脚本..可随意修改内容
	/// </summary>
	[Serializable, AWeProto()]
	public class GSimple1002_PlayData : IGPlayData
	{
		private const string _tag = "GSimple1002_PlayData";

		/// <summary>
		/// Static, so all instances share one type id and one tag.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get();
		public static readonly string m__TypeTag = "U3dHotfix.IGames.GSimple1002_PlayData";

		/// <summary>
		/// 继承类型id
		/// </summary>
		public override CInt4 m__typeId
		{
			get { return m__TypeId; }
		}

		/// <summary>
		/// 类名file.class.title3
		/// </summary>
		public override string m__typeTag
		{
			get { return m__TypeTag; }
		}

		public override WeProto GetNewObj()
		{
			return new GSimple1002_PlayData();
		}

		//自定义清除数据
		protected override void ClearData0()
		{
			// Clearing puts every registered field back to false or the empty string, the same
			// state InitData gives a new object.
			InitData();
		}

		//初始化默认参数
		public void InitData()
		{
			appIsBackRun = false;
			isFarceCall = false;
			isReplay = false;
			isOnlySubGame = false;
			isResetStartTipsAudio = false;
			subIGPlayDataJsonStr = "";

			// This must come after the values above and before the __defaultValue lines, which
			// would dereference null a_ descriptors on the first initialisation of this type; the
			// defaults recorded are the values just assigned.
			GetWeFieldDic();
			a_appIsBackRun.__defaultValue = appIsBackRun;
			a_isFarceCall.__defaultValue = isFarceCall;
			a_isReplay.__defaultValue = isReplay;
			a_isOnlySubGame.__defaultValue = isOnlySubGame;
			a_isResetStartTipsAudio.__defaultValue = isResetStartTipsAudio;
			a_subIGPlayDataJsonStr.__defaultValue = subIGPlayDataJsonStr;
		}

		//获取子weproto
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			// No field holds a nested WeProto object, so the dictionary is returned as given, or
			// new and empty.
			if (dic == null)
			{
				dic = new Dictionary<WeProto, int>();
			}

			return dic;
		}

		//-------以下WeProto框架自动生成,可以重写--------
		private static ATitle4 _title4;

		/// <summary>
		/// 标题
		/// </summary>
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null)
			{
				return _title4;
			}

			// The title is cached statically, so it is bound to whichever instance first asks for
			// it.
			_title4 = new ATitle4(this, -1, -1, -1, -1, "U3dHotfix.IGames.GSimple1002_PlayData");
			return _title4;
		}

		private static AField a_appIsBackRun;
		private WeField o__appIsBackRun;
		private static AField a_isFarceCall;
		private WeField o__isFarceCall;
		private static AField a_isReplay;
		private WeField o__isReplay;
		private static AField a_isOnlySubGame;
		private WeField o__isOnlySubGame;
		private static AField a_isResetStartTipsAudio;
		private WeField o__isResetStartTipsAudio;
		private static AField a_subIGPlayDataJsonStr;
		private WeField o__subIGPlayDataJsonStr;

		/// <summary>
		/// 获取协议的字段列表
		/// </summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// A non-empty dictionary means this instance has already registered its fields; the
			// first call on each instance does the registration.
			if (__fieldIndex_fieldDic.Count > 0)
			{
				return __fieldIndex_fieldDic;
			}

			// These are built once per type. isFarceCall and isReplay are marked
			// EFieldWeType.NotDataField and subIGPlayDataJsonStr passes EFieldWeType.Default
			// explicitly, while the other three use the constructor without that argument.
			if (a_appIsBackRun == null)
			{
				a_appIsBackRun = new AField(20, "appIsBackRun", "是否mono触发的事件", "app进入后台会触发暂停播放事件"
					, typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool);
				a_isFarceCall = new AField(22, "isFarceCall", "是否强制调用方法", "", typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool
					, EFieldWeType.NotDataField);
				a_isReplay = new AField(25, "isReplay", "是否重新播放", "", typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool
					, EFieldWeType.NotDataField);
				a_isOnlySubGame = new AField(26, "isOnlySubGame", "是否仅调用子游戏", "", typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool);
				a_isResetStartTipsAudio = new AField(28, "isResetStartTipsAudio", "是否重置开始提示语音", "", typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool, typeof (bool), EBaseType.Bool);
				a_subIGPlayDataJsonStr = new AField(50, "subIGPlayDataJsonStr", "子游戏播放数据", "", typeof (string), EBaseType.String, typeof (string), EBaseType.String, typeof (string), EBaseType.String
					, EFieldWeType.Default);
			}

			// The wrappers are per instance because each one binds this, while the descriptors
			// they wrap are shared.
			if (o__appIsBackRun == null)
			{
				o__appIsBackRun = new WeField(this, a_appIsBackRun);
				o__isFarceCall = new WeField(this, a_isFarceCall);
				o__isReplay = new WeField(this, a_isReplay);
				o__isOnlySubGame = new WeField(this, a_isOnlySubGame);
				o__isResetStartTipsAudio = new WeField(this, a_isResetStartTipsAudio);
				o__subIGPlayDataJsonStr = new WeField(this, a_subIGPlayDataJsonStr);
			}

			// The index keys are not contiguous and must match the AField ids, the indexer cases
			// and GetNewFieldObj.
			__fieldIndex_fieldDic[20] = o__appIsBackRun;
			__fieldIndex_fieldDic[22] = o__isFarceCall;
			__fieldIndex_fieldDic[25] = o__isReplay;
			__fieldIndex_fieldDic[26] = o__isOnlySubGame;
			__fieldIndex_fieldDic[28] = o__isResetStartTipsAudio;
			__fieldIndex_fieldDic[50] = o__subIGPlayDataJsonStr;
			__fieldName_fieldDic["appIsBackRun"] = o__appIsBackRun;
			__fieldName_fieldDic["isFarceCall"] = o__isFarceCall;
			__fieldName_fieldDic["isReplay"] = o__isReplay;
			__fieldName_fieldDic["isOnlySubGame"] = o__isOnlySubGame;
			__fieldName_fieldDic["isResetStartTipsAudio"] = o__isResetStartTipsAudio;
			__fieldName_fieldDic["subIGPlayDataJsonStr"] = o__subIGPlayDataJsonStr;
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// 获取协议的表格显示数据
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// Table display data sits on the shared descriptors, so it is attached only once per
			// type.
			if (a_appIsBackRun.tableShow == null)
			{
				a_appIsBackRun.tableShow = new ATableShow(a_appIsBackRun, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_isFarceCall.tableShow = new ATableShow(a_isFarceCall, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_isReplay.tableShow = new ATableShow(a_isReplay, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_isOnlySubGame.tableShow = new ATableShow(a_isOnlySubGame, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_isResetStartTipsAudio.tableShow = new ATableShow(a_isResetStartTipsAudio, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_subIGPlayDataJsonStr.tableShow = new ATableShow(a_subIGPlayDataJsonStr, EFieldShowType.ShowAndSetTrimData, "0", "100");
			}
		}

		#region Property

		/// <summary>
		/// 子游戏播放数据
		/// </summary>
		[AField(50, "子游戏播放数据", "", 10, eFieldWeType = EFieldWeType.Default)]
		public string subIGPlayDataJsonStr;

		#region
		/// <summary>
		/// 获取,设置属性
		/// </summary>
		public override object this[int fieldIndex]
		{
			get
			{
				switch (fieldIndex)
				{
					case 20: return appIsBackRun;
					case 22: return isFarceCall;
					case 25: return isReplay;
					case 26: return isOnlySubGame;
					case 28: return isResetStartTipsAudio;
					case 50: return subIGPlayDataJsonStr;
				}

				// An unregistered index returns a boxed int 0.
				return 0;
			}
			set
			{
				var isLogEx = false;
				// Convert.ToBoolean accepts bools, numbers (non-zero is true) and the strings
				// "True" or "False" in any case, and a null object gives false. Input such as
				// "yes" throws FormatException, which is caught and logged, and the field keeps
				// its old value. Convert.ToString turns a null object into the empty string.
				try
				{
					switch (fieldIndex)
					{
						case 20: appIsBackRun = Convert.ToBoolean(value); break;
						case 22: isFarceCall = Convert.ToBoolean(value); break;
						case 25: isReplay = Convert.ToBoolean(value); break;
						case 26: isOnlySubGame = Convert.ToBoolean(value); break;
						case 28: isResetStartTipsAudio = Convert.ToBoolean(value); break;
						case 50: subIGPlayDataJsonStr = Convert.ToString(value); break;
					}
				}
				catch (Exception ex)
				{
					var stackTrace = new StackTrace(true);
					// If GetWeFieldDic has not yet run on this instance, the dictionary is empty
					// and the raw index is logged.
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						var fi = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", fi, value), ex, stackTrace);
					}
					else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, stackTrace);
					}
				}
			}
		}

		/// <summary>
		/// 获取一个新对象(内部转换类型)
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			// There are no array fields, so each known index returns that field's current value,
			// and any other index returns 0.
			switch (fieldIndex)
			{
				case 20: return appIsBackRun;
				case 22: return isFarceCall;
				case 25: return isReplay;
				case 26: return isOnlySubGame;
				case 28: return isResetStartTipsAudio;
				case 50: return subIGPlayDataJsonStr;
			}

			return 0;
		}

		#endregion

		#endregion
	}
}
