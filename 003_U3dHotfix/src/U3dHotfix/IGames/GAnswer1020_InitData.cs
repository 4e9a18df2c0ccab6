/*
 * Holds the settings of one interactive game, registered with the WeProto serializer under 1020,
 * and exposes its 31 fields to that serializer by number and by name. The field descriptors are
 * static AField objects created once for the type and shared by every instance. Each instance
 * wraps them in its own WeField objects and files those wrappers in two dictionaries it inherits.
 * The indexer and GetNewFieldObj map each field number to a concrete field, so generic code can
 * read, write and allocate values by number. GetWeFieldDic must run before any descriptor is
 * touched, which is why InitData and GetTableShowData call it first.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;
using U3dUtils;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 猜谜游戏数据_GAnswer1020 
    /// </summary>
    [System.Serializable] [AWeProto(1020)]
    public class GAnswer1020_InitData : IGInitData
    {
        /// <summary>
        /// Tag passed to CLog.Ex when the indexer setter fails to convert a value, so the log entry
        /// names this class.
        /// </summary>
        const string _tag = "GAnswer1020_InitData";

        #region constant

        /// <summary>
        /// Four-part type id. Its third part, 1020, matches the AWeProto attribute on the class and
        /// the numbers GetTitle4 passes to ATitle4, so a change to one must be made in all three
        /// places.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1,1,1020,1);
        /// <summary>
        /// Type.ToString on this non-generic class gives the namespace-qualified name, the same
        /// text GetTitle4 passes to ATitle4.
        /// </summary>
        public static readonly string m__TypeTag = typeof(GAnswer1020_InitData).ToString();
        /// <summary>
        /// These instance overrides return the static values, so every instance reports the same id
        /// and tag.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Static cache for GetTitle4. All instances share it, and once it is set it keeps the
        /// instance that first asked for it.
        /// </summary>
        static ATitle4              _title4;
        #endregion

        #region fields Data
        /// <summary>
        /// 题目数据数组 0<=var
        /// </summary>
        [AField(50,"题目数据数组","",10,eFieldWeType = EFieldWeType.arr)]
        public subjectData[]                    subject_data;
        /// <summary>
        /// 音频引导 
        /// </summary>
        [AField(61,"音频引导","",10)]
        public string                rule ;
        #endregion

        #region constructor

        /// <summary>
        /// Factory reached through the base type. It only runs the constructor, which gives
        /// subject_data and rule no value itself; InitData is the code here that fills them.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new GAnswer1020_InitData();
        }
        /// <summary>
        /// Clearing for reuse re-runs InitData. A cleared object therefore holds the same defaults
        /// as a freshly initialised one, and the static descriptor defaults are written again.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }
        /// <summary>
        /// Sets only the play-manager click-view flag; InitData gives every other member its value.
        /// </summary>
        public GAnswer1020_InitData()
        {
            isShowPlayManageClickView = false;
        }

        /// <summary>
        /// Resets every field to its default, then records those values as each static descriptor's
        /// __defaultValue. Most defaults are empty strings, zeros and false; the exceptions are
        /// indexProgressShowColor ("888888") and skip_time (3). Both arrays start empty rather than
        /// null, so code that walks subject_data or relearn_index_arr after InitData needs no null
        /// check.
        /// </summary>
        public void InitData()
        {
            // Every field assigned here except subject_data and rule is declared on the base type.
            // Their storage lives there, while this class chooses their defaults.
            interact_type            = 0;
            name                     = "";
            tipsText_start           = "";
            tipsMp3Url_start         = "";
            isHasCountDown           = false;
            tipsText_startTime       = 0;
            tipsText_endTime         = 0;
            tipsText                 = "";
            tipsText_sub             = "";
            helpVideo_url            = "";
            // The only string field that does not reset to an empty string.
            indexProgressShowColor   = "888888";
            getPastState             = EGetPastState.e0_null;
            is_reminder_replay       = false;
            local_fialCount          = 0;
            module_final_audio_url   = "";
            is_customization         = 0;
            full_ms                  = "";
            score_id                 = "";
            score_lesson_id          = "";
            score_name               = "";
            // An empty array, not null, so GetSubWeProtoObjDic and any loop over the entries see
            // zero items after a reset.
            subject_data             = new subjectData[0];
            rule                     = "";
            isAuditionPlay           = false;
            isShowPlayManageClickView = false;
            id                       = "";
            is_hide                  = 0;
            relearn_index_arr        = new int[0];
            is_skip                  = false;
            one_chord_finish_data    = "";
            // The only numeric field whose default is not zero.
            skip_time                = 3;
            show_notyet_button       = false;

            // Must come before the __defaultValue lines. On the first call the static a_
            // descriptors are still null and are created inside GetWeFieldDic, so doing these
            // steps in the other order would throw NullReferenceException.
            GetWeFieldDic();
            // 本地 default 
            a_interact_type.__defaultValue = interact_type;
            a_name.__defaultValue = name;
            a_tipsText_start.__defaultValue = tipsText_start;
            a_tipsMp3Url_start.__defaultValue = tipsMp3Url_start;
            a_isHasCountDown.__defaultValue = isHasCountDown;
            a_tipsText_startTime.__defaultValue = tipsText_startTime;
            a_tipsText_endTime.__defaultValue = tipsText_endTime;
            a_tipsText.__defaultValue = tipsText;
            a_tipsText_sub.__defaultValue = tipsText_sub;
            a_helpVideo_url.__defaultValue = helpVideo_url;
            a_indexProgressShowColor.__defaultValue = indexProgressShowColor;
            a_getPastState.__defaultValue = getPastState;
            a_is_reminder_replay.__defaultValue = is_reminder_replay;
            a_local_fialCount.__defaultValue = local_fialCount;
            a_module_final_audio_url.__defaultValue = module_final_audio_url;
            a_is_customization.__defaultValue = is_customization;
            a_full_ms.__defaultValue = full_ms;
            a_score_id.__defaultValue = score_id;
            a_score_lesson_id.__defaultValue = score_lesson_id;
            a_score_name.__defaultValue = score_name;
            a_subject_data.__defaultValue = subject_data;
            a_rule.__defaultValue = rule;
            a_isAuditionPlay.__defaultValue = isAuditionPlay;
            a_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView;
            a_id.__defaultValue = id;
            a_is_hide.__defaultValue = is_hide;
            a_relearn_index_arr.__defaultValue = relearn_index_arr;
            a_is_skip.__defaultValue = is_skip;
            a_one_chord_finish_data.__defaultValue = one_chord_finish_data;
            a_skip_time.__defaultValue = skip_time;
            a_show_notyet_button.__defaultValue = show_notyet_button;
        }
        #endregion

        #region WeProto

        /// <summary>
        /// Collects the nested WeProto objects this record owns. Only subject_data holds such
        /// objects (its descriptor gives its element type as WeProto), so it is the only field
        /// passed to WeArrToDic. The caller's dictionary is filled in place and returned, and a new
        /// one is created when none is given. A null subject_data adds nothing.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null) dic = new Dictionary<WeProto, int>();
            if (subject_data!=null) subject_data.WeArrToDic(dic);
            return dic;
        }

        /// <summary>
        /// Builds the shared title lazily on the first call and returns the cached object
        /// afterwards. The numbers 1,1,1020,1 repeat m__TypeId, and the string repeats m__TypeTag.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            // Later calls, from this or any other instance, get the object built by the first
            // call.
            if(_title4 != null) return _title4;
            _title4 = new ATitle4(this,1,1,1020,1,"U3dHotfix.IGames.GAnswer1020_InitData");
            return _title4;
        }
        #endregion

        #region Field

        #region AField WeField


        /// <summary>
        /// Each field has a static AField descriptor (a_ prefix), built once for the type in
        /// GetWeFieldDic, and a per-instance WeField (o__ prefix) that binds that descriptor to
        /// this object. Adding a field means adding a pair here plus matching entries in
        /// GetWeFieldDic, InitData, GetTableShowData, both indexer accessors and GetNewFieldObj,
        /// all keyed by the same number.
        /// </summary>
        static AField a_interact_type;
        private WeField o__interact_type;

        static AField a_name;
        private WeField o__name;

        static AField a_tipsText_start;
        private WeField o__tipsText_start;

        static AField a_tipsMp3Url_start;
        private WeField o__tipsMp3Url_start;

        static AField a_isHasCountDown;
        private WeField o__isHasCountDown;

        static AField a_tipsText_startTime;
        private WeField o__tipsText_startTime;

        static AField a_tipsText_endTime;
        private WeField o__tipsText_endTime;

        static AField a_tipsText;
        private WeField o__tipsText;

        static AField a_tipsText_sub;
        private WeField o__tipsText_sub;

        static AField a_helpVideo_url;
        private WeField o__helpVideo_url;

        static AField a_indexProgressShowColor;
        private WeField o__indexProgressShowColor;

        static AField a_getPastState;
        private WeField o__getPastState;

        static AField a_is_reminder_replay;
        private WeField o__is_reminder_replay;

        static AField a_local_fialCount;
        private WeField o__local_fialCount;

        static AField a_module_final_audio_url;
        private WeField o__module_final_audio_url;

        static AField a_is_customization;
        private WeField o__is_customization;

        static AField a_full_ms;
        private WeField o__full_ms;

        static AField a_score_id;
        private WeField o__score_id;

        static AField a_score_lesson_id;
        private WeField o__score_lesson_id;

        static AField a_score_name;
        private WeField o__score_name;

        static AField a_subject_data;
        private WeField o__subject_data;

        static AField a_rule;
        private WeField o__rule;

        static AField a_isAuditionPlay;
        private WeField o__isAuditionPlay;

        static AField a_isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;

        static AField a_id;
        private WeField o__id;

        static AField a_is_hide;
        private WeField o__is_hide;

        static AField a_relearn_index_arr;
        private WeField o__relearn_index_arr;

        static AField a_is_skip;
        private WeField o__is_skip;

        static AField a_one_chord_finish_data;
        private WeField o__one_chord_finish_data;

        static AField a_skip_time;
        private WeField o__skip_time;

        static AField a_show_notyet_button;
        private WeField o__show_notyet_button;
        #endregion

        #region Dictionary
        /// <summary>
        /// Builds the lookups from field number and from field name to this object's WeField
        /// wrappers, then returns the number-keyed one. It works in three stages: static
        /// descriptors once per type, wrappers once per instance, then both dictionaries filled.
        /// After the first full run on an instance, the count check returns at once.
        /// </summary>
        public override Dictionary<int,WeField> GetWeFieldDic()
        {
            // A non-empty dictionary means this instance is already registered. The name
            // dictionary is filled in the same call, so it is complete too.
            if(__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            // a_interact_type is the first descriptor created in this block, so its null check
            // stands for all 31, which are created together here.
            if (a_interact_type == null)
            {
                // The AField arguments are, in order: the field number (which must match the
                // dictionary keys and switch cases), the name (which must match the
                // name-dictionary key), a description, a second text (only getPastState's is
                // non-empty), three type/EBaseType pairs, the EFieldWeType and the EMatType. For
                // scalar fields all three pairs are the same.
                a_interact_type = new AField(10, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.arr, EMatType.mat0);
                a_name = new AField(11, "name", "互动游戏名字", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat1);
                a_isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.opt, EMatType.mat0);
                a_tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.opt, EMatType.mat0);
                a_tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.opt, EMatType.mat0);
                a_tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                // Only this descriptor and tipsMp3Url_start's use an EMatType other than mat0
                // (mat4 here, mat1 there).
                a_indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat4);
                // The enum field is described with EBaseType.Enum. The indexer setter stores it by
                // converting the incoming value to Int32 and casting, so any integer is accepted,
                // whether or not the second text lists it.
                a_getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.Enum, typeof(EGetPastState), EBaseType.Enum, typeof(EGetPastState), EBaseType.Enum, EFieldWeType.arr, EMatType.mat0);
                a_is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.opt, EMatType.mat0);
                a_local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.arr, EMatType.mat0);
                a_module_final_audio_url = new AField(37, "module_final_audio_url", "结算页音频", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.opt, EMatType.mat0);
                a_full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                // The two array descriptors are the only ones whose type pairs differ. The first
                // pair is the array type with EBaseType.Array, and the other two name the element
                // type, here subjectData as WeProto. The number 50 matches the AField attribute on
                // the subject_data declaration.
                a_subject_data = new AField(50, "subject_data", "题目数据数组", "", typeof(subjectData[]), EBaseType.Array, typeof(subjectData), EBaseType.WeProto, typeof(subjectData), EBaseType.WeProto, EFieldWeType.arr, EMatType.mat0);
                // The number 61 matches the AField attribute on the rule declaration.
                a_rule = new AField(61, "rule", "音频引导", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                a_isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.opt, EMatType.mat0);
                // Only this descriptor and id's are marked EFieldWeType.local. interact_type,
                // getPastState, local_fialCount and subject_data are marked arr, and the rest opt.
                a_isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.local, EMatType.mat0);
                a_id = new AField(3330, "id", "服务器要使用的id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.local, EMatType.mat0);
                a_is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.opt, EMatType.mat0);
                // The other array descriptor: int[] with EBaseType.Array, then Int32 elements.
                // Unlike subject_data it is marked opt rather than arr.
                a_relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]), EBaseType.Array, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.opt, EMatType.mat0);
                a_is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.opt, EMatType.mat0);
                a_one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.opt, EMatType.mat0);
                // The only Single descriptor. The setter matches it with Convert.ToSingle, and
                // InitData's default of 3 is stored as 3.0.
                a_skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.Single, typeof(float), EBaseType.Single, typeof(float), EBaseType.Single, EFieldWeType.opt, EMatType.mat0);
                a_show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, typeof(bool), EBaseType.Boolean, EFieldWeType.opt, EMatType.mat0);
            }
            // Wrappers are per instance because each WeField is built with this object. Checking
            // only o__interact_type works because all 31 wrappers are created together in this
            // block.
            if(o__interact_type == null)
            {
                o__interact_type = new WeField(this,a_interact_type);
                o__name = new WeField(this,a_name);
                o__tipsText_start = new WeField(this,a_tipsText_start);
                o__tipsMp3Url_start = new WeField(this,a_tipsMp3Url_start);
                o__isHasCountDown = new WeField(this,a_isHasCountDown);
                o__tipsText_startTime = new WeField(this,a_tipsText_startTime);
                o__tipsText_endTime = new WeField(this,a_tipsText_endTime);
                o__tipsText = new WeField(this,a_tipsText);
                o__tipsText_sub = new WeField(this,a_tipsText_sub);
                o__helpVideo_url = new WeField(this,a_helpVideo_url);
                o__indexProgressShowColor = new WeField(this,a_indexProgressShowColor);
                o__getPastState = new WeField(this,a_getPastState);
                o__is_reminder_replay = new WeField(this,a_is_reminder_replay);
                o__local_fialCount = new WeField(this,a_local_fialCount);
                o__module_final_audio_url = new WeField(this,a_module_final_audio_url);
                o__is_customization = new WeField(this,a_is_customization);
                o__full_ms = new WeField(this,a_full_ms);
                o__score_id = new WeField(this,a_score_id);
                o__score_lesson_id = new WeField(this,a_score_lesson_id);
                o__score_name = new WeField(this,a_score_name);
                o__subject_data = new WeField(this,a_subject_data);
                o__rule = new WeField(this,a_rule);
                o__isAuditionPlay = new WeField(this,a_isAuditionPlay);
                o__isShowPlayManageClickView = new WeField(this,a_isShowPlayManageClickView);
                o__id = new WeField(this,a_id);
                o__is_hide = new WeField(this,a_is_hide);
                o__relearn_index_arr = new WeField(this,a_relearn_index_arr);
                o__is_skip = new WeField(this,a_is_skip);
                o__one_chord_finish_data = new WeField(this,a_one_chord_finish_data);
                o__skip_time = new WeField(this,a_skip_time);
                o__show_notyet_button = new WeField(this,a_show_notyet_button);
            }
            // These keys must equal the first AField argument and the indexer cases, so that a
            // given number reaches the same field everywhere. A mismatch would make a read or
            // write by number hit a different field than the descriptor names.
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
            __fieldIndex_fieldDic[50] = o__subject_data;
            __fieldIndex_fieldDic[61] = o__rule;
            __fieldIndex_fieldDic[3300] = o__isAuditionPlay;
            __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
            __fieldIndex_fieldDic[3330] = o__id;
            __fieldIndex_fieldDic[6000] = o__is_hide;
            __fieldIndex_fieldDic[6001] = o__relearn_index_arr;
            __fieldIndex_fieldDic[6002] = o__is_skip;
            __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
            __fieldIndex_fieldDic[6004] = o__skip_time;
            __fieldIndex_fieldDic[6005] = o__show_notyet_button;

            // Keys are the field names exactly as spelled in the AField descriptors, so lookups by
            // name must use those strings, for example "local_fialCount".
            __fieldName_fieldDic["interact_type"] = o__interact_type;
            __fieldName_fieldDic["name"] = o__name;
            __fieldName_fieldDic["tipsText_start"] = o__tipsText_start;
            __fieldName_fieldDic["tipsMp3Url_start"] = o__tipsMp3Url_start;
            __fieldName_fieldDic["isHasCountDown"] = o__isHasCountDown;
            __fieldName_fieldDic["tipsText_startTime"] = o__tipsText_startTime;
            __fieldName_fieldDic["tipsText_endTime"] = o__tipsText_endTime;
            __fieldName_fieldDic["tipsText"] = o__tipsText;
            __fieldName_fieldDic["tipsText_sub"] = o__tipsText_sub;
            __fieldName_fieldDic["helpVideo_url"] = o__helpVideo_url;
            __fieldName_fieldDic["indexProgressShowColor"] = o__indexProgressShowColor;
            __fieldName_fieldDic["getPastState"] = o__getPastState;
            __fieldName_fieldDic["is_reminder_replay"] = o__is_reminder_replay;
            __fieldName_fieldDic["local_fialCount"] = o__local_fialCount;
            __fieldName_fieldDic["module_final_audio_url"] = o__module_final_audio_url;
            __fieldName_fieldDic["is_customization"] = o__is_customization;
            __fieldName_fieldDic["full_ms"] = o__full_ms;
            __fieldName_fieldDic["score_id"] = o__score_id;
            __fieldName_fieldDic["score_lesson_id"] = o__score_lesson_id;
            __fieldName_fieldDic["score_name"] = o__score_name;
            __fieldName_fieldDic["subject_data"] = o__subject_data;
            __fieldName_fieldDic["rule"] = o__rule;
            __fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
            __fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
            __fieldName_fieldDic["id"] = o__id;
            __fieldName_fieldDic["is_hide"] = o__is_hide;
            __fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
            __fieldName_fieldDic["is_skip"] = o__is_skip;
            __fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
            __fieldName_fieldDic["skip_time"] = o__skip_time;
            __fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;
            // Only the number-keyed dictionary is returned; callers reach the name-keyed one
            // through the inherited field.
            return __fieldIndex_fieldDic;
        }
        #endregion

        #region TableShow
        /// <summary>
        /// Attaches an ATableShow to every static descriptor, once for the type. GetWeFieldDic runs
        /// first because the descriptors may not exist yet.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            // The check on a_interact_type alone is enough because all 31 tableShow values are
            // assigned together in this block.
            if (a_interact_type.tableShow == null)
            {
                a_interact_type.tableShow = new ATableShow(a_interact_type);
                a_name.tableShow = new ATableShow(a_name);
                a_tipsText_start.tableShow = new ATableShow(a_tipsText_start);
                a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start);
                a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown);
                a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime);
                a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime);
                a_tipsText.tableShow = new ATableShow(a_tipsText);
                a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub);
                a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url);
                a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor);
                a_getPastState.tableShow = new ATableShow(a_getPastState);
                a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay);
                a_local_fialCount.tableShow = new ATableShow(a_local_fialCount);
                a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url);
                a_is_customization.tableShow = new ATableShow(a_is_customization);
                a_full_ms.tableShow = new ATableShow(a_full_ms);
                a_score_id.tableShow = new ATableShow(a_score_id);
                a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id);
                a_score_name.tableShow = new ATableShow(a_score_name);
                a_subject_data.tableShow = new ATableShow(a_subject_data);
                a_rule.tableShow = new ATableShow(a_rule);
                a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay);
                a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView);
                a_id.tableShow = new ATableShow(a_id);
                a_is_hide.tableShow = new ATableShow(a_is_hide);
                a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr);
                a_is_skip.tableShow = new ATableShow(a_is_skip);
                a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data);
                a_skip_time.tableShow = new ATableShow(a_skip_time);
                a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button);
            }
        }
        #endregion

        #region Index
        /// <summary>
        /// Reads and writes a field by its number. The getter returns the current value boxed as
        /// object, and the setter converts whatever object it receives to the field's type.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                    case 10:
                        // Value-type fields come back boxed, so each read of an int, bool or float
                        // allocates. The array fields return the object's own array reference.
                        return interact_type;
                    case 11:
                        return name;
                    case 12:
                        return tipsText_start;
                    case 13:
                        return tipsMp3Url_start;
                    case 15:
                        return isHasCountDown;
                    case 20:
                        return tipsText_startTime;
                    case 22:
                        return tipsText_endTime;
                    case 23:
                        return tipsText;
                    case 24:
                        return tipsText_sub;
                    case 26:
                        return helpVideo_url;
                    case 30:
                        return indexProgressShowColor;
                    case 32:
                        return getPastState;
                    case 33:
                        return is_reminder_replay;
                    case 35:
                        return local_fialCount;
                    case 37:
                        return module_final_audio_url;
                    case 38:
                        return is_customization;
                    case 39:
                        return full_ms;
                    case 40:
                        return score_id;
                    case 41:
                        return score_lesson_id;
                    case 42:
                        return score_name;
                    case 50:
                        return subject_data;
                    case 61:
                        return rule;
                    case 3300:
                        return isAuditionPlay;
                    case 3326:
                        return isShowPlayManageClickView;
                    case 3330:
                        return id;
                    case 6000:
                        return is_hide;
                    case 6001:
                        return relearn_index_arr;
                    case 6002:
                        return is_skip;
                    case 6003:
                        return one_chord_finish_data;
                    case 6004:
                        return skip_time;
                    case 6005:
                        return show_notyet_button;
                }
                // Fallback for numbers with no case: a boxed int 0, not null. A caller cannot tell
                // it apart from a real 0 in an int field.
                return 0;
            }
            // Examples with System.Convert: 3.6 for interact_type becomes 4 (rounding to nearest,
            // ties to even, so 2.5 becomes 2); the string "12" becomes 12; null becomes 0, "" or
            // false depending on the field. A number with no case matches nothing and changes
            // nothing.
            set
            {
                try
                {
                    // If a conversion throws, the assignment never runs, so the field keeps its
                    // previous value.
                    switch (fieldIndex)
                    {
                        case 10:
                            interact_type = Convert.ToInt32(value);
                            break;
                        case 11:
                            name = Convert.ToString(value);
                            break;
                        case 12:
                            tipsText_start = Convert.ToString(value);
                            break;
                        case 13:
                            tipsMp3Url_start = Convert.ToString(value);
                            break;
                        case 15:
                            isHasCountDown = Convert.ToBoolean(value);
                            break;
                        case 20:
                            tipsText_startTime = Convert.ToInt32(value);
                            break;
                        case 22:
                            tipsText_endTime = Convert.ToInt32(value);
                            break;
                        case 23:
                            tipsText = Convert.ToString(value);
                            break;
                        case 24:
                            tipsText_sub = Convert.ToString(value);
                            break;
                        case 26:
                            helpVideo_url = Convert.ToString(value);
                            break;
                        case 30:
                            indexProgressShowColor = Convert.ToString(value);
                            break;
                        case 32:
                            // The value goes through Int32 first, so "2" and 2L both work. The
                            // cast does not check that the result is a defined EGetPastState
                            // member.
                            getPastState = (EGetPastState)Convert.ToInt32(value);
                            break;
                        case 33:
                            is_reminder_replay = Convert.ToBoolean(value);
                            break;
                        case 35:
                            local_fialCount = Convert.ToInt32(value);
                            break;
                        case 37:
                            module_final_audio_url = Convert.ToString(value);
                            break;
                        case 38:
                            is_customization = Convert.ToInt32(value);
                            break;
                        case 39:
                            full_ms = Convert.ToString(value);
                            break;
                        case 40:
                            score_id = Convert.ToString(value);
                            break;
                        case 41:
                            score_lesson_id = Convert.ToString(value);
                            break;
                        case 42:
                            score_name = Convert.ToString(value);
                            break;
                        case 50:
                            // The two array fields are the only cases that use CArray.CopyNewArr
                            // instead of a Convert method.
                            subject_data = CArray.CopyNewArr<subjectData>(value);
                            break;
                        case 61:
                            rule = Convert.ToString(value);
                            break;
                        case 3300:
                            isAuditionPlay = Convert.ToBoolean(value);
                            break;
                        case 3326:
                            isShowPlayManageClickView = Convert.ToBoolean(value);
                            break;
                        case 3330:
                            id = Convert.ToString(value);
                            break;
                        case 6000:
                            is_hide = Convert.ToInt32(value);
                            break;
                        case 6001:
                            relearn_index_arr = CArray.CopyNewArr<Int32>(value);
                            break;
                        case 6002:
                            is_skip = Convert.ToBoolean(value);
                            break;
                        case 6003:
                            one_chord_finish_data = Convert.ToString(value);
                            break;
                        case 6004:
                            // Accepts any numeric value or numeric string; for example, "3" gives
                            // 3.0.
                            skip_time = Convert.ToSingle(value);
                            break;
                        case 6005:
                            show_notyet_button = Convert.ToBoolean(value);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The catch logs the failure and swallows it, so the caller sees no exception.
                    // StackTrace(true) asks for file and line details, captured here inside the
                    // catch.
                    var st = new System.Diagnostics.StackTrace(true);
                    // GetWeFieldDic is what fills this dictionary. Before it has run on this
                    // instance, or for a number with no entry, the raw number is logged instead of
                    // the WeField.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        var field = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}",field,value), ex, st);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}",fieldIndex,value), ex, st);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an object for a field number. For the two array fields it allocates a new array
        /// of length len1: GetNewFieldObj(50, 3) returns a subjectData[3], and a negative len1
        /// throws OverflowException. For every other field it returns the current value, like the
        /// indexer getter. len2 is not read here.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex,int len1 = 0,int len2 = 0)
        {
            switch (fieldIndex)
            {
                    case 10:
                        return interact_type;
                    case 11:
                        return name;
                    case 12:
                        return tipsText_start;
                    case 13:
                        return tipsMp3Url_start;
                    case 15:
                        return isHasCountDown;
                    case 20:
                        return tipsText_startTime;
                    case 22:
                        return tipsText_endTime;
                    case 23:
                        return tipsText;
                    case 24:
                        return tipsText_sub;
                    case 26:
                        return helpVideo_url;
                    case 30:
                        return indexProgressShowColor;
                    case 32:
                        return getPastState;
                    case 33:
                        return is_reminder_replay;
                    case 35:
                        return local_fialCount;
                    case 37:
                        return module_final_audio_url;
                    case 38:
                        return is_customization;
                    case 39:
                        return full_ms;
                    case 40:
                        return score_id;
                    case 41:
                        return score_lesson_id;
                    case 42:
                        return score_name;
                    case 50:
                        // A len1 of 0 gives an empty array, the same as InitData's default.
                        return new subjectData[len1];
                    case 61:
                        return rule;
                    case 3300:
                        return isAuditionPlay;
                    case 3326:
                        return isShowPlayManageClickView;
                    case 3330:
                        return id;
                    case 6000:
                        return is_hide;
                    case 6001:
                        return new Int32[len1];
                    case 6002:
                        return is_skip;
                    case 6003:
                        return one_chord_finish_data;
                    case 6004:
                        return skip_time;
                    case 6005:
                        return show_notyet_button;
            }
            // The same boxed int 0 fallback as the indexer getter for numbers with no case.
            return 0;
        }
        #endregion

        #endregion
    }
}
