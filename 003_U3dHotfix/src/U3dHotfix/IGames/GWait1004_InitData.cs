/*
 * Holds the initial configuration for interactive game protocol 1004 and exposes each value to a
 * generic framework by numeric field index and by field name. Static AField descriptors describe
 * every field once per process, and per-instance WeField wrappers pair those descriptors with this
 * object. GetWeFieldDic builds both lazily and fills the two lookup dictionaries. InitData resets
 * values and then records them as the descriptors' defaults, so it relies on GetWeFieldDic having
 * created the descriptors first. The indexer and GetNewFieldObj switch on the same index numbers,
 * so a field that is added or renumbered must change the same way in every switch, dictionary and
 * descriptor.
 */
namespace U3dHotfix.IGames
{using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using CSUtils;
    using CSUtils.WeProtoCore;
    
    /// <summary>
    /// The attribute ties the class to protocol number 1004, the same number carried in m__TypeId
    /// and in the ATitle4 built by GetTitle4.
    /// </summary>
    [System.Serializable]
    [AWeProto(1004)]
    public  class GWait1004_InitData:IGInitData
    {
        /// <summary>
        /// Log tag passed to CLog.Ex when the indexer setter fails to convert a value.
        /// </summary>
        private const string _tag = "GWait1004_InitData";
        /// <summary>
        /// Shared by all instances. It stays null until GetTitle4 first runs, and it is then built
        /// from whichever instance made that call.
        /// </summary>
        private static ATitle4 _title4;//协议编号,1.1.1004
    
        /// <summary>
        /// The four parts are 1, 1, 1004 and 1, which match the layout in the trailing comment and
        /// the numbers GetTitle4 passes to ATitle4, so a version change must update both places.
        /// </summary>
        public  static readonly CInt4 m__TypeId = CInt4.Get(1,1,1004,1);//协议类型编号(1字节)+内部类型编号(1字节)+协议编号(2字节)+版本号(2字节)
        /// <summary>
        /// Fully qualified type name. It is repeated verbatim in GetTitle4, so a rename or
        /// namespace move must update both strings.
        /// </summary>
        public  static readonly string m__TypeTag = "U3dHotfix.IGames.GWait1004_InitData";//协议类型

        /// <summary>
        /// Each a_ field is a static descriptor shared by every instance, holding index, name,
        /// types, default value and table display data. Each o__ field is this instance's WeField
        /// built from the matching descriptor in GetWeFieldDic.
        /// </summary>
        private static AField a_interact_type;
        /// <summary>
        /// Null until GetWeFieldDic runs on this instance. Its null check there stands for all o__
        /// wrappers, which are always created together in one block.
        /// </summary>
        private WeField o__interact_type;
        private static AField a_name;
        private WeField o__name;
        private static AField a_tipsText_start;
        private WeField o__tipsText_start;
        private static AField a_tipsMp3Url_start;
        private WeField o__tipsMp3Url_start;
        private static AField a_isHasCountDown;
        private WeField o__isHasCountDown;
        private static AField a_tipsText_startTime;
        private WeField o__tipsText_startTime;
        private static AField a_tipsText_endTime;
        private WeField o__tipsText_endTime;
        private static AField a_tipsText;
        private WeField o__tipsText;
        private static AField a_tipsText_sub;
        private WeField o__tipsText_sub;
        private static AField a_helpVideo_url;
        private WeField o__helpVideo_url;
        private static AField a_indexProgressShowColor;
        private WeField o__indexProgressShowColor;
        private static AField a_getPastState;
        private WeField o__getPastState;
        private static AField a_is_reminder_replay;
        private WeField o__is_reminder_replay;
        private static AField a_local_fialCount;
        private WeField o__local_fialCount;
        private static AField a_module_final_audio_url;
        private WeField o__module_final_audio_url;
        private static AField a_is_customization;
        private WeField o__is_customization;
        private static AField a_full_ms;
        private WeField o__full_ms;
        private static AField a_score_id;
        private WeField o__score_id;
        private static AField a_score_lesson_id;
        private WeField o__score_lesson_id;
        private static AField a_score_name;
        private WeField o__score_name;
        private static AField a_instrument_type;
        private WeField o__instrument_type;
        private static AField a_alone;
        private WeField o__alone;
        private static AField a_video_url;
        private WeField o__video_url;
        private static AField a_isGuidance;
        private WeField o__isGuidance;
        /// <summary>
        /// The array-typed fields ruleArr, voice_arr, string_voice_arr and relearn_index_arr are
        /// treated differently from scalars. The setter goes through CArray.CopyNewArr, and
        /// GetNewFieldObj returns a fresh array instead of the current value.
        /// </summary>
        private static AField a_ruleArr;
        private WeField o__ruleArr;
        private static AField a_isInClassOpen;
        private WeField o__isInClassOpen;
        private static AField a_isToolsOpen;
        private WeField o__isToolsOpen;
        private static AField a_isShowSkipBtn;
        private WeField o__isShowSkipBtn;
        private static AField a_voice_arr;
        private WeField o__voice_arr;
        private static AField a_string_voice_arr;
        private WeField o__string_voice_arr;
        private static AField a_isRequestTunerData;
        private WeField o__isRequestTunerData;
        private static AField a_isAuditionPlay;
        private WeField o__isAuditionPlay;
        private static AField a_isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;
        private static AField a_id;
        private WeField o__id;
        private static AField a_is_hide;
        private WeField o__is_hide;
        private static AField a_relearn_index_arr;
        private WeField o__relearn_index_arr;
        private static AField a_is_skip;
        private WeField o__is_skip;
        private static AField a_one_chord_finish_data;
        private WeField o__one_chord_finish_data;
        private static AField a_skip_time;
        private WeField o__skip_time;
        private static AField a_show_notyet_button;
        private WeField o__show_notyet_button;

        /// <summary>
        /// Only indices 50 to 68 are declared in this class. The other values, such as
        /// interact_type, name, isAuditionPlay or skip_time, are used unqualified in a non-partial
        /// class, so they are members reached through IGInitData. The attribute repeats the index
        /// and EFieldWeType given to the runtime descriptor a_instrument_type, and the two must
        /// stay in step.
        /// </summary>
        [AField(50, "instrument_type", "", 10, eFieldWeType = EFieldWeType.f10)]
        public string instrument_type;
        [AField(51, "是否独立初始化音频识别", "", 10, eFieldWeType = EFieldWeType.f2_Normal)]
        public bool alone;
        [AField(52, "video_url", "视频url", 10, eFieldWeType = EFieldWeType.f2_Normal, eMatType = EMatType.e2_Url_Video)]
        public string video_url;
        [AField(53, "isGuidance", "是否是指导模式", 10, eFieldWeType = EFieldWeType.f2_Normal)]
        public bool isGuidance;
        /// <summary>
        /// InitData resets this to a zero-length array, not null. Through the indexer it is
        /// replaced by whatever CArray.CopyNewArr&lt;int&gt; returns for the assigned value.
        /// </summary>
        [AField(54, "ruleArr", "琴弦数组，要调那根弦，把那几个改为1", 10, eFieldWeType = EFieldWeType.f2_Normal)]
        public int[] ruleArr;
        /// <summary>
        /// The label string is identical to the one on index 51. Only the index 58 or the field
        /// name tells the two apart, so lookups must not rely on the label.
        /// </summary>
        [AField(58, "是否独立初始化音频识别", "", 10, eFieldWeType = EFieldWeType.f2_Normal)]
        public bool isInClassOpen;
        [AField(60, "是否工具面板中的调音器", "", 10)]
        public bool isToolsOpen;
        [AField(65, "是否显示跳过按钮", "", 10)]
        public bool isShowSkipBtn;
        [AField(66, "调音器弹错音频", "", 10)]
        public string[] voice_arr;
        [AField(67, "调音器 弦音频", "", 10)]
        public string[] string_voice_arr;
        [AField(68, "是否需要单独请求调音器数据", "", 10)]
        public bool isRequestTunerData;

        /// <summary>
        /// The constructor sets only isShowPlayManageClickView. The full set of defaults comes from
        /// InitData, which ClearData0 calls.
        /// </summary>
        public GWait1004_InitData()
        {
            isShowPlayManageClickView = false;
        }
    
        /// <summary>
        /// Both overrides return the static values, so every instance reports the same type id and
        /// type tag.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }
    
        /// <summary>
        /// Returns a new instance through the constructor. At that point this class has set only
        /// isShowPlayManageClickView on it.
        /// </summary>
        public override WeProto GetNewObj(){ return  new GWait1004_InitData(); }
    
        /// <summary>
        /// Clearing goes through InitData, so a cleared object holds exactly the values that
        /// InitData also records as the shared descriptor defaults.
        /// </summary>
        protected override void ClearData0(){ InitData(); }
    
        /// <summary>
        /// InitData first assigns a default to every field, then calls GetWeFieldDic, then copies
        /// each value into the matching static descriptor's __defaultValue. The order matters: on
        /// the first call in a process the a_ descriptors are null until GetWeFieldDic creates
        /// them, so copying defaults earlier would throw a NullReferenceException.
        /// </summary>
        public void InitData()
        {
            interact_type = 0;
            name = "";
            tipsText_start = "";
            tipsMp3Url_start = "";
            isHasCountDown = false;
            tipsText_startTime = 0;
            tipsText_endTime = 0;
            tipsText = "";
            tipsText_sub = "";
            helpVideo_url = "";
            // The progress text colour is the one string field with a non-empty default, the text
            // "888888"; every other string field starts as an empty string.
            indexProgressShowColor = "888888";
            getPastState = EGetPastState.e0_null;
            is_reminder_replay = false;
            local_fialCount = 0;
            module_final_audio_url = "";
            is_customization = 0;
            full_ms = "";
            score_id = "";
            score_lesson_id = "";
            score_name = "";
            instrument_type = "";
            alone = false;
            video_url = "";
            isGuidance = false;
            // Array fields get new zero-length arrays rather than null, so after InitData readers
            // can take Length without a null check. Each call allocates fresh arrays instead of
            // clearing the old ones.
            ruleArr = new int[0];
            isInClassOpen = false;
            isToolsOpen = false;
            isShowSkipBtn = false;
            voice_arr = new string[0];
            string_voice_arr = new string[0];
            isRequestTunerData = false;
            isAuditionPlay = false;
            isShowPlayManageClickView = false;
            id = "";
            is_hide = 0;
            relearn_index_arr = new int[0];
            is_skip = false;
            one_chord_finish_data = "";
            // skip_time is the only float field and the only numeric field whose default is not
            // zero; it starts at 3.
            skip_time = 3f;
            show_notyet_button = false;

            // Makes sure the static descriptors exist before the default copy below. On an
            // instance whose dictionary is already filled, it returns at once.
            GetWeFieldDic();
    
            // The descriptors are static, so each InitData call on any instance overwrites the
            // shared defaults. The latest call wins for every field.
            a_interact_type.__defaultValue          = interact_type;
            a_name.__defaultValue                   = name;
            a_tipsText_start.__defaultValue         = tipsText_start;
            a_tipsMp3Url_start.__defaultValue       = tipsMp3Url_start;
            a_isHasCountDown.__defaultValue         = isHasCountDown;
            a_tipsText_startTime.__defaultValue     = tipsText_startTime;
            a_tipsText_endTime.__defaultValue       = tipsText_endTime;
            a_tipsText.__defaultValue               = tipsText;
            a_tipsText_sub.__defaultValue           = tipsText_sub;
            a_helpVideo_url.__defaultValue          = helpVideo_url;
            a_indexProgressShowColor.__defaultValue = indexProgressShowColor;
            a_getPastState.__defaultValue           = getPastState;
            a_is_reminder_replay.__defaultValue     = is_reminder_replay;
            a_local_fialCount.__defaultValue        = local_fialCount;
            a_module_final_audio_url.__defaultValue = module_final_audio_url;
            a_is_customization.__defaultValue       = is_customization;
            a_full_ms.__defaultValue                = full_ms;
            a_score_id.__defaultValue               = score_id;
            a_score_lesson_id.__defaultValue        = score_lesson_id;
            a_score_name.__defaultValue             = score_name;
            a_instrument_type.__defaultValue        = instrument_type;
            a_alone.__defaultValue                  = alone;
            a_video_url.__defaultValue              = video_url;
            a_isGuidance.__defaultValue             = isGuidance;
            // For array fields the stored default is the array object just assigned to this
            // instance. For example, after InitData on instance A, a_ruleArr.__defaultValue and
            // A.ruleArr are the same zero-length array until A.ruleArr is reassigned.
            a_ruleArr.__defaultValue                = ruleArr;
            a_isInClassOpen.__defaultValue          = isInClassOpen;
            a_isToolsOpen.__defaultValue            = isToolsOpen;
            a_isShowSkipBtn.__defaultValue          = isShowSkipBtn;
            a_voice_arr.__defaultValue              = voice_arr;
            a_string_voice_arr.__defaultValue       = string_voice_arr;
            a_isRequestTunerData.__defaultValue     = isRequestTunerData;
            a_isAuditionPlay.__defaultValue         = isAuditionPlay;
            a_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView;
            a_id.__defaultValue                     = id;
            a_is_hide.__defaultValue                = is_hide;
            a_relearn_index_arr.__defaultValue      = relearn_index_arr;
            a_is_skip.__defaultValue                = is_skip;
            a_one_chord_finish_data.__defaultValue  = one_chord_finish_data;
            a_skip_time.__defaultValue              = skip_time;
            a_show_notyet_button.__defaultValue     = show_notyet_button;
    
        }
        /// <summary> 相关类型的静态实例对象字段及数据获取 </summary>
        public override Dictionary<WeProto,int> GetSubWeProtoObjDic(Dictionary<WeProto,int> dic = null)
        {
            // Returns the caller's dictionary unchanged, or a new empty one when null is passed.
            // This type adds no entries, because its fields are ints, floats, strings, bools, an
            // enum and arrays, none of which is a WeProto.
            if (dic == null)
            {
                dic = new Dictionary<WeProto,int>();
            }


            return  dic ;
        }
        /// <summary> 协议类型数据元信息及帮助 </summary>
        public override ATitle4 GetTitle4()
        {
            // Lazy cache in a static field. The first call builds the ATitle4 with this instance
            // as its first argument, and later calls on any instance return that same object.
            if(_title4!=null){return _title4;}
            // The numbers 1, 1, 1004, 1 mirror the parts of m__TypeId, and the string mirrors
            // m__TypeTag.
            _title4 = new ATitle4(this, 1, 1, 1004, 1, "U3dHotfix.IGames.GWait1004_InitData", null, null, "");
            return  _title4 ;
        }
        
        /// <summary> 协议字段元信息 </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // __fieldIndex_fieldDic belongs to the instance and is filled only by this method. A
            // non-empty dictionary therefore means the work below is already done for this object,
            // and the cached dictionary is returned.
            if(__fieldIndex_fieldDic.Count>0){return __fieldIndex_fieldDic;}

            #region 协议字段字段列表
            // All descriptors are created in one block guarded only by a_interact_type. They are
            // built once per process by the first instance to reach this point, so a new
            // descriptor must go inside this block or it may stay null.
            if(a_interact_type==null){
                // Argument order is index, field name, label, note, then three Type/EBaseType
                // pairs, then EFieldWeType and EMatType. For scalars the three pairs are
                // identical. For arrays such as index 54, the first pair is the array type with
                // e18_Array and the other two give the element type.
                a_interact_type = new AField(10, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f1_Basis, EMatType.eNull);
                a_name = new AField(11, "name", "互动游戏名字", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.e1_Url);
                a_isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f2_Normal, EMatType.eNull);
                a_tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f2_Normal, EMatType.eNull);
                a_tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.e4_Color);
                // getPastState is the only enum-typed descriptor (e17_Enum), and the only one
                // whose note argument is filled apart from indices 52 to 54.
                a_getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.e17_Enum, typeof(EGetPastState), EBaseType.e17_Enum, typeof(EGetPastState), EBaseType.e17_Enum, EFieldWeType.f1_Basis, EMatType.eNull);
                a_is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "", typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f1_Basis, EMatType.eNull);
                a_module_final_audio_url = new AField(37, "module_final_audio_url", "结算页音频", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f2_Normal, EMatType.eNull);
                a_full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                // instrument_type, isShowPlayManageClickView and id use EFieldWeType.f10.
                // interact_type, getPastState and local_fialCount use f1_Basis, and every other
                // descriptor uses f2_Normal.
                a_instrument_type = new AField(50, "instrument_type", "instrument_type", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f10, EMatType.eNull);
                a_alone = new AField(51, "alone", "是否独立初始化音频识别", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_video_url = new AField(52, "video_url", "video_url", "视频url", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.e2_Url_Video);
                a_isGuidance = new AField(53, "isGuidance", "isGuidance", "是否是指导模式", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_ruleArr = new AField(54, "ruleArr", "ruleArr", "琴弦数组，要调那根弦，把那几个改为1", typeof(int[]), EBaseType.e18_Array, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f2_Normal, EMatType.eNull);
                a_isInClassOpen = new AField(58, "isInClassOpen", "是否独立初始化音频识别", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_isToolsOpen = new AField(60, "isToolsOpen", "是否工具面板中的调音器", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_isShowSkipBtn = new AField(65, "isShowSkipBtn", "是否显示跳过按钮", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_voice_arr = new AField(66, "voice_arr", "调音器弹错音频", "", typeof(string[]), EBaseType.e18_Array, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_string_voice_arr = new AField(67, "string_voice_arr", "调音器 弦音频", "", typeof(string[]), EBaseType.e18_Array, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                a_isRequestTunerData = new AField(68, "isRequestTunerData", "是否需要单独请求调音器数据", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                // Indices jump from 68 to 3300, 3326 and 3330, and then to 6000 through 6005. The
                // numbers are keys, not positions, so gaps need no filling, but each number must
                // appear identically in the dictionaries, the indexer and GetNewFieldObj.
                a_isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f10, EMatType.eNull);
                a_id = new AField(3330, "id", "服务器要使用的id", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f10, EMatType.eNull);
                a_is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f2_Normal, EMatType.eNull);
                a_relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]), EBaseType.e18_Array, typeof(int), EBaseType.e6_Int, typeof(int), EBaseType.e6_Int, EFieldWeType.f2_Normal, EMatType.eNull);
                a_is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
                a_one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, typeof(string), EBaseType.e12_String, EFieldWeType.f2_Normal, EMatType.eNull);
                // skip_time is the only float descriptor (e8_Float), and the setter matches it
                // with Convert.ToSingle.
                a_skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.e8_Float, typeof(float), EBaseType.e8_Float, typeof(float), EBaseType.e8_Float, EFieldWeType.f2_Normal, EMatType.eNull);
                a_show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, typeof(bool), EBaseType.e1_Bool, EFieldWeType.f2_Normal, EMatType.eNull);
            }
            // Wrapper creation has its own guard because another instance may already have built
            // the static descriptors while this instance has no wrappers yet. Each WeField
            // receives this object together with its shared descriptor.
            if(o__interact_type==null){
                o__interact_type = new  WeField(this, a_interact_type);
                o__name = new  WeField(this, a_name);
                o__tipsText_start = new  WeField(this, a_tipsText_start);
                o__tipsMp3Url_start = new  WeField(this, a_tipsMp3Url_start);
                o__isHasCountDown = new  WeField(this, a_isHasCountDown);
                o__tipsText_startTime = new  WeField(this, a_tipsText_startTime);
                o__tipsText_endTime = new  WeField(this, a_tipsText_endTime);
                o__tipsText = new  WeField(this, a_tipsText);
                o__tipsText_sub = new  WeField(this, a_tipsText_sub);
                o__helpVideo_url = new  WeField(this, a_helpVideo_url);
                o__indexProgressShowColor = new  WeField(this, a_indexProgressShowColor);
                o__getPastState = new  WeField(this, a_getPastState);
                o__is_reminder_replay = new  WeField(this, a_is_reminder_replay);
                o__local_fialCount = new  WeField(this, a_local_fialCount);
                o__module_final_audio_url = new  WeField(this, a_module_final_audio_url);
                o__is_customization = new  WeField(this, a_is_customization);
                o__full_ms = new  WeField(this, a_full_ms);
                o__score_id = new  WeField(this, a_score_id);
                o__score_lesson_id = new  WeField(this, a_score_lesson_id);
                o__score_name = new  WeField(this, a_score_name);
                o__instrument_type = new  WeField(this, a_instrument_type);
                o__alone = new  WeField(this, a_alone);
                o__video_url = new  WeField(this, a_video_url);
                o__isGuidance = new  WeField(this, a_isGuidance);
                o__ruleArr = new  WeField(this, a_ruleArr);
                o__isInClassOpen = new  WeField(this, a_isInClassOpen);
                o__isToolsOpen = new  WeField(this, a_isToolsOpen);
                o__isShowSkipBtn = new  WeField(this, a_isShowSkipBtn);
                o__voice_arr = new  WeField(this, a_voice_arr);
                o__string_voice_arr = new  WeField(this, a_string_voice_arr);
                o__isRequestTunerData = new  WeField(this, a_isRequestTunerData);
                o__isAuditionPlay = new  WeField(this, a_isAuditionPlay);
                o__isShowPlayManageClickView = new  WeField(this, a_isShowPlayManageClickView);
                o__id = new  WeField(this, a_id);
                o__is_hide = new  WeField(this, a_is_hide);
                o__relearn_index_arr = new  WeField(this, a_relearn_index_arr);
                o__is_skip = new  WeField(this, a_is_skip);
                o__one_chord_finish_data = new  WeField(this, a_one_chord_finish_data);
                o__skip_time = new  WeField(this, a_skip_time);
                o__show_notyet_button = new  WeField(this, a_show_notyet_button);
            }
            // Keys are the descriptor index numbers used by the indexer and GetNewFieldObj.
            // Assigning through the dictionary indexer overwrites an existing key instead of
            // throwing on a duplicate.
            __fieldIndex_fieldDic[10] = o__interact_type;
            __fieldIndex_fieldDic[11] = o__name;
            __fieldIndex_fieldDic[12] = o__tipsText_start;
            __fieldIndex_fieldDic[13] = o__tipsMp3Url_start;
            __fieldIndex_fieldDic[15] = o__isHasCountDown;
            __fieldIndex_fieldDic[20] = o__tipsText_startTime;
            __fieldIndex_fieldDic[22] = o__tipsText_endTime;
            __fieldIndex_fieldDic[23] = o__tipsText;
            __fieldIndex_fieldDic[24] = o__tipsText_sub;
            __fieldIndex_fieldDic[26] = o__helpVideo_url;
            __fieldIndex_fieldDic[30] = o__indexProgressShowColor;
            __fieldIndex_fieldDic[32] = o__getPastState;
            __fieldIndex_fieldDic[33] = o__is_reminder_replay;
            __fieldIndex_fieldDic[35] = o__local_fialCount;
            __fieldIndex_fieldDic[37] = o__module_final_audio_url;
            __fieldIndex_fieldDic[38] = o__is_customization;
            __fieldIndex_fieldDic[39] = o__full_ms;
            __fieldIndex_fieldDic[40] = o__score_id;
            __fieldIndex_fieldDic[41] = o__score_lesson_id;
            __fieldIndex_fieldDic[42] = o__score_name;
            __fieldIndex_fieldDic[50] = o__instrument_type;
            __fieldIndex_fieldDic[51] = o__alone;
            __fieldIndex_fieldDic[52] = o__video_url;
            __fieldIndex_fieldDic[53] = o__isGuidance;
            __fieldIndex_fieldDic[54] = o__ruleArr;
            __fieldIndex_fieldDic[58] = o__isInClassOpen;
            __fieldIndex_fieldDic[60] = o__isToolsOpen;
            __fieldIndex_fieldDic[65] = o__isShowSkipBtn;
            __fieldIndex_fieldDic[66] = o__voice_arr;
            __fieldIndex_fieldDic[67] = o__string_voice_arr;
            __fieldIndex_fieldDic[68] = o__isRequestTunerData;
            __fieldIndex_fieldDic[3300] = o__isAuditionPlay;
            __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
            __fieldIndex_fieldDic[3330] = o__id;
            __fieldIndex_fieldDic[6000] = o__is_hide;
            __fieldIndex_fieldDic[6001] = o__relearn_index_arr;
            __fieldIndex_fieldDic[6002] = o__is_skip;
            __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
            __fieldIndex_fieldDic[6004] = o__skip_time;
            __fieldIndex_fieldDic[6005] = o__show_notyet_button;
            // A second map, keyed by the plain field name, points at the same WeField objects as
            // the index map, so both lookups reach one shared wrapper per field.
            __fieldName_fieldDic["interact_type"]  = o__interact_type;
            __fieldName_fieldDic["name"]  = o__name;
            __fieldName_fieldDic["tipsText_start"]  = o__tipsText_start;
            __fieldName_fieldDic["tipsMp3Url_start"]  = o__tipsMp3Url_start;
            __fieldName_fieldDic["isHasCountDown"]  = o__isHasCountDown;
            __fieldName_fieldDic["tipsText_startTime"]  = o__tipsText_startTime;
            __fieldName_fieldDic["tipsText_endTime"]  = o__tipsText_endTime;
            __fieldName_fieldDic["tipsText"]  = o__tipsText;
            __fieldName_fieldDic["tipsText_sub"]  = o__tipsText_sub;
            __fieldName_fieldDic["helpVideo_url"]  = o__helpVideo_url;
            __fieldName_fieldDic["indexProgressShowColor"]  = o__indexProgressShowColor;
            __fieldName_fieldDic["getPastState"]  = o__getPastState;
            __fieldName_fieldDic["is_reminder_replay"]  = o__is_reminder_replay;
            __fieldName_fieldDic["local_fialCount"]  = o__local_fialCount;
            __fieldName_fieldDic["module_final_audio_url"]  = o__module_final_audio_url;
            __fieldName_fieldDic["is_customization"]  = o__is_customization;
            __fieldName_fieldDic["full_ms"]  = o__full_ms;
            __fieldName_fieldDic["score_id"]  = o__score_id;
            __fieldName_fieldDic["score_lesson_id"]  = o__score_lesson_id;
            __fieldName_fieldDic["score_name"]  = o__score_name;
            __fieldName_fieldDic["instrument_type"]  = o__instrument_type;
            __fieldName_fieldDic["alone"]  = o__alone;
            __fieldName_fieldDic["video_url"]  = o__video_url;
            __fieldName_fieldDic["isGuidance"]  = o__isGuidance;
            __fieldName_fieldDic["ruleArr"]  = o__ruleArr;
            __fieldName_fieldDic["isInClassOpen"]  = o__isInClassOpen;
            __fieldName_fieldDic["isToolsOpen"]  = o__isToolsOpen;
            __fieldName_fieldDic["isShowSkipBtn"]  = o__isShowSkipBtn;
            __fieldName_fieldDic["voice_arr"]  = o__voice_arr;
            __fieldName_fieldDic["string_voice_arr"]  = o__string_voice_arr;
            __fieldName_fieldDic["isRequestTunerData"]  = o__isRequestTunerData;
            __fieldName_fieldDic["isAuditionPlay"]  = o__isAuditionPlay;
            __fieldName_fieldDic["isShowPlayManageClickView"]  = o__isShowPlayManageClickView;
            __fieldName_fieldDic["id"]  = o__id;
            __fieldName_fieldDic["is_hide"]  = o__is_hide;
            __fieldName_fieldDic["relearn_index_arr"]  = o__relearn_index_arr;
            __fieldName_fieldDic["is_skip"]  = o__is_skip;
            __fieldName_fieldDic["one_chord_finish_data"]  = o__one_chord_finish_data;
            __fieldName_fieldDic["skip_time"]  = o__skip_time;
            __fieldName_fieldDic["show_notyet_button"]  = o__show_notyet_button;
            // Only the index dictionary is returned; the name dictionary is filled as a side
            // effect.
            return __fieldIndex_fieldDic ;

            #endregion
        }
    
        /// <summary> 获取表格显示数据 </summary>
        public override void GetTableShowData()
        {
            // Called first so that the static descriptors are not null when their tableShow is
            // checked.
            GetWeFieldDic();
            // Guarded by the first descriptor only, so table display data is attached once per
            // process for all descriptors together.
            if(a_interact_type.tableShow==null){

                // Every field gets the same display settings: EFieldShowType.d3_ShowChange, the
                // strings "0" and "100", and null as the last argument.
                a_interact_type.tableShow = new ATableShow(a_interact_type, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_name.tableShow = new ATableShow(a_name, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_tipsText_start.tableShow = new ATableShow(a_tipsText_start, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_tipsText.tableShow = new ATableShow(a_tipsText, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_getPastState.tableShow = new ATableShow(a_getPastState, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_local_fialCount.tableShow = new ATableShow(a_local_fialCount, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_is_customization.tableShow = new ATableShow(a_is_customization, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_full_ms.tableShow = new ATableShow(a_full_ms, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_score_id.tableShow = new ATableShow(a_score_id, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_score_name.tableShow = new ATableShow(a_score_name, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_instrument_type.tableShow = new ATableShow(a_instrument_type, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_alone.tableShow = new ATableShow(a_alone, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_video_url.tableShow = new ATableShow(a_video_url, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isGuidance.tableShow = new ATableShow(a_isGuidance, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_ruleArr.tableShow = new ATableShow(a_ruleArr, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isInClassOpen.tableShow = new ATableShow(a_isInClassOpen, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isToolsOpen.tableShow = new ATableShow(a_isToolsOpen, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isShowSkipBtn.tableShow = new ATableShow(a_isShowSkipBtn, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_voice_arr.tableShow = new ATableShow(a_voice_arr, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_string_voice_arr.tableShow = new ATableShow(a_string_voice_arr, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isRequestTunerData.tableShow = new ATableShow(a_isRequestTunerData, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_id.tableShow = new ATableShow(a_id, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_is_hide.tableShow = new ATableShow(a_is_hide, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_is_skip.tableShow = new ATableShow(a_is_skip, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_skip_time.tableShow = new ATableShow(a_skip_time, EFieldShowType.d3_ShowChange, "0", "100", null);

                a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button, EFieldShowType.d3_ShowChange, "0", "100", null);

            }
        }
    
        /// <summary>
        /// Reads and writes fields by the same index numbers as the descriptors. An unknown index
        /// reads as a boxed int 0, not null, so a caller cannot tell it from a real zero in an int
        /// field.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get { 
                // Each case boxes the value, so int, bool, float and enum results come back as new
                // objects on every read. Array cases return the field's own array.
                switch(fieldIndex){
                        case 10: return interact_type;
                        case 11: return name;
                        case 12: return tipsText_start;
                        case 13: return tipsMp3Url_start;
                        case 15: return isHasCountDown;
                        case 20: return tipsText_startTime;
                        case 22: return tipsText_endTime;
                        case 23: return tipsText;
                        case 24: return tipsText_sub;
                        case 26: return helpVideo_url;
                        case 30: return indexProgressShowColor;
                        case 32: return getPastState;
                        case 33: return is_reminder_replay;
                        case 35: return local_fialCount;
                        case 37: return module_final_audio_url;
                        case 38: return is_customization;
                        case 39: return full_ms;
                        case 40: return score_id;
                        case 41: return score_lesson_id;
                        case 42: return score_name;
                        case 50: return instrument_type;
                        case 51: return alone;
                        case 52: return video_url;
                        case 53: return isGuidance;
                        case 54: return ruleArr;
                        case 58: return isInClassOpen;
                        case 60: return isToolsOpen;
                        case 65: return isShowSkipBtn;
                        case 66: return voice_arr;
                        case 67: return string_voice_arr;
                        case 68: return isRequestTunerData;
                        case 3300: return isAuditionPlay;
                        case 3326: return isShowPlayManageClickView;
                        case 3330: return id;
                        case 6000: return is_hide;
                        case 6001: return relearn_index_arr;
                        case 6002: return is_skip;
                        case 6003: return one_chord_finish_data;
                        case 6004: return skip_time;
                        case 6005: return show_notyet_button;
                      
                }
                // Reached only when no case matched.
                return 0;
            }
            set {
                // Values pass through System.Convert, so compatible forms are accepted. For
                // example, setting index 20 to the string "15" stores 15, and a null value gives
                // 0, false or an empty string. An index with no case is ignored without any log.
                try{
                    switch(fieldIndex){
                        case 10: interact_type = Convert.ToInt32(value); break;
                        case 11: name = Convert.ToString(value); break;
                        case 12: tipsText_start = Convert.ToString(value); break;
                        case 13: tipsMp3Url_start = Convert.ToString(value); break;
                        case 15: isHasCountDown = Convert.ToBoolean(value); break;
                        case 20: tipsText_startTime = Convert.ToInt32(value); break;
                        case 22: tipsText_endTime = Convert.ToInt32(value); break;
                        case 23: tipsText = Convert.ToString(value); break;
                        case 24: tipsText_sub = Convert.ToString(value); break;
                        case 26: helpVideo_url = Convert.ToString(value); break;
                        case 30: indexProgressShowColor = Convert.ToString(value); break;
                        // The enum is set through its integer value, so an EGetPastState member or
                        // an int both work. Any integer is stored, even one the enum defines no
                        // member for.
                        case 32: getPastState = (EGetPastState)Convert.ToInt32(value); break;
                        case 33: is_reminder_replay = Convert.ToBoolean(value); break;
                        case 35: local_fialCount = Convert.ToInt32(value); break;
                        case 37: module_final_audio_url = Convert.ToString(value); break;
                        case 38: is_customization = Convert.ToInt32(value); break;
                        case 39: full_ms = Convert.ToString(value); break;
                        case 40: score_id = Convert.ToString(value); break;
                        case 41: score_lesson_id = Convert.ToString(value); break;
                        case 42: score_name = Convert.ToString(value); break;
                        case 50: instrument_type = Convert.ToString(value); break;
                        case 51: alone = Convert.ToBoolean(value); break;
                        case 52: video_url = Convert.ToString(value); break;
                        case 53: isGuidance = Convert.ToBoolean(value); break;
                        // The field takes whatever CArray.CopyNewArr<T> returns for the assigned
                        // value, with T matching the element type in the descriptor.
                        case 54: ruleArr = CArray.CopyNewArr<int>(value); break;
                        case 58: isInClassOpen = Convert.ToBoolean(value); break;
                        case 60: isToolsOpen = Convert.ToBoolean(value); break;
                        case 65: isShowSkipBtn = Convert.ToBoolean(value); break;
                        case 66: voice_arr = CArray.CopyNewArr<string>(value); break;
                        case 67: string_voice_arr = CArray.CopyNewArr<string>(value); break;
                        case 68: isRequestTunerData = Convert.ToBoolean(value); break;
                        case 3300: isAuditionPlay = Convert.ToBoolean(value); break;
                        case 3326: isShowPlayManageClickView = Convert.ToBoolean(value); break;
                        case 3330: id = Convert.ToString(value); break;
                        case 6000: is_hide = Convert.ToInt32(value); break;
                        case 6001: relearn_index_arr = CArray.CopyNewArr<int>(value); break;
                        case 6002: is_skip = Convert.ToBoolean(value); break;
                        case 6003: one_chord_finish_data = Convert.ToString(value); break;
                        // Convert.ToSingle accepts ints, doubles and numeric strings. Strings are
                        // parsed with the current culture.
                        case 6004: skip_time = Convert.ToSingle(value); break;
                        case 6005: show_notyet_button = Convert.ToBoolean(value); break;

              
                    }
                }
                catch (Exception ex)
                {
                    // A conversion failure is logged and not rethrown. The assignment never runs,
                    // so the field keeps its previous value. The stack trace is captured with file
                    // information.
                    var trace = new StackTrace(true);
                    // The field description appears in the message only after GetWeFieldDic has
                    // filled this instance's dictionary. Before that, or for an index without an
                    // entry, the raw index is logged instead.
                    if(__fieldIndex_fieldDic.ContainsKey(fieldIndex)){
                        var weField = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, $"设置数据错误......field={weField}.....value={value}", ex, trace);
                    }else{
                        CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, trace);
                    }

                }
            }
        }

        /// <summary>
        /// Supplies an object for a field by index. For scalar fields it returns the current value,
        /// while the four array fields get a new array of length len1; for example, index 66 with
        /// len1 = 4 gives a string[4] of nulls. len2 is not used, and unknown indices give a boxed
        /// 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1=0, int len2=0)
        {
            // The cases mirror the indexer getter, except for the array indices 54, 66, 67 and
            // 6001.
            switch(fieldIndex){
                case 10: return interact_type;
                case 11: return name;
                case 12: return tipsText_start;
                case 13: return tipsMp3Url_start;
                case 15: return isHasCountDown;
                case 20: return tipsText_startTime;
                case 22: return tipsText_endTime;
                case 23: return tipsText;
                case 24: return tipsText_sub;
                case 26: return helpVideo_url;
                case 30: return indexProgressShowColor;
                case 32: return getPastState;
                case 33: return is_reminder_replay;
                case 35: return local_fialCount;
                case 37: return module_final_audio_url;
                case 38: return is_customization;
                case 39: return full_ms;
                case 40: return score_id;
                case 41: return score_lesson_id;
                case 42: return score_name;
                case 50: return instrument_type;
                case 51: return alone;
                case 52: return video_url;
                case 53: return isGuidance;
                // A new zero-filled int array; the current ruleArr is left untouched.
                case 54: return new int[len1];
                case 58: return isInClassOpen;
                case 60: return isToolsOpen;
                case 65: return isShowSkipBtn;
                case 66: return new string[len1];
                case 67: return new string[len1];
                case 68: return isRequestTunerData;
                case 3300: return isAuditionPlay;
                case 3326: return isShowPlayManageClickView;
                case 3330: return id;
                case 6000: return is_hide;
                case 6001: return new int[len1];
                case 6002: return is_skip;
                case 6003: return one_chord_finish_data;
                case 6004: return skip_time;
                case 6005: return show_notyet_button;
            }
            // Same fallback as the indexer getter: an unknown index gives a boxed int 0.
            return 0;
        }
    }
}
