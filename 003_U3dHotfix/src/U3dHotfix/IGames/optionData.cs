/*
 * Holds one option record for the WeProto field framework: a string index, an image URL, text
 * content, an audio URL and an int isCorrect marker, each reachable by numeric field index.
 * GetWeFieldDic builds the per-type AField descriptors once, wraps them in per-instance WeField
 * objects and registers those by index and by name. InitData and GetTableShowData call it before
 * touching descriptors. ClearData0 resets the fields through InitData, which stores the reset
 * values as defaults. The indexer converts incoming objects to string or int and logs conversion
 * failures instead of throwing.
 */
namespace U3dHotfix.IGames
{
    using CSUtils;
    using CSUtils.WeProtoCore;
    using System;
    using System.Collections.Generic;

	[Serializable]
	[AWeProto]
    public class optionData : WeProto
    {
		[NonSerialized]
		public static readonly CInt4 m__TypeId = CInt4.Get(-1, -1, -1, -1);
		[NonSerialized]
		public static readonly string m__TypeTag = "U3dHotfix.IGames.optionData";

		/// <summary>
		/// Each static descriptor is shared by every instance, while the matching o__ WeField
		/// belongs to one instance.
		/// </summary>
		private static ATitle4 _title4;
		private static AField a_index;
		private WeField o__index;
		private static AField a_img;
		private WeField o__img;
		private static AField a_content;
		private WeField o__content;
		private static AField a_audio;
		private WeField o__audio;
		private static AField a_isCorrect;
		private WeField o__isCorrect;

		/// <summary>
		/// Log tag passed to CLog.Ex when the indexer setter fails.
		/// </summary>
		const string _tag = "optionData";

		#region 字段定下标义

		/// <summary>
		/// 选项下标
		/// </summary>
		[AField(52, "选项下标", "", 10)]
        public string index;

		/// <summary>
		/// 图片url
		/// </summary>
		[AField(54, "图片url", "", 10, eMatType = EMatType.eTypeHttpImage)]
        public string img;

		/// <summary>
		/// 文字类型的文字
		/// </summary>
		[AField(56, "文字类型的文字", "", 10)]
        public string content;

		/// <summary>
		/// 音频类型的音频
		/// </summary>
		[AField(58, "音频类型的音频", "", 10, eMatType = EMatType.eTypeHttp)]
        public string audio;

		/// <summary>
		/// 是否正确
		/// </summary>
		[AField(60, "是否正确", "", 10)]
        public int isCorrect;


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
            return new optionData();
        }

        protected override void ClearData0()
        {
            InitData();
        }

        public void InitData()
        {
			// The strings reset to empty rather than null, and isCorrect resets to 0.
			index = "";
			img = "";
			content = "";
			audio = "";
            isCorrect = 0;

			// Must run before the default assignments, because the static descriptors are null
			// until GetWeFieldDic creates them.
			GetWeFieldDic();
			a_index.__defaultValue = index;
			a_img.__defaultValue = img;
			a_content.__defaultValue = content;
			a_audio.__defaultValue = audio;
			a_isCorrect.__defaultValue = isCorrect;
		}

        /// <summary>
        /// No field here is a nested WeProto, so the given dictionary comes back unchanged, or a
        /// new empty one is created.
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
        /// 获取 ATitle4
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            // Built lazily once per type, and the first calling instance is the one passed to
            // ATitle4.
            if (_title4 != null)
            {
                return _title4;
            }
            _title4 = new ATitle4(this, -1, -1, -1, -1, "U3dHotfix.IGames.optionData", null, null, "", 1, default(EFileType));
            return _title4;
        }

		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// A filled map means this instance is already registered, so nothing is rebuilt.
			if (__fieldIndex_fieldDic.Count > 0)
			{
				return __fieldIndex_fieldDic;
			}

			// Descriptor indices are written as the literals 52 to 60, matching the [AField]
			// attributes on the fields, while the maps and indexer use the eIndex52 to eIndex60
			// names. Keep the two spellings in step when fields change.
			if (a_index == null)
			{
				a_index = new AField(52, "index", "选项下标", "", typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, EFieldWeType.eVariable);
				// img and audio take an extra EMatType argument, eTypeHttpImage and eTypeHttp,
				// which repeats the eMatType set in their attributes.
				a_img = new AField(54, "img", "图片url", "", typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, EFieldWeType.eVariable, EMatType.eTypeHttpImage);
				a_content = new AField(56, "content", "文字类型的文字", "", typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, EFieldWeType.eVariable);
				a_audio = new AField(58, "audio", "音频类型的音频", "", typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, typeof(string), EBaseType.BTString, EFieldWeType.eVariable, EMatType.eTypeHttp);
				a_isCorrect = new AField(60, "isCorrect", "是否正确", "", typeof(int), EBaseType.BTInt32, typeof(int), EBaseType.BTInt32, typeof(int), EBaseType.BTInt32, EFieldWeType.eVariable);
			}
			if (o__index == null)
			{
				o__index = new WeField(this, a_index);
				o__img = new WeField(this, a_img);
				o__content = new WeField(this, a_content);
				o__audio = new WeField(this, a_audio);
				o__isCorrect = new WeField(this, a_isCorrect);
			}

			// Each wrapper is registered under both its index and its name, so either lookup
			// reaches the same WeField.
			__fieldIndex_fieldDic[(int)WeField.EIndex.eIndex52] = o__index;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex54] = o__img;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex56] = o__content;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex58] = o__audio;
            __fieldIndex_fieldDic[(int)WeField.EIndex.eIndex60] = o__isCorrect;

            __fieldName_fieldDic["index"] = o__index;
            __fieldName_fieldDic["img"] = o__img;
            __fieldName_fieldDic["content"] = o__content;
            __fieldName_fieldDic["audio"] = o__audio;
            __fieldName_fieldDic["isCorrect"] = o__isCorrect;

            return __fieldIndex_fieldDic;
        }

        public override void GetTableShowData()
        {
			GetWeFieldDic();
            // Table-show objects are created once per type, after the descriptors are guaranteed
            // to exist.
            if (a_index.tableShow == null)
            {
				a_index.tableShow = new ATableShow(a_index);
				a_img.tableShow = new ATableShow(a_img);
				a_content.tableShow = new ATableShow(a_content);
				a_audio.tableShow = new ATableShow(a_audio);
				a_isCorrect.tableShow = new ATableShow(a_isCorrect);
			}
        }

        #region 泛型（统一）赋值、获值、默认值


        public override object this[int fieldIndex]
		{
			get
			{
				// Returns string references for the four text fields and a boxed int for
				// isCorrect. Unknown indices give a boxed 0.
				switch (fieldIndex)
				{
				case (int)WeField.EIndex.eIndex52:
					return index;
				case (int)WeField.EIndex.eIndex54:
					return img;
				case (int)WeField.EIndex.eIndex56:
					return content;
				case (int)WeField.EIndex.eIndex58:
					return audio;
				case (int)WeField.EIndex.eIndex60:
					return isCorrect;
				}
				return 0;
			}
			set
			{
				try
				{
					switch (fieldIndex)
					{
					// Convert.ToString turns null into an empty string and anything else into its
					// ToString text, so an int 3 stored at eIndex52 becomes "3". An index not
					// listed is ignored.
					case (int)WeField.EIndex.eIndex52:
						index = Convert.ToString(value);
						break;
					case (int)WeField.EIndex.eIndex54:
						img = Convert.ToString(value);
						break;
					case (int)WeField.EIndex.eIndex56:
						content = Convert.ToString(value);
						break;
					case (int)WeField.EIndex.eIndex58:
						audio = Convert.ToString(value);
						break;
					// isCorrect accepts numbers, numeric strings and bools, with true becoming 1
					// and false 0. A non-numeric string such as "yes" throws FormatException and
					// leaves the field unchanged.
					case (int)WeField.EIndex.eIndex60:
						isCorrect = Convert.ToInt32(value);
						break;
					}

				}
				catch (Exception e1)
				{
					// The failure is logged instead of rethrown, naming the WeField when the index
					// is registered and the raw index otherwise.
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
            // Gives back the field's current value, the same string reference or boxed int the
            // getter returns, and 0 for unknown indices.
            switch (fieldIndex)
            {
			case (int)WeField.EIndex.eIndex52:
				return index;
			case (int)WeField.EIndex.eIndex54:
				return img;
			case (int)WeField.EIndex.eIndex56:
				return content;
			case (int)WeField.EIndex.eIndex58:
				return audio;
			case (int)WeField.EIndex.eIndex60:
				return isCorrect;
			}
			return 0;
		}

		#endregion


	}
}
