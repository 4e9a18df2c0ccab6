/*
 * Holds the start-up settings of a rhythm-play game as a WeProto record: 32 typed values, each
 * tied to a fixed integer index, such as 60 for the cursor ratio or 164 for the notation type.
 * Generic code reaches the values through those indexes. GetWeFieldDic lazily builds static AField
 * metadata and per-object WeField wrappers and fills the index and name dictionaries. The int
 * indexer reads values and converts incoming ones, and GetNewFieldObj hands out containers to
 * fill. InitData resets every value and must run GetWeFieldDic before it writes defaults into the
 * metadata. GetSubWeProtoObjDic reports the nested low_speed record.
 */
using System.Collections.Generic;
using CSUtils.WeProtoCore;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// Marked Serializable and tagged with AWeProto. Values live in public fields, plus one private
    /// property at index 141, whose AField attributes give the index, title and description that
    /// GetWeFieldDic repeats by hand. An index added here must appear the same way in
    /// GetWeFieldDic, InitData, both indexer branches and GetNewFieldObj. Otherwise lookups by that
    /// index fall through to the default branches, which return or ignore it.
    /// </summary>
    [System.Serializable]
    [CSUtils.AWeProto]
    public class RhythmPlay_initData : CSUtils.WeProtoCore.WeProto
    {

        /// <summary>
        /// Tag passed to CLog.Ex when the indexer setter catches a conversion failure.
        /// </summary>
        private const string _tag = "RhythmPlay_initData";

        /// <summary>
        /// Filled by GetTitle4 on its first call and then returned for every instance. Because it
        /// is static, the object passed as this at that first call is the one built into it.
        /// </summary>
        private static CSUtils.ATitle4 _title4;
        /// <summary>  
        /// 当前光标偏移占屏幕的比例 从左侧偏移计算  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(float) 0.34f</defaultValue>  
        [CSUtils.AField(60, "当前光标偏移占屏幕的比例", "从左侧偏移计算", 10)]
        public float cursorOffsetScreenRatio = 0.34f;
        /// <summary>
        /// Static metadata for index 60, shared by all instances. GetWeFieldDic creates it once,
        /// InitData writes 0.34f into its default value, and GetTableShowData attaches its
        /// table-show entry. Any use before GetWeFieldDic has run finds it null.
        /// </summary>
        private static CSUtils.AField a_cursorOffsetScreenRatio;
        /// <summary>
        /// Per-object wrapper that pairs this instance with a_cursorOffsetScreenRatio.
        /// GetWeFieldDic tests only this one for null before creating all 32 wrappers, so the whole
        /// group has to be created together.
        /// </summary>
        private CSUtils.WeProtoCore.WeField o__cursorOffsetScreenRatio;
        /// <summary>  
        /// 小球跳动类型 0=光标上方反复运动█ 1=无█ 2=跟随弹跳,绘制跳动曲线,█3=弹跳不绘制跳动曲线  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@EBallJumpType.e00_jump</defaultValue>  
        [CSUtils.AField(90, "小球跳动类型", "0=光标上方反复运动█ 1=无█ 2=跟随弹跳,绘制跳动曲线,█3=弹跳不绘制跳动曲线", 10)]
        public EBallJumpType ball_jump_type = EBallJumpType.e00_jump;
        /// <summary>
        /// Metadata for index 90, with enum in all three type slots. The setter goes through
        /// Convert.ToInt32 and then casts, so a boxed 2 and the string "2" both become
        /// (EBallJumpType)2. Nothing checks that the number is a declared member.
        /// </summary>
        private static CSUtils.AField a_ball_jump_type;
        private CSUtils.WeProtoCore.WeField o__ball_jump_type;
        /// <summary>  
        /// 小球跳动高度比例  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(float) 0.5f</defaultValue>  
        [CSUtils.AField(91, "小球跳动高度比例", "", 10)]
        public float ball_jump_high_ratio = 0.5f;
        /// <summary>
        /// Index 91, a float that defaults to 0.5f. Convert.ToSingle turns a double 0.75 into
        /// 0.75f. It parses a string with the current culture, so "0.75" may read differently from
        /// "0,75" on different machines.
        /// </summary>
        private static CSUtils.AField a_ball_jump_high_ratio;
        private CSUtils.WeProtoCore.WeField o__ball_jump_high_ratio;
        /// <summary>  
        /// 是否显示光标  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(bool) false</defaultValue>  
        [CSUtils.AField(92, "是否显示光标", "", 10)]
        public bool isShowCursorLine = false;
        /// <summary>
        /// Index 92. Booleans are set through Convert.ToBoolean: a number is true when nonzero, and
        /// "True" or "false" parse as text. The string "1" throws FormatException, which the setter
        /// catches and logs, and the field keeps its old value.
        /// </summary>
        private static CSUtils.AField a_isShowCursorLine;
        private CSUtils.WeProtoCore.WeField o__isShowCursorLine;
        /// <summary>  
        /// 节奏错误退回类型  0=向前计算退回4█  1=固定点退回4█ 2=不退回  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@EErrorBackType.e01_fixedBack</defaultValue>  
        [CSUtils.AField(100, "节奏错误退回类型 ", "0=向前计算退回4█  1=固定点退回4█ 2=不退回", 10)]
        public EErrorBackType error_back_type = EErrorBackType.e01_fixedBack;
        /// <summary>
        /// Index 100. The field initializer and InitData both use EErrorBackType.e01_fixedBack, so
        /// a new object and a reset one agree here.
        /// </summary>
        private static CSUtils.AField a_error_back_type;
        private CSUtils.WeProtoCore.WeField o__error_back_type;
        /// <summary>  
        /// 节奏错误退回比率 向前是个4音节,错误率达到多少时开始退回  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(float) 0.4f</defaultValue>  
        [CSUtils.AField(101, "节奏错误退回比率", "向前是个4音节,错误率达到多少时开始退回", 10)]
        public float error_back_ratio = 0.4f;
        /// <summary>
        /// Index 101, 0.4f by default. Nothing in this class clamps it, so values outside 0..1 are
        /// stored unchanged.
        /// </summary>
        private static CSUtils.AField a_error_back_ratio;
        private CSUtils.WeProtoCore.WeField o__error_back_ratio;
        /// <summary>  
        /// 向前错误检查几个小节  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(int) 0</defaultValue>  
        [CSUtils.AField(102, "向前错误检查几个小节", "", 10)]
        public int error_back_bar = 0;
        /// <summary>
        /// Index 102. Convert.ToInt32 rounds fractional input to the nearest integer and breaks
        /// ties toward even, so 2.5 becomes 2 and 3.5 becomes 4. A number beyond the int range
        /// throws OverflowException into the setter's catch.
        /// </summary>
        private static CSUtils.AField a_error_back_bar;
        private CSUtils.WeProtoCore.WeField o__error_back_bar;
        /// <summary>  
        /// 错误退回检查的位置  
        /// </summary>  
        [CSUtils.AField(104, "错误退回检查的位置", "", 10)]
        public int[] errorCheckPosArr;
        /// <summary>
        /// Index 104, described in metadata as an array of int. The field has no initializer, so it
        /// is null until InitData gives it an empty array or the setter assigns one. The setter
        /// takes its value from CSUtils.CArray.CopyNewArr&lt;int&gt;, and GetNewFieldObj hands out
        /// a new int[len1] to fill.
        /// </summary>
        private static CSUtils.AField a_errorCheckPosArr;
        private CSUtils.WeProtoCore.WeField o__errorCheckPosArr;
        /// <summary>  
        /// 是否播放背景音乐  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(bool) true</defaultValue>  
        [CSUtils.AField(110, "是否播放背景音乐", "", 10)]
        public bool is_play_bg_audio = true;
        /// <summary>
        /// Index 110, true by default. It is stored apart from the low-speed background flag at
        /// index 141, so each can be set without touching the other.
        /// </summary>
        private static CSUtils.AField a_is_play_bg_audio;
        private CSUtils.WeProtoCore.WeField o__is_play_bg_audio;
        /// <summary>  
        /// 是否显示小节线  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(bool) true</defaultValue>  
        [CSUtils.AField(112, "是否显示小节线", "", 10)]
        public bool is_show_measure = true;
        /// <summary>
        /// Index 112, true both from the initializer and from InitData.
        /// </summary>
        private static CSUtils.AField a_is_show_measure;
        private CSUtils.WeProtoCore.WeField o__is_show_measure;
        /// <summary>  
        /// 歌词显示类型 0=ktv歌词显示█ 1=beat下方歌词显示█ 2=不显示  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@ELyricsType.e00_ktvShow</defaultValue>  
        [CSUtils.AField(113, "歌词显示类型", "0=ktv歌词显示█ 1=beat下方歌词显示█ 2=不显示", 10)]
        public ELyricsType lyricsType = ELyricsType.e00_ktvShow;
        /// <summary>
        /// Index 113, an enum like indexes 90 and 100. The getter returns it boxed as ELyricsType.
        /// The setter goes through an int conversion, so callers may pass either the enum or its
        /// number.
        /// </summary>
        private static CSUtils.AField a_lyricsType;
        private CSUtils.WeProtoCore.WeField o__lyricsType;
        /// <summary>  
        /// 教学视频Url 视频url  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@""</defaultValue>  
        /// <metaType>2</metaType> 
        [CSUtils.AField(115, "教学视频Url", "视频url", 10, eFieldWeType = CSUtils.EFieldWeType.e2_Bin, eMatType = CSUtils.EMatType.e2_URL)]
        public string guideVideoUrl;
        /// <summary>
        /// Index 115 is the only field whose metadata carries EMatType.e2_URL; both the attribute
        /// and the AField built in GetWeFieldDic state it. The field has no initializer, so it is
        /// null until InitData sets "". In the setter, Convert.ToString of a null value also gives
        /// an empty string, not null.
        /// </summary>
        private static CSUtils.AField a_guideVideoUrl;
        private CSUtils.WeProtoCore.WeField o__guideVideoUrl;
        /// <summary>  
        /// 是否开启节拍器  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(bool) true</defaultValue>  
        [CSUtils.AField(118, "是否开启节拍器", "", 10)]
        public bool isOpenMetronome = true;
        /// <summary>
        /// Index 118, true by default, converted through Convert.ToBoolean like the other flags.
        /// </summary>
        private static CSUtils.AField a_isOpenMetronome;
        private CSUtils.WeProtoCore.WeField o__isOpenMetronome;
        /// <summary>  
        /// 是否显示评分页  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(bool) false</defaultValue>  
        [CSUtils.AField(120, "是否显示评分页", "", 10)]
        public bool is_show_score_page = false;
        /// <summary>
        /// Index 120, false by default from both the initializer and InitData.
        /// </summary>
        private static CSUtils.AField a_is_show_score_page;
        private CSUtils.WeProtoCore.WeField o__is_show_score_page;
        /// <summary>  
        /// 需要区域音频识别的小节  
        /// </summary>  
        [CSUtils.AField(122, "需要区域音频识别的小节", "", 10)]
        public int[] regionRecognizeMeasureArr;
        /// <summary>
        /// Index 122 is handled exactly like index 104: empty array after InitData, value from
        /// CopyNewArr&lt;int&gt; in the setter, and a new int[len1] from GetNewFieldObj.
        /// </summary>
        private static CSUtils.AField a_regionRecognizeMeasureArr;
        private CSUtils.WeProtoCore.WeField o__regionRecognizeMeasureArr;
        /// <summary>
        /// 是否有曲谱试听功能
        /// </summary>
        [CSUtils.AField(124, "是否有曲谱试听功能", "", 10)]
        public bool is_has_audition = false;
        /// <summary>
        /// Index 124, false both from the initializer and from InitData.
        /// </summary>
        private static CSUtils.AField a_is_has_audition;
        private CSUtils.WeProtoCore.WeField o__is_has_audition;
        /// <summary>
        /// 是否点击屏幕识别
        /// </summary>
        [CSUtils.AField(128, "是否点击屏幕识别", "", 10)]
        public bool is_click_screen_recognize = false;
        /// <summary>
        /// Index 128, a boolean flag that defaults to false.
        /// </summary>
        private static CSUtils.AField a_is_click_screen_recognize;
        private CSUtils.WeProtoCore.WeField o__is_click_screen_recognize;
        /// <summary>
        /// 曲谱是否计算歌词长度
        /// </summary>
        [CSUtils.AField(130, "曲谱是否计算歌词长度", "", 10)]
        public bool is_calc_lyrics_len = false;
        /// <summary>
        /// Index 130, a boolean flag that defaults to false.
        /// </summary>
        private static CSUtils.AField a_is_calc_lyrics_len;
        private CSUtils.WeProtoCore.WeField o__is_calc_lyrics_len;
        /// <summary>  
        /// bgt数据头部空小节数量  
        /// </summary>  
        /// <remarks> 使用自定义默认值 ; </remarks>  
        /// <defaultValue>@(int) 0</defaultValue>  
        [CSUtils.AField(134, "bgt数据头部空小节数量", "", 10)]
        public int head_empty_measure_num = 0;
        /// <summary>
        /// Index 134, an int that defaults to 0. Input goes through Convert.ToInt32, so it follows
        /// the same rounding and overflow rules as index 102.
        /// </summary>
        private static CSUtils.AField a_head_empty_measure_num;
        private CSUtils.WeProtoCore.WeField o__head_empty_measure_num;
        /// <summary>  
        /// 错误回退低速模式  
        /// </summary>  
        [CSUtils.AField(140, "错误回退低速模式", "", 10)]
        public GRhythmLowSpeedData low_speed = new GRhythmLowSpeedData();
        /// <summary>
        /// Index 140 is the only field typed as a nested record (EBaseType.e21_procotproTag). The
        /// initializer, InitData and GetNewFieldObj each create a new GRhythmLowSpeedData. The
        /// setter casts directly: a value of another type throws InvalidCastException, which is
        /// caught and logged. A null value is accepted and stored, after which GetSubWeProtoObjDic
        /// adds nothing for it.
        /// </summary>
        private static CSUtils.AField a_low_speed;
        private CSUtils.WeProtoCore.WeField o__low_speed;
        /// <summary>  
        /// 低速是否播放背景音乐  
        /// </summary>  
        [CSUtils.AField(141, "错误回退低速模式.低速是否播放背景音乐", "", 10)]
        private bool accompany_underspeed { get => lowSpeedIsPlayBgAudio; set { lowSpeedIsPlayBgAudio = value; } }
        /// <summary>
        /// Public read side of index 141. Its setter is private, so it changes only inside this
        /// class. InitData and the indexer write it through the private accompany_underspeed
        /// property, and the AField attribute sits on that property, not here.
        /// </summary>
        public bool lowSpeedIsPlayBgAudio { get; private set; }
        /// <summary>
        /// Metadata for index 141 is named after the private property. The name dictionary uses the
        /// key "accompany_underspeed", so a name lookup for lowSpeedIsPlayBgAudio finds no entry.
        /// </summary>
        private static CSUtils.AField a_accompany_underspeed;
        private CSUtils.WeProtoCore.WeField o__accompany_underspeed;
        /// <summary>
        /// 分段得分语音
        /// </summary>
        [CSUtils.AField(143, "分段得分语音", "", 10)]
        public string[] score_voice;
        /// <summary>
        /// Index 143, a string array. It resets to an empty array, and GetNewFieldObj gives new
        /// string[len1] whose slots are null until filled.
        /// </summary>
        private static CSUtils.AField a_score_voice;
        private CSUtils.WeProtoCore.WeField o__score_voice;
        /// <summary>
        /// 分段得分语音分界线
        /// </summary>
        [CSUtils.AField(144, "分段得分语音分界线", "", 10)]
        public float[] score_voice_dividing;
        /// <summary>
        /// Index 144, a float array with the same array handling, using CopyNewArr&lt;float&gt; in
        /// the setter.
        /// </summary>
        private static CSUtils.AField a_score_voice_dividing;
        private CSUtils.WeProtoCore.WeField o__score_voice_dividing;
        /// <summary>
        /// 视频某时间跳转到特定的小节
        /// </summary> 
        [CSUtils.AField(151, "视频某时间跳转到特定的小节", "", 10)]
        public string duration_skip_index;
        /// <summary>
        /// Index 151. The string is stored as given; this class does no parsing of it.
        /// </summary>
        private static CSUtils.AField a_duration_skip_index;
        private CSUtils.WeProtoCore.WeField o__duration_skip_index;
        /// <summary>
        /// 视频某时间开始播放某些小节
        /// </summary>
        [CSUtils.AField(152, "视频某时间开始播放某些小节", "", 10)]
        public string duration_play_index;
        /// <summary>
        /// Index 152, a plain string like index 151. It resets to "" and is returned as is by
        /// GetNewFieldObj.
        /// </summary>
        private static CSUtils.AField a_duration_play_index;
        private CSUtils.WeProtoCore.WeField o__duration_play_index;
        /// <summary>
        /// 视频某时间跳转特定小节并高亮小节
        /// </summary> 
        [CSUtils.AField(153, "视频某时间跳转特定小节并高亮小节", "", 10)]
        public string duration_highlight_index;
        /// <summary>
        /// Index 153, a plain string handled the same way as indexes 151 and 152.
        /// </summary>
        private static CSUtils.AField a_duration_highlight_index;
        private CSUtils.WeProtoCore.WeField o__duration_highlight_index;
        /// <summary>
        /// 分段得分语音2
        /// </summary>
        [CSUtils.AField(154, "分段得分语音2", "", 10)]
        public string[][] score_voice2;

        /// <summary>
        /// Index 154, the only jagged array (e19_arrayarray with string elements). InitData sets
        /// new string[0][], and the setter uses CopyNewArrArr&lt;string&gt;. GetNewFieldObj with
        /// len1 = 3 returns three null rows that the caller must fill.
        /// </summary>
        private static CSUtils.AField a_score_voice2;
        private CSUtils.WeProtoCore.WeField o__score_voice2;
        /// <summary>
        /// 分段得分跳过语音
        /// </summary>
        [CSUtils.AField(155, "分段得分跳过语音", "", 10)]
        public string[] score_skip_voice;
        /// <summary>
        /// Index 155, a string array treated like index 143.
        /// </summary>
        private static CSUtils.AField a_score_skip_voice;
        private CSUtils.WeProtoCore.WeField o__score_skip_voice;
        /// <summary>
        /// 是否显示休止符
        /// </summary>
        [CSUtils.AField(161, "是否显示休止符", "", 10)]
        public bool is_show_empty = true;
        /// <summary>
        /// Index 161, true by default.
        /// </summary>
        private static CSUtils.AField a_is_show_empty;
        private CSUtils.WeProtoCore.WeField o__is_show_empty;
        /// <summary>
        /// 是否显示小键盘
        /// </summary>
        [CSUtils.AField(162, "是否显示小键盘", "", 10)]
        public bool is_show_keyboard = true;
        /// <summary>
        /// Index 162, true by default. It is stored separately from index 163, so both flags can be
        /// true at once.
        /// </summary>
        private static CSUtils.AField a_is_show_keyboard;
        private CSUtils.WeProtoCore.WeField o__is_show_keyboard;
        /// <summary>
        /// 大键盘
        /// </summary>
        [CSUtils.AField(163, "是否显示大键盘", "", 10)]
        public bool is_show_keyboard_big = false;
        /// <summary>
        /// Index 163, false by default.
        /// </summary>
        private static CSUtils.AField a_is_show_keyboard_big;
        private CSUtils.WeProtoCore.WeField o__is_show_keyboard_big;
        /// <summary>
        /// 简谱记谱类型 0=首调 1=固定调
        /// </summary>
        [CSUtils.AField(164, "简谱记谱类型 0=首调 1=固定调", "", 10)]
        public int notation_type = 1;
        /// <summary>
        /// Index 164. The field initializer gives 1, while InitData assigns 0 and records 0 as the
        /// default in a_notation_type. A newly constructed object therefore reads 1 until InitData
        /// or ClearData0 runs.
        /// </summary>
        private static CSUtils.AField a_notation_type;
        private CSUtils.WeProtoCore.WeField o__notation_type;

#region WeProto复写
        /// <summary>
        /// Both identity overrides return the static values below, so every instance reports the
        /// same type id and tag.
        /// </summary>
        public override CSUtils.CInt4 m__typeId => m__TypeId;
        /// <summary>
        /// All four parts are -1, the same values passed to ATitle4 in GetTitle4.
        /// </summary>
        public static readonly CSUtils.CInt4 m__TypeId = CSUtils.CInt4.Get(-1, -1, -1, -1);
        public override string m__typeTag => m__TypeTag;
        /// <summary>
        /// Written out as a literal equal to typeof(RhythmPlay_initData).FullName, which GetTitle4
        /// computes at runtime. Renaming the class or namespace changes the computed name but not
        /// this literal.
        /// </summary>
        public static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1014.RhythmPlay_initData";

        /// <summary>
        /// Returns a new instance through the parameterless constructor. The new object carries
        /// only the field initializers, not InitData's values; for example, notation_type is 1.
        /// </summary>
        public override CSUtils.WeProtoCore.WeProto GetNewObj()
        {
            return new RhythmPlay_initData();
        }

        /// <summary>
        /// Clearing this record means resetting it to InitData's defaults, not to zeros and nulls:
        /// arrays become empty, strings become "", and low_speed becomes a new object.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Works in two passes. First, every value is set to its default. Then GetWeFieldDic makes
        /// sure the static metadata exists, and each a_ entry's default value is copied from the
        /// field just assigned. On the first call in a run the a_ fields are still null before
        /// GetWeFieldDic, so writing defaults earlier would throw NullReferenceException. Because
        /// the metadata is static, every call rewrites defaults that all instances share.
        /// </summary>
        public void InitData()
        {
            cursorOffsetScreenRatio = 0.34f;
            ball_jump_type = EBallJumpType.e00_jump;
            ball_jump_high_ratio = 0.5f;
            isShowCursorLine = false;
            error_back_type = EErrorBackType.e01_fixedBack;
            error_back_ratio = 0.4f;
            error_back_bar = 0;
            // Arrays reset to empty rather than null, so a reset record never holds null in its
            // array fields.
            errorCheckPosArr = new int[] { };
            is_play_bg_audio = true;
            is_show_measure = true;
            lyricsType = ELyricsType.e00_ktvShow;
            // Empty string, not null, for the same reason; the same applies to the three duration
            // strings below.
            guideVideoUrl = "";
            isOpenMetronome = true;
            is_show_score_page = false;
            regionRecognizeMeasureArr = new int[] { };
            is_has_audition = false;
            is_click_screen_recognize = false;
            is_calc_lyrics_len = false;
            head_empty_measure_num = 0;
            // A new nested object on each reset, so the previous low_speed object is no longer
            // referenced from this record.
            low_speed = new GRhythmLowSpeedData();

            // Goes through the private property, which writes lowSpeedIsPlayBgAudio.
            accompany_underspeed = false;
            score_voice = new string[] { };
            score_voice_dividing = new float[] { };
            duration_skip_index = "";
            duration_play_index = "";
            duration_highlight_index = "";
            // A jagged array with zero rows.
            score_voice2 = new string[0][];
            score_skip_voice = new string[] { };
            is_show_empty = true;
            is_show_keyboard = true;
            is_show_keyboard_big = false;
            notation_type = 0;
            // Must come before the default writes below: it creates the static a_ metadata on
            // first use and returns at once after that.
            GetWeFieldDic();
            // Each default is read back from the field just set, so the metadata defaults equal
            // what InitData assigned. For arrays and low_speed, the value passed is the object
            // this instance now holds.
            a_cursorOffsetScreenRatio.__defaultValue = cursorOffsetScreenRatio;
            a_ball_jump_type.__defaultValue = ball_jump_type;
            a_ball_jump_high_ratio.__defaultValue = ball_jump_high_ratio;
            a_isShowCursorLine.__defaultValue = isShowCursorLine;
            a_error_back_type.__defaultValue = error_back_type;
            a_error_back_ratio.__defaultValue = error_back_ratio;
            a_error_back_bar.__defaultValue = error_back_bar;
            a_errorCheckPosArr.__defaultValue = errorCheckPosArr;
            a_is_play_bg_audio.__defaultValue = is_play_bg_audio;
            a_is_show_measure.__defaultValue = is_show_measure;
            a_lyricsType.__defaultValue = lyricsType;
            a_guideVideoUrl.__defaultValue = guideVideoUrl;
            a_isOpenMetronome.__defaultValue = isOpenMetronome;
            a_is_show_score_page.__defaultValue = is_show_score_page;
            a_regionRecognizeMeasureArr.__defaultValue = regionRecognizeMeasureArr;
            a_is_has_audition.__defaultValue = is_has_audition;
            a_is_click_screen_recognize.__defaultValue = is_click_screen_recognize;
            a_is_calc_lyrics_len.__defaultValue = is_calc_lyrics_len;
            a_head_empty_measure_num.__defaultValue = head_empty_measure_num;
            a_low_speed.__defaultValue = low_speed;

            // The default for index 141 is read through the property, which means from
            // lowSpeedIsPlayBgAudio.
            a_accompany_underspeed.__defaultValue = accompany_underspeed;
            a_score_voice.__defaultValue = score_voice;
            a_score_voice_dividing.__defaultValue = score_voice_dividing;
            a_duration_skip_index.__defaultValue = duration_skip_index;
            a_duration_play_index.__defaultValue = duration_play_index;
            a_duration_highlight_index.__defaultValue = duration_highlight_index;
            a_score_voice2.__defaultValue = score_voice2;
            a_score_skip_voice.__defaultValue = score_skip_voice;
            a_is_show_empty.__defaultValue = is_show_empty;
            a_is_show_keyboard.__defaultValue = is_show_keyboard;
            a_is_show_keyboard_big.__defaultValue = is_show_keyboard_big;
            a_notation_type.__defaultValue = notation_type;
        }


        /// <summary>
        /// Collects the nested WeProto objects reachable from this record into one dictionary,
        /// creating it when the caller passes null. low_speed is added with value 1 and then asked
        /// to add its own nested objects to the same dictionary, so one call gathers the whole
        /// tree. A null low_speed adds nothing, and the dictionary is still returned, possibly
        /// empty. The indexer assignment overwrites an existing key instead of throwing, so an
        /// object already present stays listed once.
        /// </summary>
        public override Dictionary<CSUtils.WeProtoCore.WeProto, int> GetSubWeProtoObjDic(Dictionary<CSUtils.WeProtoCore.WeProto, int> dic = null)
        {
            if (dic == null)
            {
                dic = new Dictionary<CSUtils.WeProtoCore.WeProto, int>();
            }

            if (low_speed != null)
            {
                dic[low_speed] = 1;
                // Passing dic down lets the nested record add to this same dictionary instead of
                // building a separate one.
                low_speed.GetSubWeProtoObjDic(dic);
            }

            return dic;
        }


        /// <summary>
        /// Lazy static cache. The first call builds the ATitle4 with this instance and the full
        /// type name, and every later call from any instance returns that same object.
        /// </summary>
        public override CSUtils.ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;
            _title4 = new CSUtils.ATitle4(this, -1, -1, -1, -1,
                                          typeof(RhythmPlay_initData).FullName,
                                          null, null, "", 1, CSUtils.EFileType.e0_manual);
            return _title4;
        }


        /// <summary>
        /// Returns the index-to-WeField dictionary and builds it on the first call, in three
        /// stages. First the static AField metadata, once per run, guarded by
        /// a_cursorOffsetScreenRatio. Then the per-object WeField wrappers, once per instance,
        /// guarded by o__cursorOffsetScreenRatio. Finally each wrapper is registered under its
        /// index and under its name.
        /// </summary>
        public override Dictionary<int, CSUtils.WeProtoCore.WeField> GetWeFieldDic()
        {
            // The early return tests only Count > 0, so if any entry is already present all three
            // stages are skipped; after a full run, later calls cost only this check.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;
            // Only the first field is tested. All 32 AField objects are created in this one block,
            // so they are either all null or all set.
            if (a_cursorOffsetScreenRatio == null)
            {
                // The arguments repeat the field's attribute (index, name, title, description) and
                // then give three type and base-type pairs. For scalars all three pairs are the
                // same. For arrays the first pair is the array type and the other two the element
                // type, as at index 104: int[] with e18_array, then int with e06_int twice.
                a_cursorOffsetScreenRatio = new CSUtils.AField(60, "cursorOffsetScreenRatio", "当前光标偏移占屏幕的比例", "从左侧偏移计算", typeof(float), CSUtils.EBaseType.e08_float, typeof(float), CSUtils.EBaseType.e08_float, typeof(float), CSUtils.EBaseType.e08_float, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_ball_jump_type = new CSUtils.AField(90, "ball_jump_type", "小球跳动类型", "0=光标上方反复运动█ 1=无█ 2=跟随弹跳,绘制跳动曲线,█3=弹跳不绘制跳动曲线", typeof(EBallJumpType), CSUtils.EBaseType.e17_enum, typeof(EBallJumpType), CSUtils.EBaseType.e17_enum, typeof(EBallJumpType), CSUtils.EBaseType.e17_enum, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_ball_jump_high_ratio = new CSUtils.AField(91, "ball_jump_high_ratio", "小球跳动高度比例", "", typeof(float), CSUtils.EBaseType.e08_float, typeof(float), CSUtils.EBaseType.e08_float, typeof(float), CSUtils.EBaseType.e08_float, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_isShowCursorLine = new CSUtils.AField(92, "isShowCursorLine", "是否显示光标", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_error_back_type = new CSUtils.AField(100, "error_back_type", "节奏错误退回类型 ", "0=向前计算退回4█  1=固定点退回4█ 2=不退回", typeof(EErrorBackType), CSUtils.EBaseType.e17_enum, typeof(EErrorBackType), CSUtils.EBaseType.e17_enum, typeof(EErrorBackType), CSUtils.EBaseType.e17_enum, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_error_back_ratio = new CSUtils.AField(101, "error_back_ratio", "节奏错误退回比率", "向前是个4音节,错误率达到多少时开始退回", typeof(float), CSUtils.EBaseType.e08_float, typeof(float), CSUtils.EBaseType.e08_float, typeof(float), CSUtils.EBaseType.e08_float, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_error_back_bar = new CSUtils.AField(102, "error_back_bar", "向前错误检查几个小节", "", typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_errorCheckPosArr = new CSUtils.AField(104, "errorCheckPosArr", "错误退回检查的位置", "", typeof(int[]), CSUtils.EBaseType.e18_array, typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_play_bg_audio = new CSUtils.AField(110, "is_play_bg_audio", "是否播放背景音乐", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_show_measure = new CSUtils.AField(112, "is_show_measure", "是否显示小节线", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_lyricsType = new CSUtils.AField(113, "lyricsType", "歌词显示类型", "0=ktv歌词显示█ 1=beat下方歌词显示█ 2=不显示", typeof(ELyricsType), CSUtils.EBaseType.e17_enum, typeof(ELyricsType), CSUtils.EBaseType.e17_enum, typeof(ELyricsType), CSUtils.EBaseType.e17_enum, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                // The only entry with EMatType.e2_URL; every other entry uses e0_Unknown.
                a_guideVideoUrl = new CSUtils.AField(115, "guideVideoUrl", "教学视频Url", "视频url", typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e2_URL);
                a_isOpenMetronome = new CSUtils.AField(118, "isOpenMetronome", "是否开启节拍器", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_show_score_page = new CSUtils.AField(120, "is_show_score_page", "是否显示评分页", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_regionRecognizeMeasureArr = new CSUtils.AField(122, "regionRecognizeMeasureArr", "需要区域音频识别的小节", "", typeof(int[]), CSUtils.EBaseType.e18_array, typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_has_audition = new CSUtils.AField(124, "is_has_audition", "是否有曲谱试听功能", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_click_screen_recognize = new CSUtils.AField(128, "is_click_screen_recognize", "是否点击屏幕识别", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_calc_lyrics_len = new CSUtils.AField(130, "is_calc_lyrics_len", "曲谱是否计算歌词长度", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_head_empty_measure_num = new CSUtils.AField(134, "head_empty_measure_num", "bgt数据头部空小节数量", "", typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                // The nested record's type fills all three slots, with e21_procotproTag as its
                // base type.
                a_low_speed = new CSUtils.AField(140, "low_speed", "错误回退低速模式", "", typeof(GRhythmLowSpeedData), CSUtils.EBaseType.e21_procotproTag, typeof(GRhythmLowSpeedData), CSUtils.EBaseType.e21_procotproTag, typeof(GRhythmLowSpeedData), CSUtils.EBaseType.e21_procotproTag, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                // Named after the private property, and that name is the key the name dictionary
                // uses below.
                a_accompany_underspeed = new CSUtils.AField(141, "accompany_underspeed", "错误回退低速模式.低速是否播放背景音乐", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_score_voice = new CSUtils.AField(143, "score_voice", "分段得分语音", "", typeof(string[]), CSUtils.EBaseType.e18_array, typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_score_voice_dividing = new CSUtils.AField(144, "score_voice_dividing", "分段得分语音分界线", "", typeof(float[]), CSUtils.EBaseType.e18_array, typeof(float), CSUtils.EBaseType.e08_float, typeof(float), CSUtils.EBaseType.e08_float, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_duration_skip_index = new CSUtils.AField(151, "duration_skip_index", "视频某时间跳转到特定的小节", "", typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_duration_play_index = new CSUtils.AField(152, "duration_play_index", "视频某时间开始播放某些小节", "", typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_duration_highlight_index = new CSUtils.AField(153, "duration_highlight_index", "视频某时间跳转特定小节并高亮小节", "", typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                // The outer type is string[][] with e19_arrayarray, and string fills the two
                // element slots.
                a_score_voice2 = new CSUtils.AField(154, "score_voice2", "分段得分语音2", "", typeof(string[][]), CSUtils.EBaseType.e19_arrayarray, typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_score_skip_voice = new CSUtils.AField(155, "score_skip_voice", "分段得分跳过语音", "", typeof(string[]), CSUtils.EBaseType.e18_array, typeof(string), CSUtils.EBaseType.e12_string, typeof(string), CSUtils.EBaseType.e12_string, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_show_empty = new CSUtils.AField(161, "is_show_empty", "是否显示休止符", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_show_keyboard = new CSUtils.AField(162, "is_show_keyboard", "是否显示小键盘", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_is_show_keyboard_big = new CSUtils.AField(163, "is_show_keyboard_big", "是否显示大键盘", "", typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, typeof(bool), CSUtils.EBaseType.e01_bool, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);
                a_notation_type = new CSUtils.AField(164, "notation_type", "简谱记谱类型 0=首调 1=固定调", "", typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, typeof(int), CSUtils.EBaseType.e06_int, CSUtils.EFieldWeType.e2_Bin, CSUtils.EMatType.e0_Unknown);

            }
            // Wrappers are per instance because each one binds this object to the shared metadata.
            // They are built once per instance and reused by later calls.
            if (o__cursorOffsetScreenRatio == null)
            {
                o__cursorOffsetScreenRatio = new CSUtils.WeProtoCore.WeField(this, a_cursorOffsetScreenRatio);
                o__ball_jump_type = new CSUtils.WeProtoCore.WeField(this, a_ball_jump_type);
                o__ball_jump_high_ratio = new CSUtils.WeProtoCore.WeField(this, a_ball_jump_high_ratio);
                o__isShowCursorLine = new CSUtils.WeProtoCore.WeField(this, a_isShowCursorLine);
                o__error_back_type = new CSUtils.WeProtoCore.WeField(this, a_error_back_type);
                o__error_back_ratio = new CSUtils.WeProtoCore.WeField(this, a_error_back_ratio);
                o__error_back_bar = new CSUtils.WeProtoCore.WeField(this, a_error_back_bar);
                o__errorCheckPosArr = new CSUtils.WeProtoCore.WeField(this, a_errorCheckPosArr);
                o__is_play_bg_audio = new CSUtils.WeProtoCore.WeField(this, a_is_play_bg_audio);
                o__is_show_measure = new CSUtils.WeProtoCore.WeField(this, a_is_show_measure);
                o__lyricsType = new CSUtils.WeProtoCore.WeField(this, a_lyricsType);
                o__guideVideoUrl = new CSUtils.WeProtoCore.WeField(this, a_guideVideoUrl);
                o__isOpenMetronome = new CSUtils.WeProtoCore.WeField(this, a_isOpenMetronome);
                o__is_show_score_page = new CSUtils.WeProtoCore.WeField(this, a_is_show_score_page);
                o__regionRecognizeMeasureArr = new CSUtils.WeProtoCore.WeField(this, a_regionRecognizeMeasureArr);
                o__is_has_audition = new CSUtils.WeProtoCore.WeField(this, a_is_has_audition);
                o__is_click_screen_recognize = new CSUtils.WeProtoCore.WeField(this, a_is_click_screen_recognize);
                o__is_calc_lyrics_len = new CSUtils.WeProtoCore.WeField(this, a_is_calc_lyrics_len);
                o__head_empty_measure_num = new CSUtils.WeProtoCore.WeField(this, a_head_empty_measure_num);
                o__low_speed = new CSUtils.WeProtoCore.WeField(this, a_low_speed);

                o__accompany_underspeed = new CSUtils.WeProtoCore.WeField(this, a_accompany_underspeed);
                o__score_voice = new CSUtils.WeProtoCore.WeField(this, a_score_voice);
                o__score_voice_dividing = new CSUtils.WeProtoCore.WeField(this, a_score_voice_dividing);
                o__duration_skip_index = new CSUtils.WeProtoCore.WeField(this, a_duration_skip_index);
                o__duration_play_index = new CSUtils.WeProtoCore.WeField(this, a_duration_play_index);
                o__duration_highlight_index = new CSUtils.WeProtoCore.WeField(this, a_duration_highlight_index);
                o__score_voice2 = new CSUtils.WeProtoCore.WeField(this, a_score_voice2);
                o__score_skip_voice = new CSUtils.WeProtoCore.WeField(this, a_score_skip_voice);
                o__is_show_empty = new CSUtils.WeProtoCore.WeField(this, a_is_show_empty);
                o__is_show_keyboard = new CSUtils.WeProtoCore.WeField(this, a_is_show_keyboard);
                o__is_show_keyboard_big = new CSUtils.WeProtoCore.WeField(this, a_is_show_keyboard_big);
                o__notation_type = new CSUtils.WeProtoCore.WeField(this, a_notation_type);
            }
            // Keys must equal the AField index of the wrapped field and the case labels in the
            // indexer and GetNewFieldObj; for example, 60 here matches case 60 in both switches.
            // The setter's catch also uses this dictionary to name the failing field.
            __fieldIndex_fieldDic[60] = o__cursorOffsetScreenRatio;
            __fieldIndex_fieldDic[90] = o__ball_jump_type;
            __fieldIndex_fieldDic[91] = o__ball_jump_high_ratio;
            __fieldIndex_fieldDic[92] = o__isShowCursorLine;
            __fieldIndex_fieldDic[100] = o__error_back_type;
            __fieldIndex_fieldDic[101] = o__error_back_ratio;
            __fieldIndex_fieldDic[102] = o__error_back_bar;
            __fieldIndex_fieldDic[104] = o__errorCheckPosArr;
            __fieldIndex_fieldDic[110] = o__is_play_bg_audio;
            __fieldIndex_fieldDic[112] = o__is_show_measure;
            __fieldIndex_fieldDic[113] = o__lyricsType;
            __fieldIndex_fieldDic[115] = o__guideVideoUrl;
            __fieldIndex_fieldDic[118] = o__isOpenMetronome;
            __fieldIndex_fieldDic[120] = o__is_show_score_page;
            __fieldIndex_fieldDic[122] = o__regionRecognizeMeasureArr;
            __fieldIndex_fieldDic[124] = o__is_has_audition;
            __fieldIndex_fieldDic[128] = o__is_click_screen_recognize;
            __fieldIndex_fieldDic[130] = o__is_calc_lyrics_len;
            __fieldIndex_fieldDic[134] = o__head_empty_measure_num;
            __fieldIndex_fieldDic[140] = o__low_speed;
            __fieldIndex_fieldDic[141] = o__accompany_underspeed;
            __fieldIndex_fieldDic[143] = o__score_voice;
            __fieldIndex_fieldDic[144] = o__score_voice_dividing;
            __fieldIndex_fieldDic[151] = o__duration_skip_index;
            __fieldIndex_fieldDic[152] = o__duration_play_index;
            __fieldIndex_fieldDic[153] = o__duration_highlight_index;
            __fieldIndex_fieldDic[154] = o__score_voice2;
            __fieldIndex_fieldDic[155] = o__score_skip_voice;
            __fieldIndex_fieldDic[161] = o__is_show_empty;
            __fieldIndex_fieldDic[162] = o__is_show_keyboard;
            __fieldIndex_fieldDic[163] = o__is_show_keyboard_big;
            __fieldIndex_fieldDic[164] = o__notation_type;
            // A second dictionary, keyed by field name, holds the same wrapper objects, so looking
            // up 60 or "cursorOffsetScreenRatio" returns the same WeField.
            __fieldName_fieldDic["cursorOffsetScreenRatio"] = o__cursorOffsetScreenRatio;
            __fieldName_fieldDic["ball_jump_type"] = o__ball_jump_type;
            __fieldName_fieldDic["ball_jump_high_ratio"] = o__ball_jump_high_ratio;
            __fieldName_fieldDic["isShowCursorLine"] = o__isShowCursorLine;
            __fieldName_fieldDic["error_back_type"] = o__error_back_type;
            __fieldName_fieldDic["error_back_ratio"] = o__error_back_ratio;
            __fieldName_fieldDic["error_back_bar"] = o__error_back_bar;
            __fieldName_fieldDic["errorCheckPosArr"] = o__errorCheckPosArr;
            __fieldName_fieldDic["is_play_bg_audio"] = o__is_play_bg_audio;
            __fieldName_fieldDic["is_show_measure"] = o__is_show_measure;
            __fieldName_fieldDic["lyricsType"] = o__lyricsType;
            __fieldName_fieldDic["guideVideoUrl"] = o__guideVideoUrl;
            __fieldName_fieldDic["isOpenMetronome"] = o__isOpenMetronome;
            __fieldName_fieldDic["is_show_score_page"] = o__is_show_score_page;
            __fieldName_fieldDic["regionRecognizeMeasureArr"] = o__regionRecognizeMeasureArr;
            __fieldName_fieldDic["is_has_audition"] = o__is_has_audition;
            __fieldName_fieldDic["is_click_screen_recognize"] = o__is_click_screen_recognize;
            __fieldName_fieldDic["is_calc_lyrics_len"] = o__is_calc_lyrics_len;
            __fieldName_fieldDic["head_empty_measure_num"] = o__head_empty_measure_num;
            __fieldName_fieldDic["low_speed"] = o__low_speed;
            __fieldName_fieldDic["accompany_underspeed"] = o__accompany_underspeed;
            __fieldName_fieldDic["score_voice"] = o__score_voice;
            __fieldName_fieldDic["score_voice_dividing"] = o__score_voice_dividing;
            __fieldName_fieldDic["duration_skip_index"] = o__duration_skip_index;
            __fieldName_fieldDic["duration_play_index"] = o__duration_play_index;
            __fieldName_fieldDic["duration_highlight_index"] = o__duration_highlight_index;
            __fieldName_fieldDic["score_voice2"] = o__score_voice2;
            __fieldName_fieldDic["score_skip_voice"] = o__score_skip_voice;
            __fieldName_fieldDic["is_show_empty"] = o__is_show_empty;
            __fieldName_fieldDic["is_show_keyboard"] = o__is_show_keyboard;
            __fieldName_fieldDic["is_show_keyboard_big"] = o__is_show_keyboard_big;
            __fieldName_fieldDic["notation_type"] = o__notation_type;
            // Only the index dictionary is returned; the name dictionary is reached through the
            // base-class member.
            return __fieldIndex_fieldDic;
        }


        /// <summary>
        /// Attaches an ATableShow with EFieldShowType.e3_StrInFile to every field's static
        /// metadata, once per run. The results live on the shared AField objects, and nothing is
        /// returned.
        /// </summary>
        public override void GetTableShowData()
        {
            // Needed first because the a_ fields stay null until it has run at least once.
            GetWeFieldDic();//刷新全局_FieldIndex_fieldDics

            // Tests only the first field. All 32 entries are created together, so null here means
            // none exist yet.
            if (a_cursorOffsetScreenRatio.tableShow == null)
            {
                a_cursorOffsetScreenRatio.tableShow = new CSUtils.ATableShow(a_cursorOffsetScreenRatio, CSUtils.EFieldShowType.e3_StrInFile);
                a_ball_jump_type.tableShow = new CSUtils.ATableShow(a_ball_jump_type, CSUtils.EFieldShowType.e3_StrInFile);
                a_ball_jump_high_ratio.tableShow = new CSUtils.ATableShow(a_ball_jump_high_ratio, CSUtils.EFieldShowType.e3_StrInFile);
                a_isShowCursorLine.tableShow = new CSUtils.ATableShow(a_isShowCursorLine, CSUtils.EFieldShowType.e3_StrInFile);
                a_error_back_type.tableShow = new CSUtils.ATableShow(a_error_back_type, CSUtils.EFieldShowType.e3_StrInFile);
                a_error_back_ratio.tableShow = new CSUtils.ATableShow(a_error_back_ratio, CSUtils.EFieldShowType.e3_StrInFile);
                a_error_back_bar.tableShow = new CSUtils.ATableShow(a_error_back_bar, CSUtils.EFieldShowType.e3_StrInFile);
                a_errorCheckPosArr.tableShow = new CSUtils.ATableShow(a_errorCheckPosArr, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_play_bg_audio.tableShow = new CSUtils.ATableShow(a_is_play_bg_audio, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_show_measure.tableShow = new CSUtils.ATableShow(a_is_show_measure, CSUtils.EFieldShowType.e3_StrInFile);
                a_lyricsType.tableShow = new CSUtils.ATableShow(a_lyricsType, CSUtils.EFieldShowType.e3_StrInFile);
                a_guideVideoUrl.tableShow = new CSUtils.ATableShow(a_guideVideoUrl, CSUtils.EFieldShowType.e3_StrInFile);
                a_isOpenMetronome.tableShow = new CSUtils.ATableShow(a_isOpenMetronome, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_show_score_page.tableShow = new CSUtils.ATableShow(a_is_show_score_page, CSUtils.EFieldShowType.e3_StrInFile);
                a_regionRecognizeMeasureArr.tableShow = new CSUtils.ATableShow(a_regionRecognizeMeasureArr, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_has_audition.tableShow = new CSUtils.ATableShow(a_is_has_audition, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_click_screen_recognize.tableShow = new CSUtils.ATableShow(a_is_click_screen_recognize, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_calc_lyrics_len.tableShow = new CSUtils.ATableShow(a_is_calc_lyrics_len, CSUtils.EFieldShowType.e3_StrInFile);
                a_head_empty_measure_num.tableShow = new CSUtils.ATableShow(a_head_empty_measure_num, CSUtils.EFieldShowType.e3_StrInFile);
                a_low_speed.tableShow = new CSUtils.ATableShow(a_low_speed, CSUtils.EFieldShowType.e3_StrInFile);

                a_accompany_underspeed.tableShow = new CSUtils.ATableShow(a_accompany_underspeed, CSUtils.EFieldShowType.e3_StrInFile);
                a_score_voice.tableShow = new CSUtils.ATableShow(a_score_voice, CSUtils.EFieldShowType.e3_StrInFile);
                a_score_voice_dividing.tableShow = new CSUtils.ATableShow(a_score_voice_dividing, CSUtils.EFieldShowType.e3_StrInFile);
                a_duration_skip_index.tableShow = new CSUtils.ATableShow(a_duration_skip_index, CSUtils.EFieldShowType.e3_StrInFile);
                a_duration_play_index.tableShow = new CSUtils.ATableShow(a_duration_play_index, CSUtils.EFieldShowType.e3_StrInFile);
                a_duration_highlight_index.tableShow = new CSUtils.ATableShow(a_duration_highlight_index, CSUtils.EFieldShowType.e3_StrInFile);
                a_score_voice2.tableShow = new CSUtils.ATableShow(a_score_voice2, CSUtils.EFieldShowType.e3_StrInFile);
                a_score_skip_voice.tableShow = new CSUtils.ATableShow(a_score_skip_voice, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_show_empty.tableShow = new CSUtils.ATableShow(a_is_show_empty, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_show_keyboard.tableShow = new CSUtils.ATableShow(a_is_show_keyboard, CSUtils.EFieldShowType.e3_StrInFile);
                a_is_show_keyboard_big.tableShow = new CSUtils.ATableShow(a_is_show_keyboard_big, CSUtils.EFieldShowType.e3_StrInFile);
                a_notation_type.tableShow = new CSUtils.ATableShow(a_notation_type, CSUtils.EFieldShowType.e3_StrInFile);
            }
        }


        /// <summary>
        /// Reads and writes a value by field index, using the same keys as GetWeFieldDic.
        /// </summary>
        public override object this[int fieldIndex] {
            get {
                // Values come back boxed. Enums keep their enum type and are not turned into int.
                switch (fieldIndex) {
                    case 60:
                        return cursorOffsetScreenRatio;
                    case 90:
                        return ball_jump_type;
                    case 91:
                        return ball_jump_high_ratio;
                    case 92:
                        return isShowCursorLine;
                    case 100:
                        return error_back_type;
                    case 101:
                        return error_back_ratio;
                    case 102:
                        return error_back_bar;
                    case 104:
                        return errorCheckPosArr;
                    case 110:
                        return is_play_bg_audio;
                    case 112:
                        return is_show_measure;
                    case 113:
                        return lyricsType;
                    case 115:
                        return guideVideoUrl;
                    case 118:
                        return isOpenMetronome;
                    case 120:
                        return is_show_score_page;
                    case 122:
                        return regionRecognizeMeasureArr;
                    case 124:
                        return is_has_audition;
                    case 128:
                        return is_click_screen_recognize;
                    case 130:
                        return is_calc_lyrics_len;
                    case 134:
                        return head_empty_measure_num;
                    case 140:
                        // Returns the object this record holds, so changes made through it affect
                        // this record too.
                        return low_speed;
                    case 141:
                        // Reads through the private property, so index 141 works even though the
                        // public member has a private setter.
                        return accompany_underspeed;
                    case 143:
                        return score_voice;
                    case 144:
                        return score_voice_dividing;
                    case 151:
                        return duration_skip_index;
                    case 152:
                        return duration_play_index;
                    case 153:
                        return duration_highlight_index;
                    case 154:
                        return score_voice2;
                    case 155:
                        return score_skip_voice;
                    case 161:
                        return is_show_empty;
                    case 162:
                        return is_show_keyboard;
                    case 163:
                        return is_show_keyboard_big;
                    case 164:
                        return notation_type;

                }
                // An unknown index yields a boxed int 0, not null, so callers cannot tell it apart
                // from an int field that holds 0.
                return 0;
            }
            // Each case converts value to the field's type. Conversion errors are caught below,
            // logged and dropped: the field keeps its old value and the caller sees no exception.
            // An index that matches no case is ignored without a log.
            set {
                try {
                    switch (fieldIndex) {
                        case 60:
                            // Convert.ToSingle of a null value gives 0f instead of throwing; the
                            // Int32 and Boolean conversions below likewise give 0 and false for
                            // null.
                            cursorOffsetScreenRatio = System.Convert.ToSingle(value);
                            break;
                        case 90:
                            ball_jump_type = (EBallJumpType)System.Convert.ToInt32(value);
                            break;
                        case 91:
                            ball_jump_high_ratio = System.Convert.ToSingle(value);
                            break;
                        case 92:
                            isShowCursorLine = System.Convert.ToBoolean(value);
                            break;
                        case 100:
                            error_back_type = (EErrorBackType)System.Convert.ToInt32(value);
                            break;
                        case 101:
                            error_back_ratio = System.Convert.ToSingle(value);
                            break;
                        case 102:
                            error_back_bar = System.Convert.ToInt32(value);
                            break;
                        case 104:
                            // Array conversion is left to CSUtils.CArray.CopyNewArr<int>, and any
                            // exception it throws lands in the same catch.
                            errorCheckPosArr = CSUtils.CArray.CopyNewArr<int>(value);
                            break;
                        case 110:
                            is_play_bg_audio = System.Convert.ToBoolean(value);
                            break;
                        case 112:
                            is_show_measure = System.Convert.ToBoolean(value);
                            break;
                        case 113:
                            lyricsType = (ELyricsType)System.Convert.ToInt32(value);
                            break;
                        case 115:
                            // Convert.ToString of a null value returns an empty string, so null
                            // input stores "" rather than null.
                            guideVideoUrl = System.Convert.ToString(value);
                            break;
                        case 118:
                            isOpenMetronome = System.Convert.ToBoolean(value);
                            break;
                        case 120:
                            is_show_score_page = System.Convert.ToBoolean(value);
                            break;
                        case 122:
                            regionRecognizeMeasureArr = CSUtils.CArray.CopyNewArr<int>(value);
                            break;
                        case 124:
                            is_has_audition = System.Convert.ToBoolean(value);
                            break;
                        case 128:
                            is_click_screen_recognize = System.Convert.ToBoolean(value);
                            break;
                        case 130:
                            is_calc_lyrics_len = System.Convert.ToBoolean(value);
                            break;
                        case 134:
                            head_empty_measure_num = System.Convert.ToInt32(value);
                            break;
                        case 140:
                            // A direct cast, not a conversion: null passes and is stored, and a
                            // value of any other type throws InvalidCastException.
                            low_speed = (GRhythmLowSpeedData)value;
                            break;
                        case 141:
                            // Writes through the private property into lowSpeedIsPlayBgAudio.
                            accompany_underspeed = System.Convert.ToBoolean(value);
                            break;
                        case 143:
                            score_voice = CSUtils.CArray.CopyNewArr<string>(value);
                            break;
                        case 144:
                            score_voice_dividing = CSUtils.CArray.CopyNewArr<float>(value);
                            break;
                        case 151:
                            duration_skip_index = System.Convert.ToString(value);
                            break;
                        case 152:
                            duration_play_index = System.Convert.ToString(value);
                            break;
                        case 153:
                            duration_highlight_index = System.Convert.ToString(value);
                            break;
                        case 154:
                            // The jagged array goes through CopyNewArrArr; this is the only case
                            // that uses it.
                            score_voice2 = CSUtils.CArray.CopyNewArrArr<string>(value);
                            break;
                        case 155:
                            score_skip_voice = CSUtils.CArray.CopyNewArr<string>(value);
                            break;
                        case 161:
                            is_show_empty = System.Convert.ToBoolean(value);
                            break;
                        case 162:
                            is_show_keyboard = System.Convert.ToBoolean(value);
                            break;
                        case 163:
                            is_show_keyboard_big = System.Convert.ToBoolean(value);
                            break;
                        case 164:
                            notation_type = System.Convert.ToInt32(value);
                            break;
                    }
                }
                catch (System.Exception ex) {
                    // Captures the stack with file and line information (the true argument) for
                    // the log entry.
                    var st = new System.Diagnostics.StackTrace(true);
                    // ContainsKey comes first, so the catch does not itself throw
                    // KeyNotFoundException. When the index is registered, the log names the
                    // WeField. Otherwise, for example before GetWeFieldDic has run on this object,
                    // it falls back to the bare index.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        var field = __fieldIndex_fieldDic[fieldIndex];
                        CSUtils.CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", ex, st);
                    }
                    else {
                        CSUtils.CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, st);
                    }
                }
            }
        }


        /// <summary>
        /// Returns an object for a field index, with array sizes taken from len1. Array fields get
        /// a new array of len1 elements; for instance, index 104 with len1 = 3 gives new int[3]
        /// filled with 0. low_speed gets a new GRhythmLowSpeedData. Scalars and strings return the
        /// current value, boxed, and an unknown index gives a boxed 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex) {
                case 60:
                    return cursorOffsetScreenRatio;
                case 90:
                    return ball_jump_type;
                case 91:
                    return ball_jump_high_ratio;
                case 92:
                    return isShowCursorLine;
                case 100:
                    return error_back_type;
                case 101:
                    return error_back_ratio;
                case 102:
                    return error_back_bar;
                case 104:
                    // A len1 of 0 gives an empty array, and a negative len1 makes the array
                    // creation throw OverflowException.
                    return new int[len1];
                case 110:
                    return is_play_bg_audio;
                case 112:
                    return is_show_measure;
                case 113:
                    return lyricsType;
                case 115:
                    // Strings come back as the current value, which is null before InitData or the
                    // setter has assigned one.
                    return guideVideoUrl;
                case 118:
                    return isOpenMetronome;
                case 120:
                    return is_show_score_page;
                case 122:
                    return new int[len1];
                case 124:
                    return is_has_audition;
                case 128:
                    return is_click_screen_recognize;
                case 130:
                    return is_calc_lyrics_len;
                case 134:
                    return head_empty_measure_num;
                case 140:
                    // A new nested object, unlike the getter for index 140, which returns the one
                    // already held.
                    return new GRhythmLowSpeedData();
                case 141:
                    return accompany_underspeed;
                case 143:
                    return new string[len1];
                case 144:
                    return new float[len1];
                case 151:
                    return duration_skip_index;
                case 152:
                    return duration_play_index;
                case 153:
                    return duration_highlight_index;
                case 154:
                    // Only the outer dimension is sized; each row is null until it is set.
                    return new string[len1][];
                case 155:
                    return new string[len1];
                case 161:
                    return is_show_empty;
                case 162:
                    return is_show_keyboard;
                case 163:
                    return is_show_keyboard_big;
                case 164:
                    return notation_type;

            }
            // Same fallback as the getter: an unknown index yields a boxed int 0.
            return 0;
        }
#endregion
    }
}
