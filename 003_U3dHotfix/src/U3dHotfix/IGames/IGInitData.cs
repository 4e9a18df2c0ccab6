/*
 * Holds the settings for one interactive game, plus runtime state that InteractGameBase keeps on
 * it. InteractGameBase.BranchSetData passes a fresh subclass instance to JSON.CopyToWeProto and
 * then to FieldGet_DictionarySO.CopyToWeProto. It then assigns several untagged fields directly
 * from the JSON node. BranchIGameEnd later rewrites getPastState and the local_ counters after
 * each round.
 */
using CSimpleJSON;
using CSUtils;
using CSUtils.WeProtoCore;

namespace U3dHotfix.IGames {
    public abstract class IGInitData : WeProto {
        /// <summary>
        /// BranchSetData parses jsonNode["enterType"] with Enum.Parse, so the JSON text must match
        /// a member name exactly. When the key is absent, level_test is used.
        /// </summary>
        public enum EnterType {
            overview,
            chord,
            rhythm,
            subsection,
            whole_song,
            level_test,
            kehou, //课后练习
            normal,
        }
        public int index;
        public int courseIndex;

        /// <summary>
        /// BranchSetData assigns this from gameData.typeId before the JSON and dictionary copies
        /// run.
        /// </summary>
        [AField(10, "互动游戏类型id", eFieldWeType = EFieldWeType.weInt)]
        public int interact_type;

        [AField(11, "互动游戏名字")]
        public string name;

        [AField(12, "提示文字_开始时显示")]
        public string tipsText_start;

        [AField(13, "提示mp3 url_开始时显示", eMatType = EMatType.url_mp3)]
        public string tipsMp3Url_start;

        [AField(15, "互动开始时,是否有3 2 1 倒计时")]
        public bool isHasCountDown;

        [AField(20, "提示文字_游戏过程中的开始显示时间")]
        public int tipsText_startTime;

        [AField(22, "提示文字_游戏过程中的结束显示时间")]
        public int tipsText_endTime;

        [AField(23, "提示文字_游戏过程中的提示")]
        public string tipsText;

        [AField(24, "提示文字_游戏过程中的二级提示")]
        public string tipsText_sub;

        [AField(26, "查看示范视频")]
        public string helpVideo_url;

        [AField(30, "进度条显示的文字颜色", eMatType = EMatType.color_str)]
        public string indexProgressShowColor = "888888";
        
        /// <summary>
        /// On a pass, BranchIGameEnd sets this to e1_getPast. On a failure, it moves only from
        /// e0_noGetPast or e2_learning to e2_noGetPast, so an earlier pass is kept. The new value
        /// is mirrored into initJsonNode["getPastState"] when that node exists.
        /// </summary>
        [AField(32, "课程完成类型/是否通过", "0=未通过, 1=通过", eFieldWeType = EFieldWeType.weInt)]
        public EGetPastState getPastState;

        [AField(33, "互动结束是否在来一次")]
        public bool is_reminder_replay;
        
        /// <summary>
        /// BranchIGameEnd sets this true only when the round passed and the state before it was
        /// e0_noGetPast or e2_learning.
        /// </summary>
        public bool local_isFirstGetPast;
        public EnterType enterType;
        /// <summary>
        /// Read straight from jsonNode["isOverview"] in BranchSetData.
        /// </summary>
        public int isOverview = 0;
        public bool isLevelTest = false;
        public string unbuy_score_data;

        /// <summary>
        /// BranchIGameEnd resets this to 0 on a pass and adds 1 on each failure.
        /// </summary>
        [AField(35, "互动通过失败次数", eFieldWeType = EFieldWeType.weInt)]
        public int local_fialCount;

        [AField(38, "课程类型 0=教研 1=AI定制", "")] 
        public int is_customization = 0;

        [AField(37, "结算页音频")]
        public string module_final_audio_url;

        [AField(6000, "AI定制 - 是否隐藏互动")]
        public int is_hide = 0;

        [AField(39, "AI定制整首数据 - 各个分段互动根据site_data取不同分段")]
        public string full_ms;

        [AField(40, "AI定制 - 曲谱id")]
        public string score_id;

        [AField(41, "AI定制 - 曲谱课程id")]
        public string score_lesson_id;
        
        [AField(42, "AI定制 - 曲谱名")]
        public string score_name;
        
        [AField(6001, "AI定制 - 是否隐藏互动")]
        public int[] relearn_index_arr;
        
        [AField(6002, "AI定制 - 是否显示跳过按钮")]
        public bool is_skip = false;

        [AField(6003, "AI定制 - 和弦学习进度数据")]
        public string one_chord_finish_data;

        [AField(6004, "AI定制 - 跳过显示时间")]
        public float skip_time = 3;
        
        [AField(6005, "AI定制 - 是否显示还不会按钮")]
        public bool show_notyet_button = false;
        
        /// <summary>
        /// 是否显示播放管理器点击视图
        /// </summary>
        [AField(3326, "是否显示播放管理器点击视图", eFieldWeType = EFieldWeType.weMString)]
        public bool isShowPlayManageClickView = true;

        /// <summary>
        /// BranchResetData copies this into the static InteractGameBase.isAuditionPlay and then
        /// clears it, so audition mode applies to one reset only.
        /// </summary>
        [AField(3300, "是否试听播放")]
        public bool isAuditionPlay;

        [AField(3330, "服务器要使用的id", eFieldWeType = EFieldWeType.weMString)]
        public string id;

        #region 不序列化


        public bool is_buy_score = false;
        /// <summary>
        /// Kept so BranchIGameEnd can write the new getPastState back into the source JSON.
        /// </summary>
        public JSONNode initJsonNode;
        public System.Collections.Generic.Dictionary<string, object> initParaDic;
        
        /// <summary>
        /// -1 means the JSON had no module_index. BranchSetData overwrites it only when the key
        /// exists.
        /// </summary>
        public int module_index = -1;
        /// <summary>
        /// 是否需要重新加载数据，比如教研的会话id、曲谱id
        /// </summary>
        public bool needRefreshData = false;
        
        #endregion

        /// <summary>
        /// 计算是否闯关成功
        /// </summary>
        /// <returns>最新数据</returns>
        public virtual EGetPastState CalcIsGetPast()
        {
            // The base returns the stored state unchanged. BranchIGameEnd calls this after
            // updating getPastState and ignores the result.
            return getPastState;
        }
    }
}
