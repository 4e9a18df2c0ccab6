/*
 * Holds the configuration record for the 1003 interactive game and exposes each of its values to a
 * generic protocol layer by integer index and by name. Field metadata lives in static AField
 * descriptors shared by every instance and built once, on the first GetWeFieldDic call. Each
 * instance wraps those descriptors in its own WeField objects and registers them in two lookup
 * dictionaries. InitData resets every value, then calls GetWeFieldDic before copying the defaults
 * onto the descriptors, so descriptor creation must come before those writes. The integer indexer
 * and GetNewFieldObj route reads, writes and array allocation through switches keyed by the same
 * index numbers used at registration, and ClearData0 reuses InitData to reset a cleared instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSUtils.WeProtoCore;

/// <summary>
/// 1003-KTV歌词
/// 一个简单的游戏
/// </summary>
namespace U3dHotfix.IGames
{
    /// <summary>
    /// 数据基类
    /// </summary>
    [Serializable]
    [AWeProto(1003)]
    public class GSimple1003_InitData : IGInitData
    {
        /// <summary>
        /// Log tag passed to CLog.Ex when the indexer setter fails to convert a value.
        /// </summary>
        private const string _tag = "GSimple1003_InitData";

        /// <summary>
        /// Static cache for GetTitle4, so one ATitle4 serves every instance of this class once it
        /// has been built.
        /// </summary>
        private static ATitle4 _title4;

        #region 字段描述

        /// <summary>
        /// Each value has a pair. The static AField describes the field (index, name, label, types)
        /// and is shared by all instances. The instance WeField binds that description to this
        /// object and is what the two lookup dictionaries hold.
        /// </summary>
        private static AField a_interact_type;
        /// <summary>
        /// Instance wrapper created in GetWeFieldDic. It stays null until that method runs on this
        /// object.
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
        private static AField a_video_url;
        private WeField o__video_url;
        private static AField a_video_url_arr;
        private WeField o__video_url_arr;
        private static AField a_video_subtitle;
        private WeField o__video_subtitle;
        private static AField a_video_adapt;
        private WeField o__video_adapt;
        private static AField a_bg_color;
        private WeField o__bg_color;
        private static AField a_rule;
        private WeField o__rule;
        private static AField a_mute;
        private WeField o__mute;
        private static AField a_isAuditionPlay;
        private WeField o__isAuditionPlay;
        private static AField a_isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;
        private static AField a_id;
        private WeField o__id;
        private static AField a_is_hide;
        private WeField o__is_hide;
        /// <summary>
        /// Descriptor pair for the int array at index 6001, which GetNewFieldObj allocates with a
        /// requested length instead of returning the current value.
        /// </summary>
        private static AField a_relearn_index_arr;
        private WeField o__relearn_index_arr;
        private static AField a_is_skip;
        private WeField o__is_skip;
        private static AField a_one_chord_finish_data;
        private WeField o__one_chord_finish_data;
        /// <summary>
        /// Descriptor pair for skip_time, the one value registered as FLOAT; its setter case uses
        /// Convert.ToSingle.
        /// </summary>
        private static AField a_skip_time;
        private WeField o__skip_time;
        private static AField a_show_notyet_button;
        private WeField o__show_notyet_button;

        #endregion

        #region 表格

        #region 0

        /// <summary>
        /// The first attribute argument (50 here) is the same index used for video_url in
        /// GetWeFieldDic, in the indexer and in GetNewFieldObj. Changing it in one place without
        /// the others splits the lookups.
        /// </summary>
        [AField(50, "视频路径", "", eMatType = EMatType.OUT2, eFieldWeType = EFieldWeType.DEFAULT)]
        public string video_url;

        /// <summary>
        /// An array-typed entry. Its registration lists string[] as the outer type with string as
        /// the element type, and GetNewFieldObj answers index 54 with a fresh array rather than the
        /// stored one.
        /// </summary>
        [AField(54, "视频路径数组", "一个视频播放器,可以播放多段视频", eMatType = EMatType.OUT2)]
        public string[] video_url_arr;

        [AField(60, "视频字幕(可以是*.srt 或者字幕内容)", "", eMatType = EMatType.OUT2, eFieldWeType = EFieldWeType.DEFAULT)]
        public string video_subtitle;

        /// <summary>
        /// Stored as the enum, but written through the indexer by converting the incoming value to
        /// int and casting. Any int is accepted, even one with no named member.
        /// </summary>
        [AField(65, "课内视频适配方式", "0=短边适配█  1=长边适配█ 5=拉伸全屏适配")]
        public EVideoAdapt video_adapt;

        /// <summary>
        /// Carries EMatType.RGB1, the same mat type as indexProgressShowColor; no other field in
        /// this class uses RGB1.
        /// </summary>
        [AField(69, "视频背景颜色", "", eMatType = EMatType.RGB1)]
        public string bg_color;

        [AField(70, "引导语音规则数组", "")]
        public string rule;

        /// <summary>
        /// Kept as an int rather than a bool; the indexer setter converts incoming values with
        /// Convert.ToInt32, and InitData resets it to 0.
        /// </summary>
        [AField(71, "视频是否静音", "", 10)]
        public int mute = 0;

        #endregion		0

        #endregion

        #region 方法

        //不能是构造函数。因为new的时候不会执行构造函数。但是父类会执行InitData();
        public void InitData()
        {
            // Resets every value to its default and then records those defaults on the shared
            // descriptors. It runs again from ClearData0, so clearing an instance gives the same
            // state as a fresh one.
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
            // The only string field given a non-empty default; every other string here starts as
            // "".
            indexProgressShowColor = "888888"; //进度条显示的文字颜色
            getPastState = 0;
            is_reminder_replay = false;
            local_fialCount = 0;
            module_final_audio_url = "";
            is_customization = 0;
            full_ms = "";
            score_id = "";
            score_lesson_id = "";
            score_name = "";

            video_url = "";
            // Starts as an empty array rather than null, so readers of video_url_arr can take its
            // Length without a null check right after reset.
            video_url_arr = new string[0];
            video_subtitle = "";
            // Default adapt mode is the enum member that the AField note lists as 0.
            video_adapt = EVideoAdapt.e0_短边适配;
            bg_color = "";
            rule = "";
            mute = 0;

            isAuditionPlay = false;
            // The only bool field that defaults to true; all other bool fields here reset to
            // false.
            isShowPlayManageClickView = true; //是否显示播放管理器点击视图
            id = "";

            is_hide = 0;
            // Empty int array, not null, matching the string-array reset above.
            relearn_index_arr = new int[] { };
            is_skip = false; //AI定制 - 显示跳过按钮
            one_chord_finish_data = ""; //AI定制 - 和弦学习进度数据
            // skip_time is a float, so the int literal 3 is stored as 3.0f; its descriptor default
            // therefore also holds 3.0f.
            skip_time = 3; //AI定制 - 跳过显示时间
            show_notyet_button = false; //AI定制 - 是否显示还不会按钮

            // Must run before the descriptor writes below. On the first InitData of the process
            // the static a_ fields are still null, and without this call the next line would throw
            // a NullReferenceException.
            GetWeFieldDic();
            // These descriptors are static, so each InitData call on any instance rewrites the
            // shared defaults. The values come from the reset just above, so repeated calls write
            // the same values each time.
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
            a_indexProgressShowColor.__defaultValue = indexProgressShowColor; //进度条显示的文字颜色
            a_getPastState.__defaultValue = getPastState;
            a_is_reminder_replay.__defaultValue = is_reminder_replay;
            a_local_fialCount.__defaultValue = local_fialCount;
            a_module_final_audio_url.__defaultValue = module_final_audio_url;
            a_is_customization.__defaultValue = is_customization;
            a_full_ms.__defaultValue = full_ms;
            a_score_id.__defaultValue = score_id;
            a_score_lesson_id.__defaultValue = score_lesson_id;
            a_score_name.__defaultValue = score_name;
            a_video_url.__defaultValue = video_url;
            a_video_url_arr.__defaultValue = video_url_arr;
            a_video_subtitle.__defaultValue = video_subtitle;
            a_video_adapt.__defaultValue = video_adapt;
            a_bg_color.__defaultValue = bg_color;
            a_rule.__defaultValue = rule;
            a_mute.__defaultValue = mute;
            a_isAuditionPlay.__defaultValue = isAuditionPlay;
            a_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView;
            a_id.__defaultValue = id;
            a_is_hide.__defaultValue = is_hide; //AI定制 - 不显示互动
            a_relearn_index_arr.__defaultValue = relearn_index_arr;
            a_is_skip.__defaultValue = is_skip; //AI定制 - 显示跳过按钮
            a_one_chord_finish_data.__defaultValue = one_chord_finish_data; //AI定制 - 和弦学习进度数据
            a_skip_time.__defaultValue = skip_time; //AI定制 - 跳过显示时间
            a_show_notyet_button.__defaultValue = show_notyet_button; //AI定制 - 是否显示还不会按钮
        }

        //获取所有子数据段
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            // A caller may pass its own dictionary to collect entries across several objects;
            // otherwise a new empty one is created here.
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }

            // No sub-protocol objects are added, so the result is the caller's dictionary
            // unchanged or a new empty one.
            return dic;
        }

        #region 协议需填写内容

        /// <summary>
        /// D协议基类名称
        /// </summary>
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// D协议基类ID:1_类型_定义ID_分类
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }

        /// <summary>
        /// The third component, 1003, repeats the id in the AWeProto attribute on the class;
        /// m__typeId returns this static value, and GetTitle4 splits it back into its four ints.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 1003, 1);

        /// <summary>
        /// Matches the namespace-qualified class name exactly, and is returned by m__typeTag and
        /// passed into the ATitle4 built in GetTitle4.
        /// </summary>
        public static readonly string m__TypeTag = "U3dHotfix.IGames.GSimple1003_InitData";

        public override WeProto GetNewObj()
        {
            // Factory used by the protocol layer to get a blank instance of this exact type. Per
            // the note on InitData, defaults come from the parent's InitData call, not from a
            // constructor.
            return new GSimple1003_InitData();
        }

        /// <summary>
        /// 清除数据的时候执行
        /// </summary>
        protected override void ClearData0()
        {
            // Clearing is a full reset: InitData rewrites every value and the shared descriptor
            // defaults.
            InitData();
        }

        #endregion

        #region WeProto协议的接口方式

        public override ATitle4 GetTitle4()
        {
            // Returns the cached title once built, so only the first caller's arguments ever reach
            // the ATitle4 constructor.
            if (_title4 != null)
            {
                return _title4;
            }

            // Built from the four components of m__typeId, so for this class the ints are 1, 1,
            // 1003, 1, followed by the type tag string.
            _title4 = new ATitle4(this, m__typeId.Int0, m__typeId.Int1, m__typeId.Int2, m__typeId.Int3, m__TypeTag);
            return _title4;
        }

        /// <summary>
        /// 获取数据字段对象列表
        /// </summary>
        /// <returns></returns>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once the index dictionary holds any entry, it is returned as is. A repeated call on
            // the same instance skips descriptor creation, wrapper creation and both registration
            // passes.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }

            // a_interact_type serves as the sentinel for the whole static set. All descriptors are
            // created together here, the first time any instance reaches this point.
            if (a_interact_type == null)
            {
                // Arguments appear to be index, field name, label, note, three type and base-type
                // pairs, the EFieldWeType, and for some fields an EMatType. The index must equal
                // the dictionary key and the switch case used for the same field below.
                a_interact_type = new AField(10, "interact_type", "互动游戏类型id", "",
                    typeof(int), EBaseType.INT, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.DEFAULT);
                a_name = new AField(11, "name", "互动游戏名字", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                // The only descriptor registered with EMatType.OUT1; the video path fields use
                // OUT2.
                a_tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS, EMatType.OUT1);
                a_isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "",
                    typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL,
                    EFieldWeType.GETS);
                a_tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "",
                    typeof(int), EBaseType.INT, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.GETS);
                a_tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "",
                    typeof(int), EBaseType.INT, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.GETS);
                a_tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS, EMatType.RGB1);
                // An enum field: all three type pairs name EGetPastState with EBaseType.ENUM, and
                // the indexer setter reaches it by integer conversion and cast.
                a_getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过",
                    typeof(EGetPastState), EBaseType.ENUM, typeof(EGetPastState), EBaseType.ENUM, typeof(EGetPastState), EBaseType.ENUM,
                    EFieldWeType.DEFAULT);
                a_is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "",
                    typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL,
                    EFieldWeType.GETS);
                a_local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "",
                    typeof(int), EBaseType.INT, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.DEFAULT);
                a_module_final_audio_url =
                    new AField(37, "module_final_audio_url", "结算页音频", "",
                        typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                        EFieldWeType.GETS);
                a_is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "",
                    typeof(int), EBaseType.INT, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.GETS);
                a_full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);

                a_video_url = new AField(50, "video_url", "视频路径", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.DEFAULT, EMatType.OUT2);
                // For an array field the first pair gives the array type (string[], ARRAY) and the
                // next two give the element type (string, STRING). The int array at 6001 follows
                // the same pattern.
                a_video_url_arr = new AField(54, "video_url_arr", "视频路径数组", "一个视频播放器,可以播放多段视频",
                    typeof(string[]), EBaseType.ARRAY, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS, EMatType.OUT2);
                a_video_subtitle = new AField(60, "video_subtitle", "视频字幕(可以是*.srt 或者字幕内容)", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.DEFAULT, EMatType.OUT2);
                a_video_adapt = new AField(65, "video_adapt", "课内视频适配方式", "0=短边适配█  1=长边适配█ 5=拉伸全屏适配",
                    typeof(EVideoAdapt), EBaseType.ENUM, typeof(EVideoAdapt), EBaseType.ENUM, typeof(EVideoAdapt), EBaseType.ENUM,
                    EFieldWeType.GETS);
                a_bg_color = new AField(69, "bg_color", "视频背景颜色", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS, EMatType.RGB1);
                a_rule = new AField(70, "rule", "引导语音规则数组", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS);
                a_mute = new AField(71, "mute", "视频是否静音", "",
                    typeof(int), EBaseType.INT, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.GETS);

                // Indexes jump from 71 to 3300 and later to 6000 to 6005. The switches below write
                // these as hex literals: 0x0CE4 is 3300, 0x0CFE is 3326 and 0x0D02 is 3330.
                a_isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "",
                    typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL,
                    EFieldWeType.GETS);
                // isShowPlayManageClickView and id are the only two fields registered with
                // NOT_SAVE_READ; all others use DEFAULT or GETS.
                a_isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "",
                    typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL,
                    EFieldWeType.NOT_SAVE_READ);
                a_id = new AField(3330, "id", "服务器要使用的id", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.NOT_SAVE_READ);
                a_is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "",
                    typeof(int), EBaseType.INT, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.GETS); //AI定制 - 是否隐藏互动
                a_relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "",
                    typeof(int[]), EBaseType.ARRAY, typeof(int), EBaseType.INT, typeof(int), EBaseType.INT,
                    EFieldWeType.GETS); //未掌握小节的小节阿拉伯数组
                a_is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "",
                    typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL,
                    EFieldWeType.GETS); //AI定制 - 显示跳过按钮
                a_one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "",
                    typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING,
                    EFieldWeType.GETS); //AI定制 - 和弦学习进度数据
                // Registered as FLOAT in all three type pairs; no other field in this class is.
                a_skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "",
                    typeof(float), EBaseType.FLOAT, typeof(float), EBaseType.FLOAT, typeof(float), EBaseType.FLOAT,
                    EFieldWeType.GETS); //AI定制 - 跳过显示时间
                a_show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "",
                    typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL, typeof(bool), EBaseType.BOOL,
                    EFieldWeType.GETS);
            }

            // Wrappers are instance fields, so each object builds its own set once, bound to
            // itself through the this argument. o__interact_type serves as the sentinel for the
            // rest.
            if (o__interact_type == null)
            {
                o__interact_type = new WeField(this, a_interact_type);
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
                o__video_url = new WeField(this, a_video_url);
                o__video_url_arr = new WeField(this, a_video_url_arr);
                o__video_subtitle = new WeField(this, a_video_subtitle);
                o__video_adapt = new WeField(this, a_video_adapt);
                o__bg_color = new WeField(this, a_bg_color);
                o__rule = new WeField(this, a_rule);
                o__mute = new WeField(this, a_mute);
                o__isAuditionPlay = new WeField(this, a_isAuditionPlay);
                o__isShowPlayManageClickView = new WeField(this, a_isShowPlayManageClickView);
                o__id = new WeField(this, a_id);
                o__is_hide = new WeField(this, a_is_hide);
                o__relearn_index_arr = new WeField(this, a_relearn_index_arr);
                o__is_skip = new WeField(this, a_is_skip);
                o__one_chord_finish_data = new WeField(this, a_one_chord_finish_data);
                o__skip_time = new WeField(this, a_skip_time);
                o__show_notyet_button = new WeField(this, a_show_notyet_button);
            }

            // Keys are the descriptor indexes, so looking up 54 yields the video_url_arr wrapper.
            // Duplicate keys would silently replace an earlier entry, because the indexer
            // assignment overwrites instead of throwing.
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
            __fieldIndex_fieldDic[50] = o__video_url;
            __fieldIndex_fieldDic[54] = o__video_url_arr;
            __fieldIndex_fieldDic[60] = o__video_subtitle;
            __fieldIndex_fieldDic[65] = o__video_adapt;
            __fieldIndex_fieldDic[69] = o__bg_color;
            __fieldIndex_fieldDic[70] = o__rule;
            __fieldIndex_fieldDic[71] = o__mute;
            __fieldIndex_fieldDic[3300] = o__isAuditionPlay;
            __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
            __fieldIndex_fieldDic[3330] = o__id;
            __fieldIndex_fieldDic[6000] = o__is_hide;
            __fieldIndex_fieldDic[6001] = o__relearn_index_arr;
            __fieldIndex_fieldDic[6002] = o__is_skip;
            __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
            __fieldIndex_fieldDic[6004] = o__skip_time;
            __fieldIndex_fieldDic[6005] = o__show_notyet_button;

            // The second lookup uses the same strings passed as the descriptor field names, so
            // name and index lookups return the same WeField for a given field.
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
            __fieldName_fieldDic["video_url"] = o__video_url;
            __fieldName_fieldDic["video_url_arr"] = o__video_url_arr;
            __fieldName_fieldDic["video_subtitle"] = o__video_subtitle;
            __fieldName_fieldDic["video_adapt"] = o__video_adapt;
            __fieldName_fieldDic["bg_color"] = o__bg_color;
            __fieldName_fieldDic["rule"] = o__rule;
            __fieldName_fieldDic["mute"] = o__mute;
            __fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
            __fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
            __fieldName_fieldDic["id"] = o__id;
            __fieldName_fieldDic["is_hide"] = o__is_hide;
            __fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
            __fieldName_fieldDic["is_skip"] = o__is_skip;
            __fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
            __fieldName_fieldDic["skip_time"] = o__skip_time;
            __fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;

            // Only the index dictionary is returned; the name dictionary is filled as a side
            // effect and read through the base members.
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// 动态获取编辑工具能显示的字段
        /// </summary>
        public override void GetTableShowData()
        {
            // Ensures the static descriptors exist before their tableShow slots are touched, so
            // this method is safe to call before any InitData.
            GetWeFieldDic();

            // Only a_interact_type is checked. Since all tableShow objects are assigned together
            // in the block below, the check stands for the whole set, and they are built once per
            // process.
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
                a_video_url.tableShow = new ATableShow(a_video_url);
                a_video_url_arr.tableShow = new ATableShow(a_video_url_arr);
                a_video_subtitle.tableShow = new ATableShow(a_video_subtitle);
                a_video_adapt.tableShow = new ATableShow(a_video_adapt);
                a_bg_color.tableShow = new ATableShow(a_bg_color);
                a_rule.tableShow = new ATableShow(a_rule);
                a_mute.tableShow = new ATableShow(a_mute);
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

        /// <summary>
        /// 对数据段的子成员数据进行设置和读取
        /// </summary>
        /// <param name="fieldIndex"></param>
        /// <returns></returns>
        public override object this[int fieldIndex]
        {
            get
            {
                // Returns the live value boxed as object. For the two array fields that is the
                // stored array reference itself, not a new one.
                switch (fieldIndex)
                {
                    case 10: { return interact_type; }
                    case 11: { return name; }
                    case 12: { return tipsText_start; }
                    case 13: { return tipsMp3Url_start; }
                    case 15: { return isHasCountDown; }
                    case 20: { return tipsText_startTime; }
                    case 22: { return tipsText_endTime; }
                    case 23: { return tipsText; }
                    case 24: { return tipsText_sub; }
                    case 26: { return helpVideo_url; }
                    case 30: { return indexProgressShowColor; }
                    case 32: { return getPastState; }
                    case 33: { return is_reminder_replay; }
                    case 35: { return local_fialCount; }
                    case 37: { return module_final_audio_url; }
                    case 38: { return is_customization; }
                    case 39: { return full_ms; }
                    case 40: { return score_id; }
                    case 41: { return score_lesson_id; }
                    case 42: { return score_name; }
                    case 50: { return video_url; }
                    case 54: { return video_url_arr; }
                    case 60: { return video_subtitle; }
                    case 65: { return video_adapt; }
                    case 69: { return bg_color; }
                    case 70: { return rule; }
                    case 71: { return mute; }
                    // Hex form of the 3300, 3326 and 3330 indexes registered in GetWeFieldDic.
                    case 0x0CE4: { return isAuditionPlay; }
                    case 0x0CFE: { return isShowPlayManageClickView; }
                    case 0x0D02: { return id; }
                    // 0x1770 through 0x1775 are 6000 through 6005, the AI-custom fields registered
                    // at those indexes.
                    case 0x1770: { return is_hide; }
                    case 0x1771: { return relearn_index_arr; }
                    case 0x1772: { return is_skip; }
                    case 0x1773: { return one_chord_finish_data; }
                    case 0x1774: { return skip_time; }
                    case 0x1775: { return show_notyet_button; }
                }

                // An index with no case returns a boxed int 0, not null, so a caller cannot tell
                // an unknown index from a real field whose value is 0.
                return 0;
            }
            set
            {
                // Any conversion failure is caught below, so a bad value never propagates to the
                // caller and the target field keeps its previous value.
                try
                {
                    switch (fieldIndex)
                    {
                        // Convert.ToInt32 accepts numbers, numeric strings and null, which gives
                        // 0. For example "12" stores 12, while "abc" throws FormatException, which
                        // the catch logs, leaving interact_type unchanged.
                        case 10: { interact_type = Convert.ToInt32(value); break; }
                        // Convert.ToString turns a null object into an empty string and other
                        // values into their string form, so these string fields receive "" rather
                        // than null for a null input.
                        case 11: { name = Convert.ToString(value); break; }
                        case 12: { tipsText_start = Convert.ToString(value); break; }
                        case 13: { tipsMp3Url_start = Convert.ToString(value); break; }
                        case 15: { isHasCountDown = Convert.ToBoolean(value); break; }
                        case 20: { tipsText_startTime = Convert.ToInt32(value); break; }
                        case 22: { tipsText_endTime = Convert.ToInt32(value); break; }
                        case 23: { tipsText = Convert.ToString(value); break; }
                        case 24: { tipsText_sub = Convert.ToString(value); break; }
                        case 26: { helpVideo_url = Convert.ToString(value); break; }
                        case 30: { indexProgressShowColor = Convert.ToString(value); break; }
                        // The value is converted to int and cast to the enum, with no check that
                        // the number is a defined member; 1 yields the member the descriptor note
                        // lists as 1.
                        case 32: { getPastState = (EGetPastState)Convert.ToInt32(value); break; }
                        case 33: { is_reminder_replay = Convert.ToBoolean(value); break; }
                        case 35: { local_fialCount = Convert.ToInt32(value); break; }
                        case 37: { module_final_audio_url = Convert.ToString(value); break; }
                        case 38: { is_customization = Convert.ToInt32(value); break; }
                        case 39: { full_ms = Convert.ToString(value); break; }
                        case 40: { score_id = Convert.ToString(value); break; }
                        case 41: { score_lesson_id = Convert.ToString(value); break; }
                        case 42: { score_name = Convert.ToString(value); break; }
                        case 50: { video_url = Convert.ToString(value); break; }
                        // Array fields are not assigned directly; the incoming object is passed
                        // through CArray.CopyNewArr with the element type string.
                        case 54: { video_url_arr = CArray.CopyNewArr<string>(value); break; }
                        case 60: { video_subtitle = Convert.ToString(value); break; }
                        case 65: { video_adapt = (EVideoAdapt)Convert.ToInt32(value); break; }
                        case 69: { bg_color = Convert.ToString(value); break; }
                        case 70: { rule = Convert.ToString(value); break; }
                        case 71: { mute = Convert.ToInt32(value); break; }
                        // Same hex indexes as the getter, so reads and writes for 3300, 3326 and
                        // 3330 stay symmetric.
                        case 0x0CE4: { isAuditionPlay = Convert.ToBoolean(value); break; }
                        case 0x0CFE: { isShowPlayManageClickView = Convert.ToBoolean(value); break; }
                        case 0x0D02: { id = Convert.ToString(value); break; }
                        case 0x1770: { is_hide = Convert.ToInt32(value); break; }
                        case 0x1771:
                        {
                            //未掌握小节的小节阿拉伯数组
                            relearn_index_arr = CArray.CopyNewArr<int>(value);
                            break;
                        }
                        case 0x1772:
                        {
                            //AI定制 - 显示跳过按钮
                            is_skip = Convert.ToBoolean(value);
                            break;
                        }
                        case 0x1773:
                        {
                            //AI定制 - 和弦学习进度数据
                            one_chord_finish_data = Convert.ToString(value);
                            break;
                        }
                        case 0x1774:
                        {
                            //AI定制 - 跳过显示时间
                            skip_time = Convert.ToSingle(value);
                            break;
                        }
                        case 0x1775:
                        {
                            //AI定制 - 是否显示还不会按钮
                            show_notyet_button = Convert.ToBoolean(value);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Captured with file info only in the failure path, and passed to CLog.Ex with
                    // the exception and the message.
                    StackTrace m = new StackTrace(true);
                    // If GetWeFieldDic has registered this index, the log names the WeField;
                    // otherwise it falls back to the raw index number.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField f = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, $"设置数据错误......field={f}.....value={value}", ex, m);
                    }
                    else
                    {
                        CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, m);
                    }
                }
            }
        }

        /// <summary>
        /// 获取指定字段索引的对象（不能是null）
        /// </summary>
        /// <param name="fieldIndex"></param>
        /// <param name="len1"></param>
        /// <param name="len2"></param>
        /// <returns></returns>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            // Returns an object suitable for the field at fieldIndex. Scalar fields return their
            // current value, and the two array fields return a new array of length len1, which the
            // protocol layer can then fill.
            switch (fieldIndex)
            {
                case 10: { return interact_type; }
                case 11: { return name; }
                case 12: { return tipsText_start; }
                case 13: { return tipsMp3Url_start; }
                case 15: { return isHasCountDown; }
                case 20: { return tipsText_startTime; }
                case 22: { return tipsText_endTime; }
                case 23: { return tipsText; }
                case 24: { return tipsText_sub; }
                case 26: { return helpVideo_url; }
                case 30: { return indexProgressShowColor; }
                case 32: { return getPastState; }
                case 33: { return is_reminder_replay; }
                case 35: { return local_fialCount; }
                case 37: { return module_final_audio_url; }
                case 38: { return is_customization; }
                case 39: { return full_ms; }
                case 40: { return score_id; }
                case 41: { return score_lesson_id; }
                case 42: { return score_name; }
                case 50: { return video_url; }
                // For example len1 = 3 returns a new string array of three null entries; the
                // stored video_url_arr is not touched.
                case 54: { return new string[len1]; }
                case 60: { return video_subtitle; }
                case 65: { return video_adapt; }
                case 69: { return bg_color; }
                case 70: { return rule; }
                case 71: { return mute; }
                case 0x0CE4: { return isAuditionPlay; }
                case 0x0CFE: { return isShowPlayManageClickView; }
                case 0x0D02: { return id; }
                case 0x1770: { return is_hide; }
                // New int array of len1 zeros for the relearn field at index 6001, for example
                // len1 = 2 gives {0, 0}.
                case 0x1771: { return new int[len1]; }
                case 0x1772: { return is_skip; }
                case 0x1773: { return one_chord_finish_data; }
                case 0x1774: { return skip_time; }
                case 0x1775: { return show_notyet_button; }
            }

            // Unknown indexes return a boxed int 0, the same fallback as the indexer getter.
            return 0;
        }

        #endregion

        #endregion
    }
}
