using UnityEngine;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 参数表示
    /// </summary>
    public class IGParaName
    {

        /// <summary>
        /// 当按钮点下一曲时调用该方法,非互动游戏那么调用播放器内部的continuePlayNext()
        /// 放入一个action方法,在播放器的上下曲播放时执行
        /// </summary>
        public const string tag_onNextContinuePlayEvent = "onNextContinuePlayEvent";
        /// <summary>
        /// 设置从外部调用启动该节点游戏
        /// 放入一个action方法,在该游戏设置数据时调用
        /// tag_onSetDataCallback,(isSet,ig)=>{};
        /// </summary>
        public const string tag_onSetDataCallback = "onSetDataCallback";
        /// <summary>
        /// 是否播放伴奏
        /// </summary>
        public const string tag_isMonoEvent = "isMonoEvent";

        /// <summary>
        /// 是否显示错误提示界面
        /// </summary>
        public const string tag_showRrrorReturnImage = "tag_showRrrorReturnImage";
        /// <summary>
        /// 播放该节点时,直接调用autoPlayer的PlayNext.刷新到第一个节点
        /// </summary>
        public const string tag_isPlayToParentManage = "tag_isPlayToParent";

        /// <summary>
        /// 是否显示跳过按钮
        /// </summary>
        public const string tag_setIsShowSkipBtn = "tag_setIsShowSkipBtn";

        /// <summary>
        /// 是否显示跳过当前按钮
        /// </summary>
        public const string tag_setIsShowSkipCurrBtn = "tag_setIsShowSkipCurrBtn";

        /// <summary>
        /// 倒数 
        /// done x 初始:听3拍
        /// done x 跟随模式:听2小节
        /// done  自由模式_跟随=倒数7拍,伴奏
        /// done x 自由模式_动画=倒数7.5拍
        /// done x 自由模式_midi=倒数7.5拍
        /// </summary>
        public const string tag_play321CountDown = "tag_play321CountDown";

        /// <summary>
        /// 点击聚焦器打开列表时事件
        /// </summary>
        public const string tag_clickOpenListView = "tag_clickOpenListView";

        /// <summary>
        ///  切换之前关闭列表时事件
        /// </summary>
        public const string tag_clickCloseListView = "tag_clickCloseListView";

        /// <summary>
        ///  刷新列表状态
        /// </summary>
        public const string tag_refreshCardOfListView = "tag_refreshCardOfListView";

        /// <summary>
        ///  游戏切换显示方式,澳洲节点没有数字,只以yellow\green\red状态显示
        /// </summary>
        public const string tag_gameSwitchShowType = "tag_gameSwitchShowType";

        /// <summary>
        ///  节点切换 游戏节点\课前必学\课后复习始终显示score1\score2
        /// </summary>
        public const string tag_gameSwitch = "tag_gameSwitch";

        /// <summary>
        ///  慢速控件是否显示
        /// </summary>
        public const string tag_lowSpeedSetIsShow = "tag_lowSpeedSetIsShow";

        /// <summary>
        ///  局部互动的按钮...由于互动的组件内并没有拿到播放器组件.使用外部事件调用
        /// </summary>
        public const string tag_find_partIGameBtn = "tag_find_partIGameBtn";

        /// <summary>
        ///  和弦互动跳过当前互动,用于外部调用当前互动需要跳转下一个互动.
        /// </summary>
        public const string tag_iGame_jumpNext = "tag_iGame_jumpNext";

        /// <summary>
        ///  试听、正式切换 按钮是否显示
        /// </summary>
        public const string tag_isShowAuditionBtn = "tag_isShowAuditionBtn";
        
        /// <summary>
        /// 是否可以跳过倒数
        /// </summary>
        public const string tag_isCanSkipCountDown = "tag_isCanSkipCountDown";

        /// <summary>
        /// 设置真实游戏是否显示失败按钮...在 互动库内调用
        /// </summary>
        public const string tag_setIsShowFailedToLearnBtn = "tag_setIsShowFailedToLearnBtn";

        /// <summary>
        /// 设置真实游戏是否显示快退、快进按钮  在本模块内调用
        /// </summary>
        public const string tag_getIsShowSkipTopBtn = "tag_getIsShowSkipTopBtn";

        /// <summary>
        /// 设置 隐藏真实游戏是否显示快退、播放暂停、快进按钮  在本模块内调用
        /// </summary>
        public const string tag_hidePlayPauseSubBtn = "tag_hidePlayPauseSubBtn";

        /// <summary>
        /// 暂停播放
        /// </summary>
        public const string tag_NeedPause = "tag_NeedPause";

        /// <summary>
        /// 重播按钮
        /// </summary>
        public const string tag_restartBtnClick = "tag_restartBtnClick";

        /// <summary>
        /// 速度分段
        /// </summary>
        public const string tag_setIsShowSpeedSegement = "tag_setIsShowSpeedSegement";

        /// <summary>
        /// These strings are keys in the shared parameter dictionary, e.g. IGPlayer stores its
        /// callback under tag_onSetDataCallback. The value, not the constant name, is the key, and
        /// values do not follow names: "onSetDataCallback" has no prefix and
        /// tag_isPlayToParentManage maps to "tag_isPlayToParent". Changing a value breaks every
        /// place that reads the old key, and values must stay distinct.
        /// </summary>
        public const string tag_isShowMoreBtn = "tag_isShowMoreBtn";
        /// <summary>
        /// Must differ from tag_isShowMoreBtn's value, since both share one dictionary.
        /// </summary>
        public const string tag_moreBtnClick = "tag_moreBtnClick";
    }
}
