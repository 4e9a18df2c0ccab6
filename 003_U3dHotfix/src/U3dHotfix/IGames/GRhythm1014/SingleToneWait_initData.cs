/*
 * Settings for the single-tone wait mode, read and written through the WeProto framework. Each of
 * the six public fields has a static AField descriptor and a WeField wrapper for each instance.
 * InitData restores the defaults and records them as each descriptor's default value.
 * GetWeFieldDic builds the lookups by id and by name, and the indexer reads and writes fields by
 * the numeric ids 50 to 74. The ids in the attributes, the AField constructors, both dictionaries
 * and every switch must stay in step whenever a field is added or renumbered.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;

namespace U3dHotfix.IGames.GRhythm1014
{
	[Serializable]
	[AWeProto]
	public class SingleToneWait_initData : WeProto
	{
		private const string _tag = "SingleToneWait_initData";
		/// <summary>
		/// Type id of four -1 values; GetTitle4 passes the same four values to ATitle4.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(-1, -1, -1, -1);
		public static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1014.SingleToneWait_initData";

		/// <summary>
		/// The descriptors are static and shared by every instance, created together on the first
		/// GetWeFieldDic call. The WeField wrappers belong to each instance because they bind to
		/// this object.
		/// </summary>
		private static ATitle4 _title4;
		private static AField a_maxNumber;
		private WeField o__maxNumber;
		private static AField a_startEndLenRatio;
		private WeField o__startEndLenRatio;
		private static AField a_recognize_delay_max_time;
		private WeField o__recognize_delay_max_time;
		private static AField a_beat_errorTips_mp3Url;
		private WeField o__beat_errorTips_mp3Url;
		private static AField a_singleToneWait_isUseGuide;
		private WeField o__singleToneWait_isUseGuide;
		private static AField a_timeoutShowSkipBtnTime;
		private WeField o__timeoutShowSkipBtnTime;

		[AField(50, "屏幕最大显示数量", "", 10)]
		public int maxNumber = 13;
		[AField(55, "开始和结束位置距离屏幕的比例", "", 10)]
		public float startEndLenRatio = 0.12f;
		[AField(60, "声音识别最大等待时间", "", 10)]
		public float recognize_delay_max_time = 3f;
		[AField(65, "但音符错误提示mp3Url数组", "", 10, eMatType = EMatType.Array)]
		public string[] beat_errorTips_mp3Url;
		[AField(70, "单音等待是否使用引导", "", 10)]
		public bool singleToneWait_isUseGuide = true;
		[AField(74, "超时显示跳过按钮的时间", "和弦走谱练习，是否展示和弦图", 10, eFieldWeType = EFieldWeType.Normal)]
		public int timeoutShowSkipBtnTime = 60;

		public override CInt4 m__typeId
		{
			get { return m__TypeId; }
		}

		public override string m__typeTag
		{
			get { return m__TypeTag; }
		}

		public override WeProto GetNewObj()
		{
			return new SingleToneWait_initData();
		}

		/// <summary>
		/// Clearing resets the fields to their defaults, not to zero values.
		/// </summary>
		protected override void ClearData0()
		{
			InitData();
		}

		/// <summary>
		/// These defaults must match the field initializers above. beat_errorTips_mp3Url becomes an
		/// empty array, not null.
		/// </summary>
		public void InitData()
		{
			maxNumber = 13;
			startEndLenRatio = 0.12f;
			recognize_delay_max_time = 3f;
			beat_errorTips_mp3Url = new string[0];
			singleToneWait_isUseGuide = true;
			timeoutShowSkipBtnTime = 60;
			// Makes sure the static descriptors exist before their defaults are written.
			GetWeFieldDic();
			a_maxNumber.__defaultValue = maxNumber;
			a_startEndLenRatio.__defaultValue = startEndLenRatio;
			a_recognize_delay_max_time.__defaultValue = recognize_delay_max_time;
			a_beat_errorTips_mp3Url.__defaultValue = beat_errorTips_mp3Url;
			a_singleToneWait_isUseGuide.__defaultValue = singleToneWait_isUseGuide;
			a_timeoutShowSkipBtnTime.__defaultValue = timeoutShowSkipBtnTime;
		}

		/// <summary>
		/// No field holds another WeProto, so the dictionary comes back unchanged, or new and empty
		/// when null is passed.
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if (dic == null)
			{
				dic = new Dictionary<WeProto, int>();
			}
			return dic;
		}

		/// <summary>
		/// Built once and cached in a static, so every instance shares the title made with the
		/// first caller as its owner.
		/// </summary>
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null)
			{
				return _title4;
			}
			_title4 = new ATitle4(this, -1, -1, -1, -1, "U3dHotfix.IGames.GRhythm1014.SingleToneWait_initData", null, null, "", 1, EFileType.None);
			return _title4;
		}

		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// Once filled, the inherited per-instance dictionaries are returned as they are.
			if (__fieldIndex_fieldDic.Count > 0)
			{
				return __fieldIndex_fieldDic;
			}
			// The null check on one descriptor stands for all six, because they are created
			// together.
			if (a_maxNumber == null)
			{
				a_maxNumber = new AField(50, "maxNumber", "屏幕最大显示数量", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.Normal, EMatType.None);
				a_startEndLenRatio = new AField(55, "startEndLenRatio", "开始和结束位置距离屏幕的比例", "", typeof(float), EBaseType.Float, typeof(float), EBaseType.Float, typeof(float), EBaseType.Float, EFieldWeType.Normal, EMatType.None);
				a_recognize_delay_max_time = new AField(60, "recognize_delay_max_time", "声音识别最大等待时间", "", typeof(float), EBaseType.Float, typeof(float), EBaseType.Float, typeof(float), EBaseType.Float, EFieldWeType.Normal, EMatType.None);
				a_beat_errorTips_mp3Url = new AField(65, "beat_errorTips_mp3Url", "但音符错误提示mp3Url数组", "", typeof(string[]), EBaseType.Array, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Normal, EMatType.Array);
				a_singleToneWait_isUseGuide = new AField(70, "singleToneWait_isUseGuide", "单音等待是否使用引导", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.Normal, EMatType.None);
				a_timeoutShowSkipBtnTime = new AField(74, "timeoutShowSkipBtnTime", "超时显示跳过按钮的时间", "和弦走谱练习，是否展示和弦图", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.Normal, EMatType.None);
			}
			if (o__maxNumber == null)
			{
				o__maxNumber = new WeField(this, a_maxNumber);
				o__startEndLenRatio = new WeField(this, a_startEndLenRatio);
				o__recognize_delay_max_time = new WeField(this, a_recognize_delay_max_time);
				o__beat_errorTips_mp3Url = new WeField(this, a_beat_errorTips_mp3Url);
				o__singleToneWait_isUseGuide = new WeField(this, a_singleToneWait_isUseGuide);
				o__timeoutShowSkipBtnTime = new WeField(this, a_timeoutShowSkipBtnTime);
			}
			// Keys are the same ids used in the AField attributes, and names match the field
			// names. A lookup by either route reaches the same WeField.
			__fieldIndex_fieldDic[50] = o__maxNumber;
			__fieldIndex_fieldDic[55] = o__startEndLenRatio;
			__fieldIndex_fieldDic[60] = o__recognize_delay_max_time;
			__fieldIndex_fieldDic[65] = o__beat_errorTips_mp3Url;
			__fieldIndex_fieldDic[70] = o__singleToneWait_isUseGuide;
			__fieldIndex_fieldDic[74] = o__timeoutShowSkipBtnTime;
			__fieldName_fieldDic["maxNumber"] = o__maxNumber;
			__fieldName_fieldDic["startEndLenRatio"] = o__startEndLenRatio;
			__fieldName_fieldDic["recognize_delay_max_time"] = o__recognize_delay_max_time;
			__fieldName_fieldDic["beat_errorTips_mp3Url"] = o__beat_errorTips_mp3Url;
			__fieldName_fieldDic["singleToneWait_isUseGuide"] = o__singleToneWait_isUseGuide;
			__fieldName_fieldDic["timeoutShowSkipBtnTime"] = o__timeoutShowSkipBtnTime;
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// Attaches display info to each descriptor once, with identical arguments for all six.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			if (a_maxNumber.tableShow == null)
			{
				a_maxNumber.tableShow = new ATableShow(a_maxNumber, EFieldShowType.Input, "0", "100", null, 0, "");
				a_startEndLenRatio.tableShow = new ATableShow(a_startEndLenRatio, EFieldShowType.Input, "0", "100", null, 0, "");
				a_recognize_delay_max_time.tableShow = new ATableShow(a_recognize_delay_max_time, EFieldShowType.Input, "0", "100", null, 0, "");
				a_beat_errorTips_mp3Url.tableShow = new ATableShow(a_beat_errorTips_mp3Url, EFieldShowType.Input, "0", "100", null, 0, "");
				a_singleToneWait_isUseGuide.tableShow = new ATableShow(a_singleToneWait_isUseGuide, EFieldShowType.Input, "0", "100", null, 0, "");
				a_timeoutShowSkipBtnTime.tableShow = new ATableShow(a_timeoutShowSkipBtnTime, EFieldShowType.Input, "0", "100", null, 0, "");
			}
		}

		/// <summary>
		/// Ids are the attribute numbers. An unknown id returns boxed int 0 instead of throwing.
		/// </summary>
		public override object this[int fieldIndex]
		{
			get
			{
				switch (fieldIndex)
				{
					case 50:
						return maxNumber;
					case 55:
						return startEndLenRatio;
					case 60:
						return recognize_delay_max_time;
					case 65:
						return beat_errorTips_mp3Url;
					case 70:
						return singleToneWait_isUseGuide;
					case 74:
						return timeoutShowSkipBtnTime;
				}
				return 0;
			}
			set
			{
				// Values go through Convert, so a string such as "15" sets maxNumber to 15. If a
				// conversion fails, the field keeps its old value and the error is logged, with
				// the WeField when the id is registered and otherwise with the raw id.
				try
				{
					switch (fieldIndex)
					{
						case 50:
							maxNumber = Convert.ToInt32(value);
							break;
						case 55:
							startEndLenRatio = Convert.ToSingle(value);
							break;
						case 60:
							recognize_delay_max_time = Convert.ToSingle(value);
							break;
						case 65:
							beat_errorTips_mp3Url = CArray.CopyNewArr<string>(value);
							break;
						case 70:
							singleToneWait_isUseGuide = Convert.ToBoolean(value);
							break;
						case 74:
							timeoutShowSkipBtnTime = Convert.ToInt32(value);
							break;
					}
				}
				catch (Exception ex)
				{
					var stackTrace = new System.Diagnostics.StackTrace(true);
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						WeField field = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), ex, stackTrace, null);
					}
					else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, stackTrace, null);
					}
				}
			}
		}

		/// <summary>
		/// For the array field this returns a new string array of length len1; for example, len1 =
		/// 3 gives three null entries. For the other fields it returns their current value, and for
		/// an unknown id it returns 0.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch (fieldIndex)
			{
				case 50:
					return maxNumber;
				case 55:
					return startEndLenRatio;
				case 60:
					return recognize_delay_max_time;
				case 65:
					return new string[len1];
				case 70:
					return singleToneWait_isUseGuide;
				case 74:
					return timeoutShowSkipBtnTime;
			}
			return 0;
		}
	}
}
