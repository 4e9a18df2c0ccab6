/*
 * Declares the shared enums and the int and string constant tables used by the interactive games.
 * Enum values mirror integers stored in lesson and game JSON (study_status, mode and similar), so
 * the numbers, not the names, must stay stable. Several enums give one number more than one name.
 * Such aliases compare equal, and turning the value back into text may give any one of them. The
 * constant classes hold game type ids, field indexes for the GRhythm1201 init data, and event
 * names copied from IGParaName.
 */
namespace U3dHotfix.IGames
{
    /// <summary>
    /// 课程完成类型/是否通过(课程 json 的 study_status)：0=未通过 1=通过 2=没通过但玩过
    /// </summary>
    public enum EGetPastState
    {
        /// <summary>
        /// Zero is also the default of any unset field of this type, so absent data and an explicit
        /// 0 cannot be told apart.
        /// </summary>
        e0_null = 0,
        e0_noData = 0,
        e0_noGetPast = 0,
        e1_getPast = 1,
        e2_noGetPast = 2,
        //学习中
        e2_learning = 3,
    }

    /// <summary>
    /// 课内视频适配方式：0=短边适配(铺满裁剪) 1=长边适配(完整显示) 5=拉伸全屏，一个值一个名字(协议页按字段说明的次序列出)
    /// </summary>
    public enum EVideoAdapt
    {
        /// <summary>
        /// Values are not consecutive, so a JSON value such as 2, 3 or 4 still casts to an
        /// EVideoAdapt without error, just with no name.
        /// </summary>
        e0_短边适配 = 0,
        Cut = 1,
        full = 5,
    }

    /// <summary>
    /// 和弦模式：0=单弦弹奏 1=单个和弦弹奏 2=和弦等待 3=和弦节奏
    /// </summary>
    public enum ChordGameType
    {
        /// <summary>
        /// Values equal the integer chord mode in the data, 0 to 3.
        /// </summary>
        e0_fingerboardPlay = 0,
        e1_fingerboardStrumming = 1,
        e2_chordWaitPlay = 2,
        e3_chordRhythmFollow = 3,
    }

    /// <summary>
    /// 素材资源类型
    /// </summary>
    public enum EMatArtType
    {
        e00_video = 0,
        e01_audio = 1,
        e02_img = 2,
        e03_bgt = 3,
        e04_ms = 4,
    }

    /// <summary>
    /// 游戏数据是否已设置
    /// </summary>
    public enum EInitState
    {
        /// <summary>
        /// noInit is 0 and therefore the default of a new field of this type.
        /// </summary>
        noInit,
        endInit,
    }

    /// <summary>
    /// 开始前的等待步骤：调音结束 → 开始提示结束 → 3 2 1 倒计时结束
    /// </summary>
    public enum EStartWait
    {
        /// <summary>
        /// Numbering starts at 2 and rises in the order the steps happen, so a later step always
        /// has a larger value.
        /// </summary>
        e02_tunerEnd = 2,
        e03_starTipsEnd = 3,
        e04_countDownEnd = 4,
    }

    /// <summary>
    /// 用户弹唱的结果
    /// </summary>
    public enum EPlaySingState
    {
        /// <summary>
        /// Zero, the default, means no result. The three names at 1 and the two at 2 are
        /// interchangeable. chance (3) and e04_defCorrect (4) are separate values from 1, so a test
        /// for equality with 1 excludes them.
        /// </summary>
        e00_null = 0,
        e00_none = 0,
        e01_correct = 1,
        e01_success = 1,
        success = 1,
        e02_error = 2,
        e02_fail = 2,
        //碰巧弹对
        chance = 3,
        //默认算对
        e04_defCorrect = 4,
    }

    /// <summary>
    /// 游戏切换显示：游戏谱、六线谱、五线谱、简谱
    /// </summary>
    public enum EGameSwitchShowType
    {
        /// <summary>
        /// e00_null, the default 0, selects none of the four views.
        /// </summary>
        e00_null = 0,
        e01_game = 1,
        e02_Hexag = 2,
        e03_wuxianpu = 3,
        e04_jianpu = 4,
    }

    /// <summary>
    /// 1014 的游戏模式(字段 mode，json 里是整数)：0=曲谱 1=单音等待 2=分解节奏，
    /// 其余是它们的五线谱/钢琴谱版本
    /// </summary>
    public enum EGRhythm1014_Mode
    {
        /// <summary>
        /// strokeRhythm and normalStroke are both 0. By their names, 3 to 5 are the staff forms of
        /// 0 to 2 (4 is 1 plus 3, and so on), and 6 and 7 are the piano notations.
        /// </summary>
        strokeRhythm = 0,
        normalStroke = 0,
        singleToneWait = 1,
        singleToneRhythm = 2,
        stavePractice = 3,
        staveSingleToneWait = 4,
        staveSingleToneRhythm = 5,
        //钢琴五线谱
        musicNotation = 6,
        //钢琴简谱
        musicNotationJian = 7,
    }

    /// <summary>
    /// 旧互动 1008 的玩法，转成 1014 的 mode 值(EGRhythm1014_Mode)
    /// </summary>
    public enum EHWMode
    {
        /// <summary>
        /// Each member takes its number from EGRhythm1014_Mode, so casting an EHWMode to int or to
        /// EGRhythm1014_Mode gives 3 or 4 directly.
        /// </summary>
        将正确和弦连接成小节 = EGRhythm1014_Mode.stavePractice,
        将孤立音给予正确和弦转换e4 = EGRhythm1014_Mode.staveSingleToneWait,
    }

    /// <summary>
    /// 小球跳动方式
    /// </summary>
    public enum EBallJumpType
    {
        /// <summary>
        /// e01_null sits at 1, not 0, so the default value 0 is e00_jump.
        /// </summary>
        e00_jump = 0,
        e01_null = 1,
        e02_pingpang = 2,
        e03_jumpNoLine = 3,
    }

    /// <summary>
    /// 弹错后的回退方式：按错误率回退、固定回退、不回退
    /// </summary>
    public enum EErrorBackType
    {
        /// <summary>
        /// e00_freBack, value 0, is what an unset field of this type holds.
        /// </summary>
        e00_freBack = 0,
        e01_fixedBack = 1,
        e02_noBack = 2,
    }

    /// <summary>
    /// 歌词显示类型：0=ktv歌词显示 1=beat下方歌词显示 2=不显示
    /// </summary>
    public enum ELyricsType
    {
        /// <summary>
        /// Default 0 is the karaoke-style display.
        /// </summary>
        e00_ktvShow = 0,
        e01_beatShow = 1,
        e02_noShow = 2,
    }

    /// <summary>
    /// 和弦图显示类型：0=显示和弦图,显示指法(指法颜色) 1=显示和弦图,不显示指法 2=只显示和弦名
    /// </summary>
    public enum EChordShowType
    {
        /// <summary>
        /// Default 0 shows the chord diagram with fingering.
        /// </summary>
        eShowFinger = 0,
        Direction = 1,
        Name = 2,
    }

    /// <summary>
    /// 单音等待卡片的样式：音符、箭头、琶音
    /// </summary>
    public enum ESingleToneWaitType
    {
        /// <summary>
        /// No explicit values, so these are 0, 1, 2 in declaration order, and reordering them
        /// changes the numbers.
        /// </summary>
        noteRender,
        arrowRender,
        arpeggioRender,
    }

    /// <summary>
    /// 互动游戏类型Id
    /// </summary>
    public class EInteractGid
    {
        /// <summary>
        /// Plain int constants rather than an enum, so they compare directly with integer ids read
        /// from data.
        /// </summary>
        public const int GS1001 = 1001;
        public const int GS1002 = 1002;
        public const int GS1004 = 1004;
    }

    /// <summary>
    /// 类型Id第一段：互动游戏
    /// </summary>
    public class _GAME_TYPE
    {
        public const int IG1 = 1;
    }

    /// <summary>
    /// 节奏类游戏的类型Id(第三段)
    /// </summary>
    public class _GAME_ID_GRhythm
    {
        public const int Rhythm_AI = 1201;
    }

    /// <summary>
    /// GRhythm1201_InitData 的字段索引(与 IGInitData 各字段的 AField 索引相同)
    /// </summary>
    public class _Rhythm_AI
    {
        /// <summary>
        /// These are field indexes, not values. The numbers have gaps, and the 6000 range sits
        /// apart from 10–61. Each index must equal the AField index on the same IGInitData field,
        /// so renumbering one side alone breaks the mapping.
        /// </summary>
        public const int _interact_type = 10;
        public const int _name = 11;
        public const int _tipsText_start = 12;
        public const int _tipsMp3Url_start = 13;
        public const int _isHasCountDown = 15;
        public const int _tipsText_startTime = 20;
        public const int _tipsText_endTime = 22;
        public const int _tipsText = 23;
        public const int _tipsText_sub = 24;
        public const int _helpVideo_url = 26;
        public const int _indexProgressShowColor = 30;
        public const int _getPastState = 32;
        public const int _is_reminder_replay = 33;
        public const int _local_fialCount = 35;
        public const int _module_final_audio_url = 37;
        public const int _is_customization = 38;
        public const int _full_ms = 39;
        public const int _score_id = 40;
        public const int _score_lesson_id = 41;
        public const int _score_name = 42;
        public const int _ms = 52;
        public const int _rule = 53;
        public const int _key = 56;
        public const int _copo = 57;
        public const int _has_notation = 61;
        public const int _is_hide = 6000;
        public const int _relearn_index_arr = 6001;
        public const int _is_skip = 6002;
        public const int _one_chord_finish_data = 6003;
        public const int _skip_time = 6004;
        public const int _show_notyet_button = 6005;
    }

    /// <summary>
    /// 节奏类游戏共用的字段索引
    /// </summary>
    public class _Rhythm
    {
        /// <summary>
        /// These indexes start at 3300, clear of both _Rhythm_AI ranges.
        /// </summary>
        public const int _isAuditionPlay = 3300;
        public const int _isShowPlayManageClickView = 3326;
        public const int _id = 3330;
    }

    /// <summary>
    /// 事件参数名:调用日志,同 GRhythm1013 发给管理器的 "callLog"
    /// </summary>
    public class Tag
    {
        public const string CallLog = "callLog";
    }

    /// <summary>
    /// 互动游戏事件名，同 IGParaName
    /// </summary>
    public class Tag_IGame_Event
    {
        /// <summary>
        /// Each is a const copy of an IGParaName string, fixed when this code is compiled, so it
        /// matches the source only as of that build.
        /// </summary>
        public const string Tag_iGame_jumpNext = IGParaName.tag_iGame_jumpNext;
        public const string Tag_getIsShowSkipTopBtn = IGParaName.tag_getIsShowSkipTopBtn;
        public const string Tag_setIsShowFailedToLearnBtn = IGParaName.tag_setIsShowFailedToLearnBtn;
        public const string Tag_setIsShowSkipBtn = IGParaName.tag_setIsShowSkipBtn;
        public const string Tag_setIsShowSkipCurrBtn = IGParaName.tag_setIsShowSkipCurrBtn;
        public const string Tag_play321CountDown = IGParaName.tag_play321CountDown;
        public const string Tag_showRrrorReturnImage = IGParaName.tag_showRrrorReturnImage;
    }

    /// <summary>
    /// 互动游戏事件名，同 IGParaName
    /// </summary>
    public class IGame
    {
        public const string tag_getIsShowSkipTopBtn = IGParaName.tag_getIsShowSkipTopBtn;
        public const string tag_setIsShowFailedToLearnBtn = IGParaName.tag_setIsShowFailedToLearnBtn;
        public const string tag_play321CountDown = IGParaName.tag_play321CountDown;
    }
}

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// 视频锚点事件：跳转小节、播放小节、高亮节拍
    /// </summary>
    public enum VideoAnchorEventMode
    {
        /// <summary>
        /// No explicit values, so these are 0, 1, 2 in declaration order.
        /// </summary>
        Stave_Jump,
        Stave_Play,
        Stave_Highlight,
    }
}
