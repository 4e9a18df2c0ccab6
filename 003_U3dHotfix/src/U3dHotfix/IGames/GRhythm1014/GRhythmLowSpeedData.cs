/*
 * Holds the low-speed practice settings (prompt texts and audio asset paths for slowing down or
 * speeding up, the speed steps 0.6, 0.8 and 1, background audio paths and two test dictionaries)
 * as a WeProto record whose fields are read, assigned and allocated by numeric index. Static
 * AField descriptors are built once and shared, WeField wrappers are built per object, and
 * GetWeFieldDic registers the wrappers by index and by name. The indexer and GetNewFieldObj switch
 * on the same indices the AField attributes declare, so all of these places must stay in sync.
 */
using CSUtils;
using CSUtils.WeProtoCore;
using System;
using System.Collections.Generic;

namespace U3dHotfix.IGames.GRhythm1014
{
    [System.Serializable]
    [AWeProto]
    public class GRhythmLowSpeedData : WeProto
    {
        private const string _tag = "GRhythmLowSpeedData";
        #region 类型返回

        /// <summary>
        /// Type id and tag come from static fields, so every instance reports the same values; the
        /// tag equals the full type name also passed to ATitle4 in GetTitle4.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }

        public static readonly CInt4 m__TypeId = CInt4.Get(-1, -1, -1, -1);

        public override string m__typeTag { get { return m__TypeTag; } }

        public static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1014.GRhythmLowSpeedData";

        /// <summary>
        /// Returns a fresh instance whose field initializers supply the defaults.
        /// </summary>
        public override WeProto GetNewObj() { return new GRhythmLowSpeedData(); }

        /// <summary>
        /// Clearing re-runs InitData, putting the fields back to the defaults; test_Dic2 is emptied
        /// in place rather than replaced.
        /// </summary>
        protected override void ClearData0() { InitData(); }

        /// <summary>
        /// Replaces the lists with new default arrays, then records them as each descriptor's
        /// __defaultValue. GetWeFieldDic is called first so the static a_ descriptors exist;
        /// because they are static, each call overwrites the shared defaults with this instance's
        /// arrays.
        /// </summary>
        public void InitData()
        {
            low_title_arr = new string[] { "还不太熟悉，我们降低点速度练习一下！", "别着急，再降低点速度练习吧！", "加油呀，再多练习一下吧！" };
            up_title_arr = new string[] { "弹得太棒了，试着按原速度弹奏吧！", "非常好，现在提升点速度练习一下吧！", "" };

            low_audio_url_arr = new string[] { "Assets/Art/fileZipDir/RhythmLowSpeed/low_audio_0.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/low_audio_1.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/low_audio_2.mp3" };
            up_audio_url_arr = new string[] { "Assets/Art/fileZipDir/RhythmLowSpeed/up_audio_0.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/up_audio_1.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/up_audio_2.mp3" };
            low_speed_arr = new float[] { 0.6f, 0.8f, 1 };

            // An empty array here, whereas the field initializer leaves low_bg_audio_url_arr null,
            // so a newly constructed object and a cleared one differ in this field.
            low_bg_audio_url_arr = new string[] { };

            test_Dic1 = new Dictionary<int, string>() { { 5, "hhhh" }, { 15, "hhhh15" } };
            // test_Dic2 keeps its object and is only emptied; if it is null it stays null.
            test_Dic2?.Clear();

            GetWeFieldDic();
            a_low_title_arr.__defaultValue = low_title_arr;
            a_up_title_arr.__defaultValue = up_title_arr;
            a_low_audio_url_arr.__defaultValue = low_audio_url_arr;
            a_up_audio_url_arr.__defaultValue = up_audio_url_arr;
            a_low_speed_arr.__defaultValue = low_speed_arr;
            a_low_bg_audio_url_arr.__defaultValue = low_bg_audio_url_arr;
            a_test_Dic1.__defaultValue = test_Dic1;
            a_test_Dic2.__defaultValue = test_Dic2;
        }
        /// <summary>
        /// Collects every nested WeProto reachable through test_Dic2, the only WeProto-valued
        /// field, into dic with value 1, recursing depth first. Passing the same dic down lets the
        /// recursive calls share one result; an object met twice just rewrites its entry.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null) { dic = new Dictionary<WeProto, int>(); }
            //以下为所有下级WeProto对象的index：value 为在父结构中定义的索引值
            if (test_Dic2 != null) { foreach (var kv in test_Dic2) { dic[kv.Value] = 1; kv.Value.GetSubWeProtoObjDic(dic); } }
            return dic;
        }
        #endregion

        #region 属性（以下为序列化信息）

        /// <summary>
        /// These field indices (58, 60, 65, 68, 70, 72, 170, 172) are repeated in the AField
        /// constructors, the GetWeFieldDic keys, the indexer and GetNewFieldObj; changing one here
        /// means changing it in all of them.
        /// </summary>
        [AField(58, "low_title_arr")]
        public string[] low_title_arr = new string[] { "还不太熟悉，我们降低点速度练习一下！", "别着急，再降低点速度练习吧！", "加油呀，再多练习一下吧！" };

        [AField(60, "up_title_arr")]
        public string[] up_title_arr = new string[] { "弹得太棒了，试着按原速度弹奏吧！", "非常好，现在提升点速度练习一下吧！", "" };

        [AField(65, "low_audio_url_arr")]
        public string[] low_audio_url_arr = new string[] { "Assets/Art/fileZipDir/RhythmLowSpeed/low_audio_0.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/low_audio_1.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/low_audio_2.mp3" };

        [AField(68, "up_audio_url_arr")]
        public string[] up_audio_url_arr = new string[] { "Assets/Art/fileZipDir/RhythmLowSpeed/up_audio_0.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/up_audio_1.mp3", "Assets/Art/fileZipDir/RhythmLowSpeed/up_audio_2.mp3" };

        [AField(70, "low_speed_arr")]
        public float[] low_speed_arr = new float[] { 0.6f, 0.8f, 1 };

        /// <summary>
        /// The attribute's second argument here is a display label, not the field name; the
        /// name-keyed lookup in GetWeFieldDic still uses low_bg_audio_url_arr.
        /// </summary>
        [AField(72, "低速伴奏背景音乐数组")]
        public string[] low_bg_audio_url_arr;

        [AField(170, "test_Dic1")]
        public Dictionary<int, string> test_Dic1 = new Dictionary<int, string>() { { 5, "hhhh" }, { 15, "hhhh15" } };

        [AField(172, "test_Dic2")]
        public Dictionary<string, GRhythmLowSpeedData> test_Dic2 = new Dictionary<string, GRhythmLowSpeedData>();

        #endregion

        #region IWeProto 成员


        /// <summary>
        /// Cached for the type by GetTitle4 and built from whichever instance asks first.
        /// </summary>
        private static ATitle4 _title4;

        /// <summary>
        /// a_ descriptors are static and shared by all instances; o__ wrappers are per instance and
        /// bind a descriptor to this object.
        /// </summary>
        private static AField a_low_title_arr;
        private WeField o__low_title_arr;
        private static AField a_up_title_arr;
        private WeField o__up_title_arr;
        private static AField a_low_audio_url_arr;
        private WeField o__low_audio_url_arr;
        private static AField a_up_audio_url_arr;
        private WeField o__up_audio_url_arr;
        private static AField a_low_speed_arr;
        private WeField o__low_speed_arr;
        private static AField a_low_bg_audio_url_arr;
        private WeField o__low_bg_audio_url_arr;
        private static AField a_test_Dic1;
        private WeField o__test_Dic1;
        private static AField a_test_Dic2;
        private WeField o__test_Dic2;

        public override ATitle4 GetTitle4()
        {
            if (_title4 != null) { return _title4; }
            _title4 = new ATitle4(this, -1, -1, -1, -1, "U3dHotfix.IGames.GRhythm1014.GRhythmLowSpeedData");
            return _title4;
        }

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Returns early once the inherited index dictionary is filled, so each instance
            // registers its fields only on its first call.
            if (__fieldIndex_fieldDic.Count > 0) { return __fieldIndex_fieldDic; }
            // All static descriptors are created together when the first is missing; each repeats
            // its attribute's index and name and states the container, key or element and value
            // types, with test_Dic2's values typed as WeProto.
            if (a_low_title_arr == null)
            {
                a_low_title_arr = new AField(58, "low_title_arr", "low_title_arr", "", typeof(string[]), EBaseType.List, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.l2, EMatType.none);
                a_up_title_arr = new AField(60, "up_title_arr", "up_title_arr", "", typeof(string[]), EBaseType.List, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.l2, EMatType.none);
                a_low_audio_url_arr = new AField(65, "low_audio_url_arr", "low_audio_url_arr", "", typeof(string[]), EBaseType.List, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.l2, EMatType.none);
                a_up_audio_url_arr = new AField(68, "up_audio_url_arr", "up_audio_url_arr", "", typeof(string[]), EBaseType.List, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.l2, EMatType.none);
                a_low_speed_arr = new AField(70, "low_speed_arr", "low_speed_arr", "", typeof(float[]), EBaseType.List, typeof(float), EBaseType.Float, typeof(float), EBaseType.Float, EFieldWeType.l2, EMatType.none);
                a_low_bg_audio_url_arr = new AField(72, "low_bg_audio_url_arr", "低速伴奏背景音乐数组", "", typeof(string[]), EBaseType.List, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.l2, EMatType.none);
                a_test_Dic1 = new AField(170, "test_Dic1", "test_Dic1", "", typeof(Dictionary<int, string>), EBaseType.Dictionary, typeof(int), EBaseType.Int, typeof(string), EBaseType.String, EFieldWeType.l2, EMatType.none);
                a_test_Dic2 = new AField(172, "test_Dic2", "test_Dic2", "", typeof(Dictionary<string, GRhythmLowSpeedData>), EBaseType.Dictionary, typeof(string), EBaseType.String, typeof(GRhythmLowSpeedData), EBaseType.WeProto, EFieldWeType.l2, EMatType.none);
            }
            // Wrappers are built once per object, then registered under both the numeric index and
            // the field name.
            if (o__low_title_arr == null)
            {
                o__low_title_arr = new WeField(this, a_low_title_arr);
                o__up_title_arr = new WeField(this, a_up_title_arr);
                o__low_audio_url_arr = new WeField(this, a_low_audio_url_arr);
                o__up_audio_url_arr = new WeField(this, a_up_audio_url_arr);
                o__low_speed_arr = new WeField(this, a_low_speed_arr);
                o__low_bg_audio_url_arr = new WeField(this, a_low_bg_audio_url_arr);
                o__test_Dic1 = new WeField(this, a_test_Dic1);
                o__test_Dic2 = new WeField(this, a_test_Dic2);
            }
            __fieldIndex_fieldDic[58] = o__low_title_arr;
            __fieldIndex_fieldDic[60] = o__up_title_arr;
            __fieldIndex_fieldDic[65] = o__low_audio_url_arr;
            __fieldIndex_fieldDic[68] = o__up_audio_url_arr;
            __fieldIndex_fieldDic[70] = o__low_speed_arr;
            __fieldIndex_fieldDic[72] = o__low_bg_audio_url_arr;
            __fieldIndex_fieldDic[170] = o__test_Dic1;
            __fieldIndex_fieldDic[172] = o__test_Dic2;
            __fieldName_fieldDic["low_title_arr"] = o__low_title_arr;
            __fieldName_fieldDic["up_title_arr"] = o__up_title_arr;
            __fieldName_fieldDic["low_audio_url_arr"] = o__low_audio_url_arr;
            __fieldName_fieldDic["up_audio_url_arr"] = o__up_audio_url_arr;
            __fieldName_fieldDic["low_speed_arr"] = o__low_speed_arr;
            __fieldName_fieldDic["low_bg_audio_url_arr"] = o__low_bg_audio_url_arr;
            __fieldName_fieldDic["test_Dic1"] = o__test_Dic1;
            __fieldName_fieldDic["test_Dic2"] = o__test_Dic2;
            return __fieldIndex_fieldDic;
        }

        public override void GetTableShowData()
        {
            // Ensures the static descriptors exist before attaching display settings, which are
            // created once for all instances, each with the same show_use mode and the same "0"
            // and "100" arguments.
            GetWeFieldDic();
            if (a_low_title_arr.tableShow == null)
            {
                a_low_title_arr.tableShow = new ATableShow(a_low_title_arr, EFieldShowType.show_use, "0", "100", null, 0, "");
                a_up_title_arr.tableShow = new ATableShow(a_up_title_arr, EFieldShowType.show_use, "0", "100", null, 0, "");
                a_low_audio_url_arr.tableShow = new ATableShow(a_low_audio_url_arr, EFieldShowType.show_use, "0", "100", null, 0, "");
                a_up_audio_url_arr.tableShow = new ATableShow(a_up_audio_url_arr, EFieldShowType.show_use, "0", "100", null, 0, "");
                a_low_speed_arr.tableShow = new ATableShow(a_low_speed_arr, EFieldShowType.show_use, "0", "100", null, 0, "");
                a_low_bg_audio_url_arr.tableShow = new ATableShow(a_low_bg_audio_url_arr, EFieldShowType.show_use, "0", "100", null, 0, "");
                a_test_Dic1.tableShow = new ATableShow(a_test_Dic1, EFieldShowType.show_use, "0", "100", null, 0, "");
                a_test_Dic2.tableShow = new ATableShow(a_test_Dic2, EFieldShowType.show_use, "0", "100", null, 0, "");
            }
        }

        public override object this[int fieldIndex]
        {
            get
            {
                // Unknown indices fall through and return a boxed 0 rather than null or an
                // exception.
                switch (fieldIndex)
                {
                    case 58: return low_title_arr;
                    case 60: return up_title_arr;
                    case 65: return low_audio_url_arr;
                    case 68: return up_audio_url_arr;
                    case 70: return low_speed_arr;
                    case 72: return low_bg_audio_url_arr;
                    case 170: return test_Dic1;
                    case 172: return test_Dic2;
                }
                return 0;
            }
            set
            {
                // Each case converts the incoming object to the field's declared type with
                // CArray.CopyNewArr or FieldGet_Dictionary.ConvertDic. A failed conversion is
                // caught and logged, with the field wrapper if the index is registered and with
                // the raw index otherwise; the field keeps its previous value and nothing is
                // rethrown. Unknown indices change nothing.
                try
                {
                    switch (fieldIndex)
                    {
                        case 58: low_title_arr = CArray.CopyNewArr<string>(value); break;
                        case 60: up_title_arr = CArray.CopyNewArr<string>(value); break;
                        case 65: low_audio_url_arr = CArray.CopyNewArr<string>(value); break;
                        case 68: up_audio_url_arr = CArray.CopyNewArr<string>(value); break;
                        case 70: low_speed_arr = CArray.CopyNewArr<float>(value); break;
                        case 72: low_bg_audio_url_arr = CArray.CopyNewArr<string>(value); break;
                        case 170: test_Dic1 = FieldGet_Dictionary.ConvertDic<int, string>(value); break;
                        case 172: test_Dic2 = FieldGet_Dictionary.ConvertDic<string, GRhythmLowSpeedData>(value); break;
                    }
                }
                catch (Exception E)
                {
                    // The stack trace is captured inside the catch, with file info, and passed to
                    // CLog.Ex along with the exception.
                    var st = new System.Diagnostics.StackTrace(true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        var field = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", E, st);
                    }
                    else
                    {
                        CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", E, st);
                    }
                }
            }
        }

        /// <summary>
        /// Allocates an empty container for an index: arrays get length len1, 0 by default,
        /// dictionaries start empty, and unknown indices yield a boxed 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 58: return new string[len1];
                case 60: return new string[len1];
                case 65: return new string[len1];
                case 68: return new string[len1];
                case 70: return new float[len1];
                case 72: return new string[len1];
                case 170: return new Dictionary<int, string>();
                case 172: return new Dictionary<string, GRhythmLowSpeedData>();
            }
            return 0;
        }

        #endregion
    }
}
