/*
 * Describes a rhythm-game play-state record to the WeProto field framework, which reads and writes
 * its five inherited bool flags by numeric field index. GetWeFieldDic builds the per-type AField
 * descriptors once, wraps them in per-instance WeField objects, and registers those under both
 * index and name. InitData and GetTableShowData depend on that method running first. ClearData0
 * resets the flags through InitData, which also copies the reset values into the shared
 * descriptors as defaults. The indexer gives untyped get and set access, converting incoming
 * values to bool and logging failures instead of throwing.
 */
namespace U3dHotfix.IGames
{
    using CSUtils;
    using CSUtils.WeProtoCore;
    using System;
    using System.Collections.Generic;

	[Serializable]
	[AWeProto]
    public class GRhythm1014_PlayData : IGPlayData
    {
		/// <summary>
		/// The m__typeId and m__typeTag overrides return these hidden statics, so a base-typed
		/// reference still reports this class's id and tag.
		/// </summary>
		public new static readonly CInt4 m__TypeId = CInt4.Get(-1, -1, -1, -1);
		public new static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1014_PlayData";


		/// <summary>
		/// Log tag passed to CLog.Ex when the indexer setter fails.
		/// </summary>
		const string _tag = "GRhythm1014_PlayData";

		/// <summary>
		/// Built once per type by GetTitle4 and reused by every instance.
		/// </summary>
		private static ATitle4 _title4;

		/// <summary>
		/// Each static AField descriptor is shared by all instances, while the matching o__ WeField
		/// belongs to one instance and binds that descriptor to it.
		/// </summary>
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
            return new GRhythm1014_PlayData();
        }

        protected override void ClearData0()
        {
            // Clearing resets every flag to false through the same path used for initial setup.
            InitData();
        }

        public void InitData()
        {
			appIsBackRun = false;
			isFarceCall = false;
			isReplay = false;
			isOnlySubGame = false;
			isResetStartTipsAudio = false;

			// Must come before the default assignments below, because the static AField objects
			// stay null until GetWeFieldDic creates them.
			GetWeFieldDic();
			// Defaults live on the shared descriptors, so every InitData call on any instance
			// rewrites them, always with the same false values.
			a_appIsBackRun.__defaultValue = appIsBackRun;
			a_isFarceCall.__defaultValue = isFarceCall;
			a_isReplay.__defaultValue = isReplay;
			a_isOnlySubGame.__defaultValue = isOnlySubGame;
			a_isResetStartTipsAudio.__defaultValue = isResetStartTipsAudio;
		}

        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            // This type owns no nested WeProto objects, so it returns the given dictionary
            // untouched, or a new empty one when none is passed.
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;

        }

        /// <summary>
        /// 获取 ATitle4
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            // Created lazily on the first call, and the instance making that call is the one
            // handed to the ATitle4 constructor.
            if (_title4 != null)
            {
                return _title4;
            }
            _title4 = new ATitle4(this, -1, -1, -1, -1, "U3dHotfix.IGames.GRhythm1014_PlayData", null, null, "", 1, default(EFileType));
            return _title4;
        }

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // A non-empty map means this instance is already registered, so repeated calls return
            // at once without rebuilding anything.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }


			// The five descriptors are always created together, so checking the first one stands
			// for all. Each pairs an index and a name with its bool types and an eVariable or
			// eOptional kind.
			if (a_appIsBackRun == null)
			{
				a_appIsBackRun = new AField((int)WeField.EIndex.eIndex20, "appIsBackRun", "是否mono触发的事件", "app进入后台会触发暂停播放事件", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eVariable);
				a_isFarceCall = new AField((int)WeField.EIndex.eIndex22, "isFarceCall", "是否强制调用方法", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eOptional);
				a_isReplay = new AField((int)WeField.EIndex.eIndex25, "isReplay", "是否重新播放", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eOptional);
				a_isOnlySubGame = new AField((int)WeField.EIndex.eIndex26, "isOnlySubGame", "是否仅调用子游戏", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eVariable);
				a_isResetStartTipsAudio = new AField((int)WeField.EIndex.eIndex28, "isResetStartTipsAudio", "是否重置开始提示语音", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eVariable);
				
			}
			// Per-instance wrappers are created once and reused if the maps are ever refilled.
			if (o__appIsBackRun == null)
			{
				o__appIsBackRun = new WeField(this, a_appIsBackRun);
				o__isFarceCall = new WeField(this, a_isFarceCall);
				o__isReplay = new WeField(this, a_isReplay);
				o__isOnlySubGame = new WeField(this, a_isOnlySubGame);
				o__isResetStartTipsAudio = new WeField(this, a_isResetStartTipsAudio);
			}

			// Each wrapper is stored under both its numeric index and its name, so either lookup
			// reaches the same WeField object.
			__fieldIndex_fieldDic[(int)WeField.EIndex.eIndex20] = o__appIsBackRun;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex22] = o__isFarceCall;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex25] = o__isReplay;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex26] = o__isOnlySubGame;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex28] = o__isResetStartTipsAudio;

            __fieldName_fieldDic["appIsBackRun"] = o__appIsBackRun;
            __fieldName_fieldDic["isFarceCall"] = o__isFarceCall;
            __fieldName_fieldDic["isReplay"] = o__isReplay;
            __fieldName_fieldDic["isOnlySubGame"] = o__isOnlySubGame;
            __fieldName_fieldDic["isResetStartTipsAudio"] = o__isResetStartTipsAudio;

            return __fieldIndex_fieldDic;
        }

        public override void GetTableShowData()
        {
			GetWeFieldDic();
			// GetWeFieldDic has just ensured the descriptors exist, and this null check on the
			// first one creates the table-show objects only once per type.
			if (a_appIsBackRun.tableShow == null)
			{
				a_appIsBackRun.tableShow = new ATableShow(a_appIsBackRun);
				a_isFarceCall.tableShow = new ATableShow(a_isFarceCall);
				a_isReplay.tableShow = new ATableShow(a_isReplay);
				a_isOnlySubGame.tableShow = new ATableShow(a_isOnlySubGame);
				a_isResetStartTipsAudio.tableShow = new ATableShow(a_isResetStartTipsAudio);
			}
        }

        #region 泛型（统一）赋值、获值、默认值


        public override object this[int fieldIndex]
		{
			get
			{
				// Maps a field index to the flag's current value. Any index not listed falls
				// through to a boxed int 0, not null or false.
				switch (fieldIndex)
				{
				case (int)WeField.EIndex.eIndex20:
					return appIsBackRun;
				case (int)WeField.EIndex.eIndex22:
					return isFarceCall;
				case (int)WeField.EIndex.eIndex25:
					return isReplay;
				case (int)WeField.EIndex.eIndex26:
					return isOnlySubGame;
				case (int)WeField.EIndex.eIndex28:
					return isResetStartTipsAudio;
				}
				return 0;
			}
			set
			{
				// Convert.ToBoolean accepts bools, numbers (nonzero is true) and the strings
				// "True" or "False" in any case, and turns null into false. For example, 2 sets a
				// flag to true, while the string "1" throws FormatException and leaves the flag
				// unchanged. An index not listed is ignored.
				try
				{
					switch (fieldIndex)
					{
					case (int)WeField.EIndex.eIndex20:
						appIsBackRun = Convert.ToBoolean(value);
						break;
					case (int)WeField.EIndex.eIndex22:
						isFarceCall = Convert.ToBoolean(value);
						break;
					case (int)WeField.EIndex.eIndex25:
						isReplay = Convert.ToBoolean(value);
						break;
					case (int)WeField.EIndex.eIndex26:
						isOnlySubGame = Convert.ToBoolean(value);
						break;
					case (int)WeField.EIndex.eIndex28:
						isResetStartTipsAudio = Convert.ToBoolean(value);
						break;
					}

				}
				catch (Exception e1)
				{
					// Failures are logged, not rethrown. The message names the registered WeField
					// when the index is known, and otherwise the raw index, together with the
					// value and a stack trace that includes file info.
					System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						var field = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), e1, st);
					}
					else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), e1, st);
					}
				}
			}
		}

		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
            // Returns the field's current value, matching the getter, including 0 for unknown
            // indices.
            switch (fieldIndex)
            {
			case (int)WeField.EIndex.eIndex20:
				return appIsBackRun;
			case (int)WeField.EIndex.eIndex22:
				return isFarceCall;
			case (int)WeField.EIndex.eIndex25:
				return isReplay;
			case (int)WeField.EIndex.eIndex26:
				return isOnlySubGame;
			case (int)WeField.EIndex.eIndex28:
				return isResetStartTipsAudio;
			}
			return 0;
		}

		#endregion
	}
}
