/*
 * Describes a simple-game play-state record to the WeProto field framework. It holds five
 * inherited bool flags plus its own int playIndex, all of them readable and writable by numeric
 * field index. GetWeFieldDic creates the per-type AField descriptors once, wraps them in
 * per-instance WeField objects, and registers those by index and by name. InitData and
 * GetTableShowData call it first because the descriptors are null until then. ClearData0 resets
 * every registered field through InitData, which also records the reset values as descriptor
 * defaults. The indexer converts incoming objects to bool or int and logs conversion failures
 * instead of throwing.
 */
namespace U3dHotfix.IGames
{
    using CSUtils;
    using CSUtils.WeProtoCore;
    using System;
    using System.Collections.Generic;

	[Serializable]
	[AWeProto]
    public class GSimple1001_PlayData : IGPlayData
    {
		/// <summary>
		/// Hidden statics exposed through the m__typeId and m__typeTag overrides, so base-typed
		/// references report this class's id and tag.
		/// </summary>
		public new static readonly CInt4 m__TypeId = CInt4.Get(-1, -1, -1, -1);
		public new static readonly string m__TypeTag = "U3dHotfix.IGames.GSimple1001_PlayData";

		/// <summary>
		/// Log tag passed to CLog.Ex when the indexer setter fails.
		/// </summary>
		const string _tag = "GSimple1001_PlayData";

		/// <summary>
		/// Static members are created once per type and shared. Each o__ WeField is owned by one
		/// instance and binds a shared descriptor to it.
		/// </summary>
		private static ATitle4 _title4;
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
		private static AField a_playIndex;
		private WeField o__playIndex;

		#region 字段定下标义

		/// <summary>
		/// 播放索引
		/// </summary>
		[AField(55, "播放索引", "", 10)]
        public int playIndex = -1;
		
		#endregion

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
            return new GSimple1001_PlayData();
        }

        protected override void ClearData0()
        {
            // Clearing goes through the same reset path as setup, so all six registered fields
            // return to their defaults.
            InitData();
        }

        public void InitData()
        {
			appIsBackRun = false;
			isFarceCall = false;
			isReplay = false;
			isOnlySubGame = false;
			isResetStartTipsAudio = false;
			// -1 matches the field initializer, so a cleared object and a newly constructed one
			// start with the same index.
			playIndex = -1;

			// Needed before the default assignments, because the static descriptors, a_playIndex
			// included, are created only inside GetWeFieldDic.
			GetWeFieldDic();
			a_appIsBackRun.__defaultValue = appIsBackRun;
			a_isFarceCall.__defaultValue = isFarceCall;
			a_isReplay.__defaultValue = isReplay;
			a_isOnlySubGame.__defaultValue = isOnlySubGame;
			a_isResetStartTipsAudio.__defaultValue = isResetStartTipsAudio;
			// Because defaults are stored on shared descriptors, any instance calling InitData
			// rewrites them, always with false and -1.
			a_playIndex.__defaultValue = playIndex;
		}

		/// <summary>
		/// These two dictionaries are not registered in GetWeFieldDic, not reached by the indexer
		/// and not reset by InitData. They keep their contents across ClearData0 and cannot be
		/// reached by field index or name.
		/// </summary>
		public Dictionary<string, object> subInitParaDic;
		public Dictionary<string, object> subPlayParaDic;

		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            // The two parameter dictionaries hold plain objects and are not reported here, so the
            // given dictionary is returned untouched, or a new empty one is created.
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
            // Created lazily once per type, and the instance making the first call is the one
            // passed to ATitle4.
            if (_title4 != null)
            {
                return _title4;
            }
            _title4 = new ATitle4(this, -1, -1, -1, -1, "U3dHotfix.IGames.GSimple1001_PlayData", null, null, "", 1, default(EFileType));
            return _title4;
        }

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // An already-filled map means this instance is registered, so the method returns
            // without rebuilding anything.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }


			// All six descriptors are created together, so one null check covers them. playIndex
			// at eIndex55 is the only Int32 descriptor.
			if (a_appIsBackRun == null)
			{
				a_appIsBackRun = new AField((int)WeField.EIndex.eIndex20, "appIsBackRun", "是否mono触发的事件", "app进入后台会触发暂停播放事件", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eVariable);
				a_isFarceCall = new AField((int)WeField.EIndex.eIndex22, "isFarceCall", "是否强制调用方法", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eOptional);
				a_isReplay = new AField((int)WeField.EIndex.eIndex25, "isReplay", "是否重新播放", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eOptional);
				a_isOnlySubGame = new AField((int)WeField.EIndex.eIndex26, "isOnlySubGame", "是否仅调用子游戏", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eVariable);
				a_isResetStartTipsAudio = new AField((int)WeField.EIndex.eIndex28, "isResetStartTipsAudio", "是否重置开始提示语音", "", typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, typeof(bool), EBaseType.BTBoolean, EFieldWeType.eVariable);
				a_playIndex = new AField((int)WeField.EIndex.eIndex55, "playIndex", "播放索引", "", typeof(int), EBaseType.BTInt32, typeof(int), EBaseType.BTInt32, typeof(int), EBaseType.BTInt32, EFieldWeType.eVariable);
			}
			// Wrappers belong to this instance and are created once, even if the maps are later
			// refilled.
			if (o__appIsBackRun == null)
			{
				o__appIsBackRun = new WeField(this, a_appIsBackRun);
				o__isFarceCall = new WeField(this, a_isFarceCall);
				o__isReplay = new WeField(this, a_isReplay);
				o__isOnlySubGame = new WeField(this, a_isOnlySubGame);
				o__isResetStartTipsAudio = new WeField(this, a_isResetStartTipsAudio);
				o__playIndex = new WeField(this, a_playIndex);
			}

			// Every wrapper goes into both the index map and the name map, so either kind of
			// lookup reaches the same WeField.
			__fieldIndex_fieldDic[(int)WeField.EIndex.eIndex20] = o__appIsBackRun;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex22] = o__isFarceCall;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex25] = o__isReplay;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex26] = o__isOnlySubGame;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex28] = o__isResetStartTipsAudio;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex55] = o__playIndex;

            __fieldName_fieldDic["appIsBackRun"] = o__appIsBackRun;
            __fieldName_fieldDic["isFarceCall"] = o__isFarceCall;
            __fieldName_fieldDic["isReplay"] = o__isReplay;
            __fieldName_fieldDic["isOnlySubGame"] = o__isOnlySubGame;
            __fieldName_fieldDic["isResetStartTipsAudio"] = o__isResetStartTipsAudio;
            __fieldName_fieldDic["playIndex"] = o__playIndex;

            return __fieldIndex_fieldDic;
        }

        public override void GetTableShowData()
        {
			GetWeFieldDic();
			// Table-show objects are created once per type, after GetWeFieldDic guarantees the
			// descriptors exist.
			if (a_appIsBackRun.tableShow == null)
			{
				a_appIsBackRun.tableShow = new ATableShow(a_appIsBackRun);
				a_isFarceCall.tableShow = new ATableShow(a_isFarceCall);
				a_isReplay.tableShow = new ATableShow(a_isReplay);
				a_isOnlySubGame.tableShow = new ATableShow(a_isOnlySubGame);
				a_isResetStartTipsAudio.tableShow = new ATableShow(a_isResetStartTipsAudio);
				a_playIndex.tableShow = new ATableShow(a_playIndex);
				
			}
        }

        #region 泛型（统一）赋值、获值、默认值


        public override object this[int fieldIndex]
		{
			get
			{
				// Unknown indices return a boxed int 0. As a result, the value alone cannot tell
				// an unknown index apart from a playIndex of 0.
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
				case (int)WeField.EIndex.eIndex55:
					return playIndex;
				}
				return 0;
			}
			set
			{
				try
				{
					// Bool fields go through Convert.ToBoolean, so a nonzero number sets true and
					// null sets false. An index not listed is ignored.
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
					// Convert.ToInt32 rounds doubles half to even, so 2.5 gives 2 and 3.5 gives 4.
					// It parses numeric strings such as "7" and turns null into 0. A value outside
					// the Int32 range throws OverflowException, which the catch below logs.
					case (int)WeField.EIndex.eIndex55:
						playIndex = Convert.ToInt32(value);
						break;
					}

				}
				catch (Exception e1)
				{
					// The error is logged instead of rethrown, naming the WeField when the index
					// is registered and the raw index otherwise, along with a stack trace.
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
            // Returns the current value, exactly as the getter does, with 0 for unknown indices.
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
			case (int)WeField.EIndex.eIndex55:
				return playIndex;
			}
			return 0;
		}

		#endregion


	}
}
