/*
 * Stores 39 typed values on one object and exposes them to the WeProto framework by numeric index
 * and by name. GetWeFieldDic creates a static AField descriptor for every value once per process,
 * then creates per-instance WeField wrappers bound to those descriptors, and fills an index map
 * and a name map with the wrappers. InitData resets every value and copies each reset value into
 * its descriptor's default; it calls GetWeFieldDic first so the descriptors exist, and ClearData0
 * clears through it. The indexer reads values through a switch on the index and writes them
 * through Convert, logging and swallowing conversion errors, while GetNewFieldObj returns a value
 * or a fresh array for each index. GetTableShowData and GetTitle4 attach display settings and a
 * cached type header that every instance shares.
 */
using System;
using System.Collections.Generic;
using CSUtils.WeProtoCore;
using System.Diagnostics;
using CSUtils;

namespace U3dHotfix {
namespace IGames {

    /// <summary>
    /// 学习环节初始化数据
    /// </summary>
    [Serializable]
    [AWeProto(1101)]
    public class GWait1101_InitData : IGInitData {
        /// <summary>
        /// Used as the log tag in the indexer setter's catch.
        /// </summary>
        private const string _tag = "GWait1101_InitData";

        /// <summary>
        /// The same four numbers are repeated in GetTitle4. The third part matches AWeProto(1101).
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1,1,1101,1);
        /// <summary>
        /// The namespace and class name are written out as a string literal, so renaming or moving
        /// the class leaves this value unchanged until it is edited by hand.
        /// </summary>
        public static readonly string m__TypeTag = "U3dHotfix.IGames.GWait1101_InitData";

        /// <summary>
        /// Both overrides return the statics, so every instance reports the same type id and tag.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// GetNewObj does not call InitData. The new instance gets only field initializers: mute
        /// and has_notation start at 1, and the strings declared in this file are null.
        /// </summary>
        public override WeProto GetNewObj() {
            // Only the constructor runs here. The new object's o__ wrapper fields stay null until
            // GetWeFieldDic is called on that object, because the wrappers are per instance and
            // are created there.
            var aObj = new GWait1101_InitData();
            
            // The copy is returned as the base WeProto type, so callers must cast it back to
            // GWait1101_InitData to reach the typed fields.
            return aObj;
        }

        /// <summary>
        /// Clearing goes through the full reset, so each clear also rewrites the shared static
        /// defaults.
        /// </summary>
        protected override void ClearData0() {
            // InitData calls GetWeFieldDic, so clearing an instance also builds that instance's
            // wrappers and fills its two lookup maps if they were not built yet.
            InitData();
        }

        /// <summary>
        /// Public, so it can also be called directly without going through ClearData0. It writes
        /// all 39 values listed in GetWeFieldDic and then records each one as its descriptor
        /// default, in that order.
        /// </summary>
        public void InitData() {
            // These values are the reset state and also, through the block below, the defaults
            // recorded on the static descriptors. Changing a value here changes the shared default
            // seen for every instance, not just this one.
            interact_type = 0;
            // Strings reset to "" rather than null. After a reset, readers see an empty string
            // where an instance fresh from GetNewObj would still hold null for the string fields
            // declared in this file.
            name = "";
            tipsText_start = "";
            tipsMp3Url_start = "";
            // Five of the six bool values reset to false. isShowPlayManageClickView is the
            // exception and resets to true.
            isHasCountDown = false;
            // Both tips times reset to 0, like the other int values except mute and has_notation.
            tipsText_startTime = 0;
            tipsText_endTime = 0;
            tipsText = "";
            tipsText_sub = "";
            helpVideo_url = "";
            // The only string field with a non-empty reset value. Its descriptor also uses
            // EMatType.e4_空DefaultObj, unlike the others.
            indexProgressShowColor = "888888";
            // The enum is reset to its named member rather than to a cast integer, so a rename of
            // that member shows up here as a compile error.
            getPastState = EGetPastState.e0_null;
            is_reminder_replay = false;
            local_fialCount = 0;
            module_final_audio_url = "";
            is_customization = 0;
            full_ms = "";
            score_id = "";
            score_lesson_id = "";
            score_name = "";
            chords = "";
            ms = "";
            rule = "";
            chords_switch = "";
            rs_data = "";
            key = "";
            video_url = "";
            // Must stay equal to the declaration initializer of 1. Otherwise an instance from
            // GetNewObj and a reset one start with different values. The same applies to
            // has_notation.
            mute = 1;
            // The declaration further down has no initializer, so this reset is the only place in
            // this file where video_adapt is given this member explicitly.
            video_adapt = EVideoAdapt.e0_短边适配;
            has_notation = 1;
            isAuditionPlay = false;
            // The only bool with a true reset value, so its recorded default is true as well. A
            // caller that compares against the default will treat true as unchanged for this
            // field.
            isShowPlayManageClickView = true;
            id = "";
            is_hide = 0;
            // Reset to an empty array rather than null, with a new array allocated on every reset.
            relearn_index_arr = new int[0];
            is_skip = false;
            one_chord_finish_data = "";
            // skip_time is a float, so the int literal 3 is stored as 3.0f. It is the only numeric
            // value besides mute and has_notation that does not reset to 0.
            skip_time = 3;
            show_notyet_button = false;
            // Must run before the default assignments below. The static AField descriptors are
            // only created inside GetWeFieldDic, so on the first reset in the process every a_
            // field is still null and the next line would throw NullReferenceException. On later
            // calls it returns the filled map straight away.
            GetWeFieldDic();
            

            a_interact_type.__defaultValue = interact_type; //使用反射进行赋值会比较耗时，为了优化技术采用这种方案。而且采用这种方案不会进行深拷贝数组等
            // Each default is read from the field that was just assigned, so the defaults always
            // equal the reset values written above in this same call, not values captured when the
            // descriptor was created.
            a_name.__defaultValue = name;
            a_tipsText_start.__defaultValue = tipsText_start;
            a_tipsMp3Url_start.__defaultValue = tipsMp3Url_start;
            a_isHasCountDown.__defaultValue = isHasCountDown;
            // Ints, bools, floats and enums are stored as their current values, so later edits to
            // this instance's fields do not change the recorded defaults.
            a_tipsText_startTime.__defaultValue = tipsText_startTime;
            a_tipsText_endTime.__defaultValue = tipsText_endTime;
            a_tipsText.__defaultValue = tipsText;
            a_tipsText_sub.__defaultValue = tipsText_sub;
            a_helpVideo_url.__defaultValue = helpVideo_url;
            // This records "888888" as the default, the only non-empty string default among the
            // descriptors.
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
            a_chords.__defaultValue = chords;
            a_ms.__defaultValue = ms;
            a_rule.__defaultValue = rule;
            a_chords_switch.__defaultValue = chords_switch;
            a_rs_data.__defaultValue = rs_data;
            a_key.__defaultValue = key;
            a_video_url.__defaultValue = video_url;
            // Records 1 as the default for mute. Setting mute back to 1 on an instance therefore
            // matches its default, while 0 differs from it.
            a_mute.__defaultValue = mute;
            a_video_adapt.__defaultValue = video_adapt;
            // Same pattern as mute: the recorded default is 1, matching both the reset value and
            // the field initializer.
            a_has_notation.__defaultValue = has_notation;
            a_isAuditionPlay.__defaultValue = isAuditionPlay;
            // Records true for isShowPlayManageClickView, since the reset above sets it to true.
            a_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView;
            a_id.__defaultValue = id;
            a_is_hide.__defaultValue = is_hide;
            // The recorded default is the same empty array object this instance now holds. Each
            // reset allocates a new one and replaces the shared default with it.
            a_relearn_index_arr.__defaultValue = relearn_index_arr;
            a_is_skip.__defaultValue = is_skip;
            a_one_chord_finish_data.__defaultValue = one_chord_finish_data;
            // Records 3.0f. Keep this consistent with the descriptor type float declared for
            // skip_time in GetWeFieldDic.
            a_skip_time.__defaultValue = skip_time;
            // The last of the 39 default assignments. A field added to the class needs its own
            // line here, or its descriptor keeps no default from this method.
            a_show_notyet_button.__defaultValue = show_notyet_button;
        }

		/// <summary>
		/// This type holds no nested WeProto objects, so nothing is added. A null dictionary is
		/// replaced by a new empty one, and the dictionary is returned as is.
		/// </summary>
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			// Callers may pass their own dictionary to gather entries from several objects.
			// Passing null gets a fresh one.
			if (dic==null) {
				dic = new Dictionary<WeProto, int>();
			}
			return dic;
		}

        public override ATitle4 GetTitle4() {
            // Static cache: the first call from any instance builds it, and every later call
            // returns the same object.
            if(_title4 != null) return _title4;

            // 1, 1, 1101, 1 and the type tag are written out again here rather than read from
            // m__TypeId and m__TypeTag. They must be kept equal to those fields, and 1101 to the
            // AWeProto attribute.
            _title4 = new ATitle4(this,
                1,
                1,
                1101,
                1,
                "U3dHotfix.IGames.GWait1101_InitData",
                null,
                null,
                "",
                1);

            return _title4;
        }


        /// <summary>
        /// Static, so it is shared across all instances. The instance passed to the ATitle4
        /// constructor is whichever one called GetTitle4 first, and later instances reuse that
        /// header.
        /// </summary>
        private static ATitle4 _title4;

        #region AWePro fieldInfo数据
        /// <summary>
        /// Each of the 39 values has a static AField and an instance WeField with the same suffix.
        /// The a_ descriptors are created in GetWeFieldDic's first block and the o__ wrappers in
        /// its second.
        /// </summary>
        private static AField a_interact_type;
        /// <summary>
        /// Per-instance wrapper, null on a new object until GetWeFieldDic runs on it.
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
        /// <summary>
        /// The descriptor for the only string value with a non-empty reset.
        /// </summary>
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
        private static AField a_chords;
        private WeField o__chords;
        private static AField a_ms;
        private WeField o__ms;
        private static AField a_rule;
        private WeField o__rule;
        private static AField a_chords_switch;
        private WeField o__chords_switch;
        private static AField a_rs_data;
        private WeField o__rs_data;
        private static AField a_key;
        private WeField o__key;
        private static AField a_video_url;
        private WeField o__video_url;
        private static AField a_mute;
        private WeField o__mute;
        private static AField a_video_adapt;
        private WeField o__video_adapt;
        private static AField a_has_notation;
        private WeField o__has_notation;
        private static AField a_isAuditionPlay;
        private WeField o__isAuditionPlay;
        private static AField a_isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;
        private static AField a_id;
        private WeField o__id;
        private static AField a_is_hide;
        private WeField o__is_hide;
        /// <summary>
        /// The descriptor for the only array value. Its AField is built with the array type first
        /// and the element type in the other two pairs.
        /// </summary>
        private static AField a_relearn_index_arr;
        /// <summary>
        /// The wrapper for the array value. Its default, set in InitData, is the same empty array
        /// object the resetting instance holds.
        /// </summary>
        private WeField o__relearn_index_arr;
        private static AField a_is_skip;
        private WeField o__is_skip;
        private static AField a_one_chord_finish_data;
        private WeField o__one_chord_finish_data;
        private static AField a_skip_time;
        private WeField o__skip_time;
        private static AField a_show_notyet_button;
        private WeField o__show_notyet_button;

        //common0
        public override Dictionary<int, WeField> GetWeFieldDic() {
            // The index map and the name map are filled in the same pass below. A non-empty index
            // map therefore means both are complete, and nothing is rebuilt.
            if(__fieldIndex_fieldDic.Count > 0) {
				// The same dictionary object is returned on every call, so a caller that adds or
				// removes entries changes the map this instance uses for its own lookups and for
				// the setter's error logging.
				return __fieldIndex_fieldDic;
			}

            //common1
            if (a_interact_type == null) {
                // The whole static descriptor block is guarded by a_interact_type alone, so every
                // AField is created together once per process and shared by all instances. A new
                // field must be added inside this block, or it stays null once this guard is
                // false. Arguments as used here: index, name, description, note, three
                // type/base-type pairs, requirement, EMatType.
                a_interact_type = new AField(
                    10,
                    "interact_type",
                    "互动游戏类型id",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e1_必须,
                    EMatType.e0_无ValueObj
                );
                // An optional string, like most string descriptors here. Only the requirement and
                // EMatType arguments vary between descriptors of the same type.
                a_name = new AField(
                    11,
                    "name",
                    "互动游戏名字",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_tipsText_start = new AField(
                    12,
                    "tipsText_start",
                    "提示文字_开始时显示",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // The only descriptor with EMatType.e1_自身_string. Every other descriptor uses
                // e0_无ValueObj except indexProgressShowColor.
                a_tipsMp3Url_start = new AField(
                    13,
                    "tipsMp3Url_start",
                    "提示mp3 url_开始时显示",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e1_自身_string
                );
                // The indexes skip values: there is no 14, 16 to 19, 21, 25 or 27 to 29. Reading
                // such an index returns 0, and writing to it does nothing.
                a_isHasCountDown = new AField(
                    15,
                    "isHasCountDown",
                    "互动开始时,是否有3 2 1 倒计时",
                    "",
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // tipsText_startTime and tipsText_endTime are plain ints. Nothing in this class
                // checks that the end time is after the start time.
                a_tipsText_startTime = new AField(
                    20,
                    "tipsText_startTime",
                    "提示文字_游戏过程中的开始显示时间",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_tipsText_endTime = new AField(
                    22,
                    "tipsText_endTime",
                    "提示文字_游戏过程中的结束显示时间",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_tipsText = new AField(
                    23,
                    "tipsText",
                    "提示文字_游戏过程中的提示",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_tipsText_sub = new AField(
                    24,
                    "tipsText_sub",
                    "提示文字_游戏过程中的二级提示",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_helpVideo_url = new AField(
                    26,
                    "helpVideo_url",
                    "查看示范视频",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_indexProgressShowColor = new AField(
                    30,
                    "indexProgressShowColor",
                    "进度条显示的文字颜色",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e4_空DefaultObj
                );
                // One of three required descriptors (e1_必须), with interact_type and
                // local_fialCount. The rest are optional (e2_可选), except isShowPlayManageClickView
                // and id, which are e10_Ext.
                a_getPastState = new AField(
                    32,
                    "getPastState",
                    "课程完成类型/是否通过",
                    "0=未通过, 1=通过",
                    typeof(EGetPastState),
                    EBaseType.e17_enum,
                    typeof(EGetPastState),
                    EBaseType.e17_enum,
                    typeof(EGetPastState),
                    EBaseType.e17_enum,
                    EFieldWeType.e1_必须,
                    EMatType.e0_无ValueObj
                );
                a_is_reminder_replay = new AField(
                    33,
                    "is_reminder_replay",
                    "互动结束是否在来一次",
                    "",
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // Required, and reset to 0 by InitData. The setter accepts any int, including
                // negative numbers.
                a_local_fialCount = new AField(
                    35,
                    "local_fialCount",
                    "互动通过失败次数",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e1_必须,
                    EMatType.e0_无ValueObj
                );
                a_module_final_audio_url = new AField(
                    37,
                    "module_final_audio_url",
                    "结算页音频",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // Typed as int, so the setter stores any integer, not only the two values named in
                // the description.
                a_is_customization = new AField(
                    38,
                    "is_customization",
                    "课程类型 0=教研 1=AI定制",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_full_ms = new AField(
                    39,
                    "full_ms",
                    "AI定制整首数据 - 各个分段互动根据site_data取不同分段",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_score_id = new AField(
                    40,
                    "score_id",
                    "AI定制 - 曲谱id",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_score_lesson_id = new AField(
                    41,
                    "score_lesson_id",
                    "AI定制 - 曲谱课程id",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_score_name = new AField(
                    42,
                    "score_name",
                    "AI定制 - 曲谱名",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // Indexes jump from 42 to 51 here. The eight string values from 51 to 58 are
                // declared in the single-field region at the bottom of this file, where each
                // attribute repeats the index and description.
                a_chords = new AField(
                    51,
                    "chords",
                    "和弦数组",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_ms = new AField(
                    52,
                    "ms",
                    "ms数据",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_rule = new AField(
                    53,
                    "rule",
                    "引导语音规则数组",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_chords_switch = new AField(
                    54,
                    "chords_switch",
                    "和弦切换数组",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_rs_data = new AField(
                    55,
                    "rs_data",
                    "节奏数据",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_key = new AField(
                    56,
                    "key",
                    "调",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_video_url = new AField(
                    58,
                    "video_url",
                    "视频url",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // Stored as int rather than bool, and it starts at 1 both from the field
                // initializer and from InitData.
                a_mute = new AField(
                    59,
                    "mute",
                    "视频是否静音",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // Declared as an enum in all three type pairs. The note lists 0, 1 and 5, but the
                // setter casts any int without checking it.
                a_video_adapt = new AField(
                    60,
                    "video_adapt",
                    "课内视频适配方式",
                    "0=短边适配█  1=长边适配█ 5=拉伸全屏适配",
                    typeof(EVideoAdapt),
                    EBaseType.e17_enum,
                    typeof(EVideoAdapt),
                    EBaseType.e17_enum,
                    typeof(EVideoAdapt),
                    EBaseType.e17_enum,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_has_notation = new AField(
                    61,
                    "has_notation",
                    "是否隐藏简谱",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // 3300 starts the second index range, which holds 3300, 3326 and 3330. The indexer
                // switches and both maps use the same numbers.
                a_isAuditionPlay = new AField(
                    3300,
                    "isAuditionPlay",
                    "是否试听播放",
                    "",
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // One of the two descriptors marked e10_Ext. The other is id, at 3330.
                a_isShowPlayManageClickView = new AField(
                    3326,
                    "isShowPlayManageClickView",
                    "是否显示播放管理器点击视图",
                    "",
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    EFieldWeType.e10_Ext,
                    EMatType.e0_无ValueObj
                );
                a_id = new AField(
                    3330,
                    "id",
                    "服务器要使用的id",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e10_Ext,
                    EMatType.e0_无ValueObj
                );
                // 6000 starts the third index range, 6000 to 6005, and it runs without gaps.
                a_is_hide = new AField(
                    6000,
                    "is_hide",
                    "AI定制 - 是否隐藏互动",
                    "",
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // Array field: the first pair is the array type int[] with e18_Arr, and the next
                // two pairs give the element type int. Scalar fields repeat the same pair three
                // times.
                a_relearn_index_arr = new AField(
                    6001,
                    "relearn_index_arr",
                    "AI定制 - 是否隐藏互动",
                    "",
                    typeof(int[]),
                    EBaseType.e18_Arr,
                    typeof(int),
                    EBaseType.e6_int,
                    typeof(int),
                    EBaseType.e6_int,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_is_skip = new AField(
                    6002,
                    "is_skip",
                    "AI定制 - 是否显示跳过按钮",
                    "",
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                a_one_chord_finish_data = new AField(
                    6003,
                    "one_chord_finish_data",
                    "AI定制 - 和弦学习进度数据",
                    "",
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    typeof(string),
                    EBaseType.e12_string,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // The only float value. Its setter uses Convert.ToSingle, and the getter returns a
                // boxed float that callers must not unbox as int.
                a_skip_time = new AField(
                    6004,
                    "skip_time",
                    "AI定制 - 跳过显示时间",
                    "",
                    typeof(float),
                    EBaseType.e8_float,
                    typeof(float),
                    EBaseType.e8_float,
                    typeof(float),
                    EBaseType.e8_float,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
                // The last descriptor created inside the a_interact_type guard. A field added
                // after this one still has to go inside the same block.
                a_show_notyet_button = new AField(
                    6005,
                    "show_notyet_button",
                    "AI定制 - 是否显示还不会按钮",
                    "",
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    typeof(bool),
                    EBaseType.e1_bool,
                    EFieldWeType.e2_可选,
                    EMatType.e0_无ValueObj
                );
            }

            //common2
            if(o__interact_type == null) {
                // Wrappers bind this instance to the shared static descriptors. Only
                // o__interact_type is checked, so all wrappers must be created together in this
                // block.
                o__interact_type = new WeField(this, a_interact_type);
                // Every wrapper receives this exact instance. An object made by GetNewObj builds
                // its own wrappers on its first GetWeFieldDic call instead of sharing these.
                o__name = new WeField(this, a_name);
                o__tipsText_start = new WeField(this, a_tipsText_start);
                o__tipsMp3Url_start = new WeField(this, a_tipsMp3Url_start);
                o__isHasCountDown = new WeField(this, a_isHasCountDown);
                o__tipsText_startTime = new WeField(this, a_tipsText_startTime);
                o__tipsText_endTime = new WeField(this, a_tipsText_endTime);
                o__tipsText = new WeField(this, a_tipsText);
                o__tipsText_sub = new WeField(this, a_tipsText_sub);
                o__helpVideo_url = new WeField(this, a_helpVideo_url);
                o__indexProgressShowColor = new WeField(this, a_indexProgressShowColor);
                o__getPastState = new WeField(this, a_getPastState);
                o__is_reminder_replay = new WeField(this, a_is_reminder_replay);
                o__local_fialCount = new WeField(this, a_local_fialCount);
                o__module_final_audio_url = new WeField(this, a_module_final_audio_url);
                o__is_customization = new WeField(this, a_is_customization);
                o__full_ms = new WeField(this, a_full_ms);
                o__score_id = new WeField(this, a_score_id);
                o__score_lesson_id = new WeField(this, a_score_lesson_id);
                o__score_name = new WeField(this, a_score_name);
                o__chords = new WeField(this, a_chords);
                o__ms = new WeField(this, a_ms);
                o__rule = new WeField(this, a_rule);
                o__chords_switch = new WeField(this, a_chords_switch);
                o__rs_data = new WeField(this, a_rs_data);
                o__key = new WeField(this, a_key);
                o__video_url = new WeField(this, a_video_url);
                o__mute = new WeField(this, a_mute);
                o__video_adapt = new WeField(this, a_video_adapt);
                o__has_notation = new WeField(this, a_has_notation);
                o__isAuditionPlay = new WeField(this, a_isAuditionPlay);
                o__isShowPlayManageClickView = new WeField(this, a_isShowPlayManageClickView);
                o__id = new WeField(this, a_id);
                o__is_hide = new WeField(this, a_is_hide);
                // The array value's wrapper, created in the same way as the scalar ones. The
                // array-specific types come only from its AField.
                o__relearn_index_arr = new WeField(this, a_relearn_index_arr);
                o__is_skip = new WeField(this, a_is_skip);
                o__one_chord_finish_data = new WeField(this, a_one_chord_finish_data);
                o__skip_time = new WeField(this, a_skip_time);
                o__show_notyet_button = new WeField(this, a_show_notyet_button);
            }

            //common3
            __fieldIndex_fieldDic[10] = o__interact_type;
            // Each key must equal the index given to the matching AField and the case labels in
            // the indexer getter, setter and GetNewFieldObj. The indexes are sparse (10 to 61,
            // 3300 to 3330, 6000 to 6005), and nothing in this class checks that these lists
            // agree.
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
            __fieldIndex_fieldDic[51] = o__chords;
            __fieldIndex_fieldDic[52] = o__ms;
            __fieldIndex_fieldDic[53] = o__rule;
            __fieldIndex_fieldDic[54] = o__chords_switch;
            __fieldIndex_fieldDic[55] = o__rs_data;
            __fieldIndex_fieldDic[56] = o__key;
            __fieldIndex_fieldDic[58] = o__video_url;
            __fieldIndex_fieldDic[59] = o__mute;
            __fieldIndex_fieldDic[60] = o__video_adapt;
            __fieldIndex_fieldDic[61] = o__has_notation;
            // Keys jump from 61 to 3300, matching the second index range of the descriptors.
            __fieldIndex_fieldDic[3300] = o__isAuditionPlay;
            __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
            __fieldIndex_fieldDic[3330] = o__id;
            // Keys 6000 to 6005 come last, in the same order as the descriptors and the switch
            // cases.
            __fieldIndex_fieldDic[6000] = o__is_hide;
            // The array value is keyed at 6001 like any other value. Only GetNewFieldObj treats
            // this index differently.
            __fieldIndex_fieldDic[6001] = o__relearn_index_arr;
            __fieldIndex_fieldDic[6002] = o__is_skip;
            __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
            __fieldIndex_fieldDic[6004] = o__skip_time;
            __fieldIndex_fieldDic[6005] = o__show_notyet_button;
            // Keys must equal the name string passed to each AField and the member name, character
            // for character.
            __fieldName_fieldDic["interact_type"] = o__interact_type;
            // Name keys are case-sensitive in the default dictionary comparer, so "Name" would not
            // find this entry.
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
            __fieldName_fieldDic["chords"] = o__chords;
            __fieldName_fieldDic["ms"] = o__ms;
            __fieldName_fieldDic["rule"] = o__rule;
            __fieldName_fieldDic["chords_switch"] = o__chords_switch;
            __fieldName_fieldDic["rs_data"] = o__rs_data;
            __fieldName_fieldDic["key"] = o__key;
            __fieldName_fieldDic["video_url"] = o__video_url;
            __fieldName_fieldDic["mute"] = o__mute;
            __fieldName_fieldDic["video_adapt"] = o__video_adapt;
            __fieldName_fieldDic["has_notation"] = o__has_notation;
            __fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
            __fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
            // The key "id" is short and generic, so a name lookup must use exactly this spelling
            // to find the wrapper.
            __fieldName_fieldDic["id"] = o__id;
            __fieldName_fieldDic["is_hide"] = o__is_hide;
            __fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
            __fieldName_fieldDic["is_skip"] = o__is_skip;
            __fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
            __fieldName_fieldDic["skip_time"] = o__skip_time;
            __fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;
            // Only the index map is returned. The name map is filled as a side effect and is
            // reached through __fieldName_fieldDic.
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// Returns nothing and changes only static descriptors. Calling it on any one instance
        /// therefore sets table display for every instance of this type.
        /// </summary>
        public override void GetTableShowData() {
            // The descriptors must exist before tableShow is set on them, hence this call first.
            GetWeFieldDic();
            // Guarded on a_interact_type.tableShow only. Table settings are therefore built once
            // per process and shared by every instance, and all of them must be set inside this
            // block.
            if(a_interact_type.tableShow == null) {
                // All 39 descriptors get identical settings: e3_只显示简单数据 with "0" and "100". To
                // give one field different settings, change its own line in this block.
                a_interact_type.tableShow = new ATableShow(a_interact_type, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_name.tableShow = new ATableShow(a_name, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_tipsText_start.tableShow = new ATableShow(a_tipsText_start, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_tipsText.tableShow = new ATableShow(a_tipsText, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_getPastState.tableShow = new ATableShow(a_getPastState, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_local_fialCount.tableShow = new ATableShow(a_local_fialCount, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_is_customization.tableShow = new ATableShow(a_is_customization, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_full_ms.tableShow = new ATableShow(a_full_ms, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_score_id.tableShow = new ATableShow(a_score_id, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_score_name.tableShow = new ATableShow(a_score_name, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_chords.tableShow = new ATableShow(a_chords, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_ms.tableShow = new ATableShow(a_ms, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_rule.tableShow = new ATableShow(a_rule, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_chords_switch.tableShow = new ATableShow(a_chords_switch, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_rs_data.tableShow = new ATableShow(a_rs_data, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_key.tableShow = new ATableShow(a_key, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_video_url.tableShow = new ATableShow(a_video_url, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_mute.tableShow = new ATableShow(a_mute, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_video_adapt.tableShow = new ATableShow(a_video_adapt, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_has_notation.tableShow = new ATableShow(a_has_notation, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_id.tableShow = new ATableShow(a_id, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_is_hide.tableShow = new ATableShow(a_is_hide, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_is_skip.tableShow = new ATableShow(a_is_skip, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data, EFieldShowType.e3_只显示简单数据, "0", "100");
                a_skip_time.tableShow = new ATableShow(a_skip_time, EFieldShowType.e3_只显示简单数据, "0", "100");
                // The last tableShow assignment. Any descriptor left out of this block keeps a
                // null tableShow, even after the guard above is set.
                a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button, EFieldShowType.e3_只显示简单数据, "0", "100");
            }
        }

        /// <summary>
        /// Generic framework code can read and write any value by number through this indexer
        /// without reflection. The getter, the setter and GetNewFieldObj each have one case per key
        /// in GetWeFieldDic's index map.
        /// </summary>
        public override object this[int fieldIndex] {
            get {
                //common0
                switch(fieldIndex) {
                    // Value-type fields come back boxed, so the caller gets a copy. Strings and
                    // the int array are returned as the same references the fields hold.
                    case 10: return interact_type;
                    // Returns null for an instance fresh from GetNewObj, where the string fields
                    // declared in this file start as null, and "" after InitData.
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
                    // Returns the enum boxed as EGetPastState, not as int. A caller that unboxes
                    // it directly to int gets InvalidCastException.
                    case 32: return getPastState;
                    case 33: return is_reminder_replay;
                    case 35: return local_fialCount;
                    case 37: return module_final_audio_url;
                    case 38: return is_customization;
                    case 39: return full_ms;
                    case 40: return score_id;
                    case 41: return score_lesson_id;
                    case 42: return score_name;
                    case 51: return chords;
                    case 52: return ms;
                    case 53: return rule;
                    case 54: return chords_switch;
                    case 55: return rs_data;
                    case 56: return key;
                    case 58: return video_url;
                    case 59: return mute;
                    // Also boxed as its enum type. Convert.ToInt32 on the result gives the
                    // underlying number.
                    case 60: return video_adapt;
                    case 61: return has_notation;
                    case 3300: return isAuditionPlay;
                    case 3326: return isShowPlayManageClickView;
                    case 3330: return id;
                    case 6000: return is_hide;
                    // Because the array reference is handed out, writing its elements changes this
                    // object's data with no setter call and no logging.
                    case 6001: return relearn_index_arr;
                    case 6002: return is_skip;
                    case 6003: return one_chord_finish_data;
                    // Boxed float. For example, a skip_time of 3 comes back as 3.0f.
                    case 6004: return skip_time;
                    case 6005: return show_notyet_button;
                    // Any index without a case yields a boxed int 0 rather than null. An unknown
                    // index therefore cannot be told apart from an int field holding 0.
                    default: return 0;
                }
            }
            // The setter writes only the plain field. It does not touch the WeField wrappers or
            // the descriptor defaults, which change only through InitData.
            set {
                //common0
                try {
                    // Null input follows Convert's rules: ToString(null) gives "", ToInt32(null)
                    // gives 0, ToBoolean(null) gives false, ToSingle(null) gives 0. A null value
                    // therefore resets the field instead of failing. An index with no case is
                    // ignored and nothing is logged.
                    switch(fieldIndex) {
						case 10:
								// Convert.ToInt32 rounds fractional numbers to even, so 2.5
								// becomes 2 and 3.5 becomes 4. A string like "12" parses. "12.0"
								// or "abc" throws FormatException, which lands in the catch below
								// and leaves the field unchanged.
								interact_type = Convert.ToInt32(value);
						break;
                        case 11:
								// Non-string input is turned into text, so 12 becomes "12" and
								// true becomes "True". Numbers are formatted with the current
								// culture.
								name = Convert.ToString(value);
						break;
                        case 12:
								tipsText_start = Convert.ToString(value);
						break;
                        case 13:
								tipsMp3Url_start = Convert.ToString(value);
						break;
                        case 15:
								// Numbers convert as nonzero = true, so 2 gives true and 0 gives
								// false. Strings must be "True" or "False" in any letter case. A
								// string such as "1" throws FormatException.
								isHasCountDown = Convert.ToBoolean(value);
						break;
                        case 20:
								// A value outside the int range, such as the long 3000000000,
								// throws OverflowException. That is caught below, so
								// tipsText_startTime keeps its old value.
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
								// There is no format check: any string is stored. Null becomes "",
								// not the "888888" reset value.
								indexProgressShowColor = Convert.ToString(value);
						break;
                        case 32:
								// The cast does no range check. Any int becomes an EGetPastState
								// value, including ones no member names.
								getPastState = (EGetPastState)Convert.ToInt32(value);
						break;
                        case 33:
								is_reminder_replay = Convert.ToBoolean(value);
						break;
                        case 35:
								// Accepts any int, so a negative count is stored without
								// complaint.
								local_fialCount = Convert.ToInt32(value);
						break;
                        case 37:
								module_final_audio_url = Convert.ToString(value);
						break;
                        case 38:
								// For example, writing "1" parses to 1, and writing 7 stores 7,
								// although the description names only two values.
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
                        case 51:
								chords = Convert.ToString(value);
						break;
                        case 52:
								ms = Convert.ToString(value);
						break;
                        case 53:
								rule = Convert.ToString(value);
						break;
                        case 54:
								chords_switch = Convert.ToString(value);
						break;
                        case 55:
								rs_data = Convert.ToString(value);
						break;
                        case 56:
								key = Convert.ToString(value);
						break;
                        case 58:
								video_url = Convert.ToString(value);
						break;
                        case 59:
								// Stores any int. The setter does not limit it to 0 or 1.
								mute = Convert.ToInt32(value);
						break;
                        case 60:
								// As with getPastState, any int is accepted, not only the values
								// listed in the descriptor note.
								video_adapt = (EVideoAdapt)Convert.ToInt32(value);
						break;
                        case 61:
								// Same conversion as mute, with no range limit.
								has_notation = Convert.ToInt32(value);
						break;
                        case 3300:
								// Strings must spell true or false. Numbers follow the
								// nonzero-is-true rule described for isHasCountDown.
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
								// Unlike the other cases, conversion here is left to
								// CArray.CopyNewArr rather than Convert. Any exception it throws
								// is caught and logged below like the rest.
								relearn_index_arr = CArray.CopyNewArr<int>(value);
						break;
                        case 6002:
								is_skip = Convert.ToBoolean(value);
						break;
                        case 6003:
								one_chord_finish_data = Convert.ToString(value);
						break;
                        case 6004:
								// Strings parse with the current culture, so "2,5" and "2.5" can
								// give different results on different machines. A double too large
								// for float becomes infinity instead of throwing.
								skip_time = Convert.ToSingle(value);
						break;
                        case 6005:
								show_notyet_button = Convert.ToBoolean(value);
						break;
                    }
                } catch(Exception ex) {
                    // Conversion failures are logged and swallowed, so the caller sees no
                    // exception and the field keeps its previous value. The stack trace is taken
                    // inside the catch, with file information enabled.
                    var st = new StackTrace(true);
                    // If a wrapper is registered for the index, the log names the field. Otherwise
                    // only the raw index is logged.
                    if(__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        // The lookup relies on the index map being filled. On an instance where
                        // GetWeFieldDic has not run yet, the else branch logs the raw index
                        // instead.
                        var aField = __fieldIndex_fieldDic[fieldIndex];
                        // The wrapper object itself is formatted into the message through its
                        // ToString. A null value formats as an empty string.
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", aField, value), ex, st);
                    } else {
                        // Used both for indexes that have no case and for instances whose index
                        // map is still empty.
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
                    }
                }
            }
        }

        /// <summary>
        /// For scalar fields this returns the current value, not a new object; only the array field
        /// allocates. len2 is not used by any case here.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            // Except for 6001, each case returns exactly what the getter returns for the same
            // index.
            switch(fieldIndex) {
                // len1 is ignored for scalar indexes, so any length a caller passes has no effect
                // here.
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
                case 51: return chords;
                case 52: return ms;
                case 53: return rule;
                case 54: return chords_switch;
                case 55: return rs_data;
                case 56: return key;
                case 58: return video_url;
                case 59: return mute;
                case 60: return video_adapt;
                case 61: return has_notation;
                case 3300: return isAuditionPlay;
                case 3326: return isShowPlayManageClickView;
                case 3330: return id;
                case 6000: return is_hide;
                // Allocates a fresh int array of len1 elements. len1 = 0 gives an empty array, and
                // a negative len1 throws OverflowException.
                case 6001: return new int[len1];
                // The value after the array case goes back to returning the current value, boxed
                // as bool.
                case 6002: return is_skip;
                case 6003: return one_chord_finish_data;
                case 6004: return skip_time;
                case 6005: return show_notyet_button;
                // Same fallback as the getter: unknown indexes yield a boxed int 0.
                default: return 0;
            }
        }
        #endregion

        #region 单一字段

        /// <summary>
        /// The index and description in this attribute repeat those of the matching AField in
        /// GetWeFieldDic. They must be changed together, as for every field in this region.
        /// </summary>
        [AField(51, "和弦数组", "", 10)]
        public string chords;

        /// <summary>
        /// The attribute's index and description must match the AField created at 52 in
        /// GetWeFieldDic.
        /// </summary>
        [AField(52, "ms数据", "", 10)]
        public string ms;

        [AField(53, "引导语音规则数组", "", 10)]
        public string rule;

        [AField(54, "和弦切换数组", "", 10)]
        public string chords_switch;

        [AField(55, "节奏数据", "", 10)]
        public string rs_data;

        /// <summary>
        /// A public field named key. The descriptor name and both map keys use the same string
        /// "key".
        /// </summary>
        [AField(56, "调", "", 10)]
        public string key;

        /// <summary>
        /// Starts as null on a new instance and is reset to "" by InitData.
        /// </summary>
        [AField(58, "视频url", "", 10)]
        public string video_url;

        /// <summary>
        /// This initializer and the reset in InitData must agree; both are 1.
        /// </summary>
        [AField(59, "视频是否静音", "", 10)]
        public int mute = 1;

        /// <summary>
        /// No initializer, so a new instance holds the enum's default value until InitData assigns
        /// e0_短边适配. The note text here repeats the descriptor note exactly.
        /// </summary>
        [AField(60, "课内视频适配方式", "0=短边适配█  1=长边适配█ 5=拉伸全屏适配", 10)]
        public EVideoAdapt video_adapt;

        /// <summary>
        /// This initializer and the reset in InitData must agree; both are 1.
        /// </summary>
        [AField(61, "是否隐藏简谱", "", 10)]
        public int has_notation = 1;

		#endregion
    }

}
}
