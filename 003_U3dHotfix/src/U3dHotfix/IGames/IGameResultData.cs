using System.Collections.Generic;
using U3dComm;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 互动游戏结果数据 GameResultData
    /// </summary>
    public class IGameResultData
    {
        const string _tag = "互动游戏结果数据";
        /// <summary>
        /// 是否  完成
        /// </summary>
        /// <value><c>true</c> if this instance is play complete; otherwise, <c>false</c>.</value>
        public bool isPlayComplete { get; }
        /// <summary>
        /// 是否获取过去时\方便ai调用
        /// </summary>
        /// <value><c>true</c> if this instance is get past; otherwise, <c>false</c>.</value>
        public bool isGetPast { get; private set; }
        /// <summary>
        /// Defaults apply until the game overrides them: full score and no pass animation.
        /// </summary>
        public bool completeIsHasGetPastAnim = false;
        public int score = 100;
        public Dictionary<string, object> paraDataDic = new Dictionary<string, object>();
        public GameData gameData;
        /// <summary>
        /// 发送此事件的对象
        /// </summary>
        public InteractGameBase igGame;
        public float back_count;
        public string study_log;
        public bool isShowSettlementPanel;
        /// <summary>
        /// Every result is logged with its hash so it can be matched to the line Back logs.
        /// </summary>
        public IGameResultData(bool isPlayComplete, bool isGetPast)
        {
            this.isPlayComplete = isPlayComplete;
            this.isGetPast = isGetPast;
            UnityEngine.Debug.Log(string.Format("{0}.IGameResultData..{1}....{2}...{3}", _tag, this.GetHashCode(), isPlayComplete, isGetPast));
        }
        /// <summary>
        /// isGetPast may change after construction, while isPlayComplete stays fixed.
        /// </summary>
        public void SetGetPast(bool isGetPast)
        {
            this.isGetPast = isGetPast;
        }
    }
}
