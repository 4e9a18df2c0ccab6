/*
 * Shows a panel where the user picks songs for a lesson: one song in single mode, or one song per
 * level in multi mode. _Init finds the controls, hides the templates and stores this panel in the
 * static CParameter.ChoiceSong, which every card and row reads. _Open clears the previous choices
 * and calls InitCard, which turns the JSON into SongData and SongItemData and sets up the
 * selectBox list. The list then calls NewCardEvent and _ResetInitData to build one SongChoiceCard
 * per level, and each card clones a SongItemCard row per song. Row clicks fill
 * selectIndex_selectCardDic, and the confirm button submits that map over HTTP before the panel
 * closes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Diagnostics;//不可删除

using DJ;

using CSUtils;
using U3dUtils;
using CommUtils;
using CSimpleJSON;
using AppUtils;
using System;
using PDHelper;
using System.Linq;
using CSSoundMin;
using CSAdapter;
using UnityEngine.Events;
using LitJson;

using UI00;
using BestHTTP;

namespace CourseList
{
    /// <summary>
    /// 歌曲选择面板
    /// </summary>
    public class ChoiceSongPanel : UIBase
    {
        //日志输出TAG
        private const string tag = "ChoiceSongPanel";

        /// <summary>
        /// When non-null, this overrides the default prefab path in _GetUIPrefabPath. Being static,
        /// it applies to every instance.
        /// </summary>
        public static string prefabPath;
        /// <summary>
        /// When non-null, this replaces uiLayer3_ui as the parent in _GetUIParent. Being static, it
        /// applies to every instance.
        /// </summary>
        public static Transform parent;



        #region UI组件的引用

        /// <summary>
        /// 屏幕内的数量
        /// </summary>
        public int screenMaxNum = 2;
        /// <summary>
        /// titleContent and selectContent are overwritten by InitCard on each open, so values set
        /// beforehand do not survive.
        /// </summary>
        public string titleContent;//面板标题文字
        public string title;
        public string selectContent;//确定按钮文字
        /// <summary>
        /// Set by InitCard on each open. It is true only in multi mode with more levels than
        /// screenMaxNum, and it turns horizontal scrolling on.
        /// </summary>
        public bool isCanDrag = false;  //是否可以拉动关卡

        //主面板中的控件
        private Text titleText;
        private Text determineContentText;
        private Button closePanelBtn;//关闭歌曲选择面板按钮
        private Button selectTipCloseBtn;//关闭选择提示UI按钮
        private Button randomSongBtn;//随机选择歌曲按钮
        private Button selectSongBtn;//歌曲选择按钮
        private Button cancelBtn;//选择提示取消按钮
        private Button generateBtn;//选择提示确定按钮
        private GameObject selectSongObj;

        /// <summary>
        /// A hidden template for one level column. NewCardEvent clones it under its own parent, and
        /// its rect size drives the layout in InitCard.
        /// </summary>
        public RectTransform songLevelItemRect;//对应的某一级别歌曲UI：歌曲级别，歌曲内容
        /// <summary>
        /// A hidden template for one song row, found inside the level template. RefreshUI clones it
        /// once per song.
        /// </summary>
        private RectTransform songItemRect;//对每个歌曲的描述：序号+内容+试听
        private RectTransform selectTipRect;//选择提示UI
        private RectTransform m_optionBox;//品类滑动控件内切
        private RectTransform m_bottomRect;//各个歌曲选择界面

        /// <summary>
        /// Sent with the RefreshCourseInfoData event after a successful submit.
        /// </summary>
        private string lessonKey;//当前对课程的key         
        /// <summary>
        /// Read from the "id" of the lesson JSON and sent as lesson_id.
        /// </summary>
        private string courseId;//当前对应课程的id
        private JSONNode songData;//歌曲数据（当前课程对应的全部歌曲数据）
        /// <summary>
        /// Decides how InitCard reads the JSON and which form field SubmitSelectSong sends.
        /// </summary>
        private bool isMultiple;//歌曲选择类型（false=单选模式，true=多选模式)
        #endregion

        /// <summary>
        /// The row whose audition button was pressed last. The next press on a different row resets
        /// this row's play icon.
        /// </summary>
        private SongChoiceCard.SongItemCard curSelectItemCard;//当前选中正在试听的SongItemCard
        /// <summary>
        /// 未选择文字的透明度
        /// </summary>
        public float notSelectSongTextA = 0.8f;
        /// <summary>
        /// 未选择序号背景的透明度
        /// </summary>
        public float notSelectSongIndexBgA = 0.6f;
        /// <summary>
        /// 该项不可播放的透明度
        /// </summary>
        public float notPlaySongTextA = 0.4f;

        /// <summary>
        /// 选中的歌曲字体颜色
        /// </summary>
        public Color selectSongColor = CColor.SetColor(Color.black, "9E43ED");
        /// <summary>
        /// 未选中的字体颜色
        /// </summary>
        public Color notSelectSongColor = CColor.SetColor(Color.black, "FFFFFF");
        /// <summary>
        /// 未选中的序号文字颜色
        /// </summary>
        public Color notSelectSongIndexColor = CColor.SetColor(Color.black, "381668");
        /// <summary>
        /// The list component that creates and recycles level cards. InitCard configures it and
        /// _Update drives it every frame.
        /// </summary>
        private UIComp_List selectBox = new UIComp_List();//对UIComp_List的引用
        /// <summary>
        /// Keyed by level index (SongData.index), so a new pick in a level overwrites that level's
        /// entry. Count is therefore the number of levels with a choice. Example: with 3 levels and
        /// picks in levels 0 and 2, Count is 2, below allLevelCount 3, so the select button stays
        /// disabled.
        /// </summary>
        public Dictionary<int, SongItemData> selectIndex_selectCardDic = new Dictionary<int, SongItemData>();//对应选中的歌曲（类型int表示关卡级别Index，类型对应关卡级别选中的歌曲数据）
        /// <summary>
        /// Holds only the cards that currently exist: _ResetInitData adds each card under its
        /// dataIndex and _Discard removes it.
        /// </summary>
        public Dictionary<int, SongChoiceCard> index_songCardDic = new Dictionary<int, SongChoiceCard>();//面板级别
        /// <summary>
        /// One level column, built through NewCardEvent and bound to songDataArr[dataIndex] in
        /// _ResetInitData. It owns the row objects it clones.
        /// </summary>
        public class SongChoiceCard : UIComp_List.Card
        {
            #region UI组件的引用
            public Text levelText;//歌曲级别 
            public RectTransform songparent;//存放歌曲描述的Root                      
            public SongData cardData;//引用卡牌数据：根据卡牌Index获得数据
            public SongItemCard[] itemCardArr;
            #endregion

            /// <summary>
            /// Caches the row container and the level label from the cloned template.
            /// </summary>
            public void Init(RectTransform m_root)
            {
                RectTransform rt = m_root;

                songparent = rt.GetControl<RectTransform>("song");
                levelText = rt.GetControl<Text>("levelBg/level");

            }

            /// <summary>
            /// Registers the card and links its SongData back to it, so RandomSelectSong can reach
            /// the visible rows. It then builds the rows.
            /// </summary>
            protected override void _ResetInitData()
            {
                ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.index_songCardDic[this.dataIndex] = this;

                //根据当前卡牌的dataindex获取需要初始化的数据
                cardData = ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.songDataArr[dataIndex];
                // Cleared again in _Discard, so SongData.card is non-null only while this card
                // exists.
                cardData.card = this;

                RefreshUI();
            }

            /// <summary>
            /// Clones one row per song in the level and lets each row restore its own highlight
            /// from the selection map.
            /// </summary>
            public void RefreshUI()
            {
                cardData = ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.songDataArr[dataIndex];
                // The level number only means something when there is more than one level, so
                // single mode always hides it. Example: with 3 levels, the card with dataIndex 1
                // shows "2".
                if (ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.songDataArr.Length > 1)
                {
                    levelText.gameObject.getParent().SetActive(true);
                    levelText.text = (cardData.index + 1).ToString();
                }
                else
                {
                    levelText.gameObject.getParent().SetActive(false);
                }
                itemCardArr = new SongItemCard[cardData.itemDataArr.Length];
                for (int i = 0; i < itemCardArr.Length; i++)
                {
                    // The clone inherits the template's hidden state until it is activated below.
                    RectTransform rtf = GameObject.Instantiate(ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.songItemRect);
                    SongItemCard itemCard = new SongItemCard();
                    itemCardArr[i] = itemCard;
                    itemCard.InitUI(rtf, this);
                    // itemData must be set before RefreshData, and the click listeners from InitUI
                    // read it at click time.
                    itemCard.itemData = cardData.itemDataArr[i];

                    // Scale is reset to one after reparenting so the row keeps the template's size
                    // inside the container.
                    itemCard.rootRt.SetParent(songparent);
                    itemCard.rootRt.localScale = Vector3.one;
                    itemCard.rootRt.gameObject.SetActive(true);

                    // Restores the highlight when a recycled card is rebuilt for a level that
                    // already has a choice.
                    itemCard.RefreshData();
                }
            }

            /// <summary>
            /// Unregisters the card, destroys its cloned rows and unlinks its SongData. The choice
            /// stays in selectIndex_selectCardDic, so a later rebuild shows it again.
            /// </summary>
            protected override void _Discard()
            {
                ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.index_songCardDic.Remove(dataIndex);

                if (itemCardArr != null)
                {
                    for (int i = 0; i < itemCardArr.Length; i++)
                    {
                        GameObject.Destroy(itemCardArr[i].rootRt.gameObject);
                    }
                    itemCardArr = null;
                }
                // From now on RandomSelectSong records data for this level but skips its visuals.
                cardData.card = null;
            }

            /// <summary>
            /// Unhighlights every row in this level. Callers do this before highlighting one row,
            /// so at most one row per level looks selected.
            /// </summary>
            public void ClearSelectState()
            {
                if (itemCardArr == null) return;
                for (int i = 0; i < itemCardArr.Length; i++)
                {
                    itemCardArr[i].RefreshSelectState(false);
                }
            }

            /// <summary>
            /// A static link to the panel, set in _Init. Every card and row reaches panel state
            /// through it, so they all act on the last panel initialised.
            /// </summary>
            public class CParameter
            {
                public static ChoiceSongPanel ChoiceSong;
            }

            /// <summary>
            /// 歌曲内容
            /// </summary>
            public class SongItemCard
            {
                #region UI组件的引用
                public Image songBgImg;//歌曲信息BG                                                 
                public Text songIndexText;//歌曲序号字体
                public Text songNameText;//歌曲名字字体
                public Button songAudition;//歌曲试听按钮
                public Button songBgBtn;//歌曲背景按钮，点击可以选中当前歌曲
                public GameObject playObj;//正在播放歌曲状态
                public GameObject suspendObj;//歌曲暂停状态
                public RectTransform songIndexBgRt;//歌曲序号左侧矩阵
                public RectTransform selectSongRect;//选择样式

                #endregion
                /// <summary>
                /// The cloned row object, destroyed in the owning card's _Discard.
                /// </summary>
                public RectTransform rootRt;//当前歌曲描述
                public SongChoiceCard songCard;//对应的歌曲选择卡片
                public SongItemData itemData;//引用歌曲所有选项：每个歌曲类型的选项
                #region 函数
                /// <summary>
                /// Finds the row's controls by child path and wires its two buttons.
                /// RemoveAllListeners runs first, so calling it again does not stack handlers.
                /// </summary>
                public SongItemCard InitUI(RectTransform rootRt, SongChoiceCard card)
                {
                    this.rootRt = rootRt;
                    songCard = card;
                    songBgBtn = rootRt.GetComponent<Button>();
                    songBgImg = rootRt.GetComponent<Image>();
                    selectSongRect = rootRt.GetControl<RectTransform>("selectSong");
                    songIndexBgRt = rootRt.GetControl<RectTransform>("songIndexBg");
                    songIndexText = rootRt.GetControl<Text>("songIndexBg/songIndex");
                    songNameText = rootRt.GetControl<Text>("songName");
                    songAudition = rootRt.GetControl<Button>("songAudition");
                    playObj = rootRt.GetControl<RectTransform>("songAudition/play").gameObject;
                    suspendObj = rootRt.GetControl<RectTransform>("songAudition/suspend").gameObject;
                    //初始化
                    songBgBtn.onClick.RemoveAllListeners();
                    // A row click clears the level's other highlights, records this song for the
                    // level (which may enable the select button), then highlights this row.
                    songBgBtn.onClick.AddListener(() =>
                    {
                        songCard.ClearSelectState();
                        CParameter.ChoiceSong.SetSelectItemData(songCard.cardData.index, itemData);
                        this.RefreshSelectState(true);
                    });
                    songAudition.onClick.RemoveAllListeners();
                    // The audition button works as a toggle. Audio always stops first, and a
                    // different previously pressed row gets its idle icon back. If this row showed
                    // the suspend icon, its song_url plays and the play icon shows; otherwise the
                    // audio stays stopped and the suspend icon returns.
                    songAudition.onClick.AddListener(() =>
                    {
                        U3dSingleton<AudioManager>.Instance.StopMp3();

                        // Comparing songIndexBgRt tells whether the last pressed row is this same
                        // row.
                        if (CParameter.ChoiceSong.curSelectItemCard != null && CParameter.ChoiceSong.curSelectItemCard.songIndexBgRt != this.songIndexBgRt)
                        {
                            CParameter.ChoiceSong.ClearSongAuditionState();
                        }
                        CParameter.ChoiceSong.curSelectItemCard = this;
                        bool isPlay;
                        // An active suspend icon means this row is not playing.
                        if (suspendObj.activeSelf)
                        {
                            isPlay = true;
                            //播放  
                            string songUrl = (string)itemData.jsonData["song_url"];
                            U3dSingleton<AudioManager>.Instance.PlayUrl(songUrl);
                        }
                        else
                        {
                            isPlay = false;
                        }
                        suspendObj.SetActive(!isPlay);
                        playObj.SetActive(isPlay);
                    });
                    return this;
                }

                /// <summary>
                /// Fills the 1-based number and the name, and shows the audition button only when
                /// song_url is non-empty. It highlights the row only if the selection map holds a
                /// song with the same index for this row's level.
                /// </summary>
                public void RefreshData()
                {
                    songIndexText.text = (itemData.index + 1).ToString();
                    songNameText.text = (string)itemData.jsonData["name"];
                    string songUrl = (string)itemData.jsonData["song_url"];
                    if (!string.IsNullOrEmpty(songUrl))
                    {
                        songAudition.gameObject.SetActive(true);
                    }
                    else
                    {
                        songAudition.gameObject.SetActive(false);
                    }
                    bool isSelect = false;
                    Dictionary<int, SongItemData> selectDic = CParameter.ChoiceSong.selectIndex_selectCardDic;
                    if (selectDic.ContainsKey(songCard.cardData.index))
                    {
                        SongItemData data = selectDic[songCard.cardData.index];
                        // Songs are matched by their index within the level, not by object
                        // identity.
                        isSelect = data.index == this.itemData.index;
                    }
                    RefreshSelectState(isSelect);
                }

                /// <summary>
                /// Selected rows show the selectSong frame and take selectSongColor. Unselected
                /// rows go back to the default colours, with the index background's alpha lowered.
                /// </summary>
                public void RefreshSelectState(bool isSelect)
                {
                    var config = CParameter.ChoiceSong;
                    if (isSelect)
                    {
                        selectSongRect.gameObject.SetActive(true);
                        songIndexBgRt.gameObject.setColor(config.selectSongColor);
                        songNameText.gameObject.setColor(config.selectSongColor);
                        songIndexText.gameObject.setColor(config.notSelectSongColor);
                        playObj.gameObject.setColor(config.selectSongColor);
                        suspendObj.gameObject.setColor(config.selectSongColor);
                    }
                    else
                    {
                        selectSongRect.gameObject.SetActive(false);
                        songIndexBgRt.gameObject.setColor(config.notSelectSongColor);
                        songIndexText.gameObject.setColor(config.notSelectSongIndexColor);

                        // Reads back the colour just applied so only its alpha is swapped for
                        // notSelectSongIndexBgA.
                        var fillcolor = songIndexBgRt.gameObject.getColor();

                        songIndexBgRt.gameObject.setColor(new Color(fillcolor.r, fillcolor.g, fillcolor.b, config.notSelectSongIndexBgA));

                        songNameText.gameObject.setColor(new Color(255, 255, 255, config.notSelectSongIndexBgA));
                        playObj.setColor(Color.white);
                        suspendObj.setColor(Color.white);
                    }
                }

                #endregion
            }
            /// <summary>
            /// UIComp_List创建实体//SongChoiceCard的创建函数；init主要是将RectTransform转换为Card   
            /// </summary>
            /// <param name="cardType"></param>
            /// <returns></returns>
            public static UIComp_List.Card NewCardEvent(string cardType)
            {
                // InitCard assigns this factory to para.onNewCardEvent. It clones the level
                // template next to the template, resets the scale, and lets Init and InitBase bind
                // the clone to the card.
                RectTransform rf = GameObject.Instantiate(ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.songLevelItemRect);
                rf.SetParent(ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong.songLevelItemRect.parent);
                rf.localScale = Vector3.one;

                SongChoiceCard card = new SongChoiceCard();
                card.Init(rf);
                card.InitBase(rf, cardType);
                return card;
            }
        }
        /// <summary>
        /// 每个级别歌曲选择类型和起始序号
        /// </summary>
        public class SongData
        {
            /// <summary>
            /// Also the key in selectIndex_selectCardDic and the source of the level label.
            /// </summary>
            public int index;//对应的数据下标
            /// <summary>
            /// Always "SongCard" in InitCard. It is used both for SetCardTypeInfo and for the
            /// list's data array.
            /// </summary>
            public string typeTag;//对应Card的类型
            public JSONNode jsonArrItem;//每个级别的歌曲信息集合
            public SongItemData[] itemDataArr;//每个歌曲的选择数据
            /// <summary>
            /// The card showing this level, or null while none exists.
            /// </summary>
            public SongChoiceCard card;

            public SongData(int index)
            {
                this.index = index;
            }
        }
        /// <summary>
        /// One song: index is its position within its level, and jsonData supplies "name",
        /// "song_url" and "id".
        /// </summary>
        public class SongItemData
        {
            public SongData parent;
            public int index;
            public JSONNode jsonData;
            public SongItemData(SongData parent, int index, JSONNode data)
            {
                this.parent = parent;
                this.index = index;
                this.jsonData = data;
            }
        }
        /// <summary>
        /// 显示界面，其各个参数对应
        /// </summary>
        public UIComp_List.CParamer para;
        /// <summary>
        /// Rebuilt on every InitCard and indexed by each card's dataIndex.
        /// </summary>
        public SongData[] songDataArr;//对选择歌曲数据类引用

        /// <summary>
        /// The number of levels that need a choice before the select button enables. It is 1 in
        /// single mode.
        /// </summary>
        public int allLevelCount;

        /// <summary>
        /// Taken from the "onCompleteCallback" open parameter and invoked after a successful
        /// submit, before the panel closes.
        /// </summary>
        private System.Action onCompleteCallBack;



        protected override string _GetUIPrefabPath()
        {
            if (prefabPath != null)
            {
                return prefabPath;
            }
            return "Prefabs/Course/ChoiceSongPanel";
        }

        protected override Transform _GetUIParent()
        {
            if (parent != null)
            {
                return parent;
            }
            return UIBase.uiLayer3_ui;
        }

        /// <summary>
        /// Finds the controls by path, hides the templates and the confirm tip, and disables the
        /// select button until every level has a choice. It also registers this panel for the cards
        /// and wires the button handlers.
        /// </summary>
        protected override void _Init()
        {
            //主面板
            titleText = m_rootRt.GetControl<Text>("title");
            closePanelBtn = m_rootRt.GetControl<Button>("close");
            selectTipCloseBtn = m_rootRt.GetControl<Button>("selectTip/courseSelect/close");
            randomSongBtn = m_rootRt.GetControl<Button>("randomSong");
            selectSongBtn = m_rootRt.GetControl<Button>("selectBtn");
            // This label's alpha is changed by IsChoiceComplete to show whether selection is
            // possible.
            selectSongObj = selectSongBtn.gameObject.getChildByName("Text");
            determineContentText = selectSongObj.GetComponent<Text>();

            selectTipRect = m_rootRt.GetControl<RectTransform>("selectTip");
            cancelBtn = selectTipRect.GetControl<Button>("courseSelect/cancel");
            generateBtn = selectTipRect.GetControl<Button>("courseSelect/generate");
            m_optionBox = m_rootRt.GetControl<RectTransform>("optionBox");
            m_bottomRect = m_optionBox.GetControl<RectTransform>("courseList");
            songLevelItemRect = m_bottomRect.GetControl<RectTransform>("levelSong");
            songItemRect = songLevelItemRect.GetControl<RectTransform>("song/songItem");
            songItemRect.gameObject.SetActive(false);
            songLevelItemRect.gameObject.SetActive(false);
            selectTipRect.gameObject.SetActive(false);
            selectSongBtn.interactable = false;

            // This must happen before any card is created, because NewCardEvent and the card
            // methods read it.
            ChoiceSongPanel.SongChoiceCard.CParameter.ChoiceSong = this;

            // Closing stops any audition that is playing.
            closePanelBtn.onClick.AddListener(() =>
            {
                U3dSingleton<AudioManager>.Instance.StopMp3();
                UIManage.Close(tag);
            });

            selectTipCloseBtn.onClick.AddListener(() =>
            {
                selectTipRect.gameObject.SetActive(false);
            });

            randomSongBtn.onClick.AddListener(() =>
            {
                RandomSelectSong();
            });

            // The select button only opens the confirm tip; submission happens from generateBtn.
            selectSongBtn.onClick.AddListener(() =>
            {
                selectTipRect.gameObject.SetActive(true);
            });

            cancelBtn.onClick.AddListener(() =>
            {
                selectTipRect.gameObject.SetActive(false);
            });

            // isShowChoicePanel is cleared before the request. On success the tip closes, audio
            // stops, the caller's callback runs, the panel closes and two refresh events go out.
            // On failure the panel and tip stay open.
            generateBtn.onClick.AddListener(() =>
            {
                Singleton<ApplicationData>.Instance.isShowChoicePanel = false;
                SubmitSelectSong(() =>
                {
                    selectTipRect.gameObject.SetActive(false);
                    U3dSingleton<AudioManager>.Instance.StopMp3();
                    
                    onCompleteCallBack?.Invoke();
                    
                    UIManage.Close(tag);
                    
                    Singleton<CEventManager>.Instance.Send("RefreshCourseLessonInfoUI", 0);
                    Singleton<CEventManager>.Instance.Send("RefreshCourseInfoData", lessonKey);
                });
            });

        }

        /// <summary>
        /// The list needs this per-frame call to update its cards.
        /// </summary>
        protected override void _Update(float deltaTime)
        {
            if (selectBox != null)
            {
                selectBox.UpdateCard();
            }
        }

        /// <summary>
        /// Every selection goes through here, so the select button's state is recomputed after each
        /// change.
        /// </summary>
        private void SetSelectItemData(int cardIndex, SongItemData data)
        {
            selectIndex_selectCardDic[cardIndex] = data;
            IsChoiceComplete();
        }
        //选择界面随机挑选，开始进入下一节课程
        private void RandomSelectSong()
        {
            // Picks a random song for each level. Random.Range with int bounds excludes the upper
            // bound, so 4 songs give an index from 0 to 3.
            for (int i = 0; i < songDataArr.Length; i++)
            {
                SongData songData = songDataArr[i];
                int curIndex = UnityEngine.Random.Range(0, songData.itemDataArr.Length);
                SongItemData curItem = songData.itemDataArr[curIndex];
                // Visible rows are updated only while the level's card exists. The choice is
                // recorded either way.
                if (songData.card != null)
                {
                    songData.card.ClearSelectState();
                    SetSelectItemData(songData.index, curItem);
                    songData.card.itemCardArr[curIndex].RefreshSelectState(true);
                }

                SetSelectItemData(songData.index, curItem);
            }
        }

        /// <summary>
        /// Only resets the icons of the last audition row to idle; it does not stop the audio.
        /// </summary>
        public void ClearSongAuditionState()
        {
            if (curSelectItemCard != null && curSelectItemCard.playObj != null && curSelectItemCard.suspendObj != null)
            {
                curSelectItemCard.playObj.SetActive(false);
                curSelectItemCard.suspendObj.SetActive(true);
            }
        }

        /// <summary>
        /// Enables the select button and fully shows its label once every level has an entry;
        /// otherwise it disables the button and fades the label to notPlaySongTextA. Example: in
        /// single mode allLevelCount is 1, so the first pick enables it.
        /// </summary>
        private void IsChoiceComplete()
        {
            if (selectIndex_selectCardDic.Count >= allLevelCount)
            {
                selectSongBtn.interactable = true;
                PanelExtends.setColor(selectSongObj, new Color(255, 255, 255, 1));
            }
            else
            {
                selectSongBtn.interactable = false;
                PanelExtends.setColor(selectSongObj, new Color(255, 255, 255, notPlaySongTextA));
            }
        }

        /// <summary>
        /// Reads the lesson JSON ("data"), "key", the song JSON ("choicesong"), the callback and
        /// "isMultiple". It then rebuilds the cards, scrolls to the first one, and resets the
        /// audition icons and the button state.
        /// </summary>
        protected override void _Open(Dictionary<string, object> paraDic)
        {
            JSONNode lesson = paraDic.GetObj<JSONNode>("data");
            lessonKey = paraDic.GetStr("key");
            courseId = lesson["id"];
            songData = paraDic.GetObj<JSONNode>("choicesong");
            onCompleteCallBack = paraDic.GetObj<System.Action>("onCompleteCallback");

            isMultiple = paraDic.GetBool("isMultiple");
            // Cleared before InitCard so the rebuilt rows show no stale highlight.
            selectIndex_selectCardDic.Clear();
            InitCard(songData);
            selectBox.SetIndexPos(0);
            ClearSongAuditionState();
            IsChoiceComplete();
        }

        /// <summary>
        /// In multi mode jsonNode is an array of levels, each an array of songs. In single mode
        /// jsonNode is the song array itself, wrapped into one level.
        /// </summary>
        private void InitCard(JSONNode jsonNode)
        {
            para = selectBox.paramer;
            para.m_bottom = m_bottomRect;
            para.m_optionBox = m_optionBox;
            para.isHorizontal = true;
            para.onNewCardEvent = ChoiceSongPanel.SongChoiceCard.NewCardEvent;
            
            float width = m_rootRt.rect.width;
            // These defaults are kept only when dragging is enabled.
            float startOffect = 80;
            float cardInterval = 100;

            // Dragging is used only when there are more levels than fit on screen. Otherwise all
            // levels are laid out on one screen.
            if (isMultiple && jsonNode.Count > screenMaxNum)
            {
                isCanDrag = true;
            }
            else
            {
                // In single mode, or with one level, screenMaxNum stays 1 on this instance
                // afterwards. Later opens compare the level count against 1.
                if (!isMultiple || jsonNode.Count == 1) screenMaxNum = 1;
                isCanDrag = false;
            }

            if (!isMultiple)
            {
                titleContent = "请选择接下来您想要弹唱的歌曲";
                selectContent = "开始学习";
            }
            else
            {
                titleContent = "选出课程中每个级别想要学习的歌曲";
                selectContent = "确定";
            }

            if (isCanDrag)
            {
                UnityEngine.UI.ScrollRect scrollRect = m_optionBox.GetControl<UnityEngine.UI.ScrollRect>("");
                scrollRect.horizontal = true;
            }
            else
            {
                // Splits the width into screenMaxNum equal slots. Example: width 1200,
                // screenMaxNum 2 and card width 400 give startOffect 1200/4 - 200 = 100 and
                // cardInterval 600 - 400 = 200.
                startOffect = width / (screenMaxNum * 2) - songLevelItemRect.rect.width / 2;
                cardInterval = width / screenMaxNum - songLevelItemRect.rect.width;
                UnityEngine.UI.ScrollRect scrollRect = m_optionBox.GetControl<UnityEngine.UI.ScrollRect>("");
                scrollRect.horizontal = false;
            }
            // Assigned after both branches. In single mode, startOffect is replaced again below.
            para.startOffect = startOffect;
            para.cardInterval = cardInterval;
            // Drops the card types from the previous open before they are registered again.
            para.ClearCardType();
            if (isMultiple)
            {
                //多选
                allLevelCount = jsonNode.Count;
                // Each level becomes one SongData and each song within it one SongItemData.
                songDataArr = new SongData[jsonNode.Count];

                for (int i = 0; i < jsonNode.Count; i++)
                {
                    var songItem = jsonNode[i];
                    SongData data = new SongData(i);
                    data.jsonArrItem = songItem;
                    data.typeTag = "SongCard";
                    songDataArr[i] = data;
                    para.SetCardTypeInfo(data.typeTag, songLevelItemRect.rect.width, songLevelItemRect.rect.height);

                    data.itemDataArr = new SongItemData[songItem.Count];
                    for (int j = 0; j < songItem.Count; j++)
                    {
                        //创建对每个歌曲单独选择数据：userData
                        data.itemDataArr[j] = new SongItemData(data, j, songItem[j]);
                    }
                }

            }
            else
            {
                // Centres the single column on the canvas width. Example: screen width 1920 and
                // card width 400 give 760.
                para.startOffect = CCanvas.uiScreenSize.x * 0.5f - songLevelItemRect.rect.width * 0.5f;
                //单选
                allLevelCount = 1;
                songDataArr = new SongData[allLevelCount];
                for (int i = 0; i < songDataArr.Length; i++)
                {
                    SongData data = new SongData(i);
                    data.jsonArrItem = jsonNode;
                    data.typeTag = "SongCard";
                    songDataArr[i] = data;
                    para.SetCardTypeInfo(data.typeTag, songLevelItemRect.rect.width, songLevelItemRect.rect.height);

                    data.itemDataArr = new SongItemData[jsonNode.Count];
                    for (int j = 0; j < jsonNode.Count; j++)
                    {
                        //创建对每个歌曲单独选择数据：userData
                        data.itemDataArr[j] = new SongItemData(data, j, jsonNode[j]);
                    }
                }

            }
            // The list gets one type tag per level, so it creates one card for each entry in
            // songDataArr.
            selectBox.Init();
            selectBox.SetCurrDataArr(songDataArr.Select(n => n.typeTag).ToArray(), true);
            titleText.text = titleContent;
            determineContentText.text = selectContent;
        }

        /// <summary>
        /// 提交课程选择
        /// </summary>
        public void SubmitSelectSong(System.Action action)
        {
            // In multi mode, every chosen song's "id" goes into a JSON array under
            // select_song_ids. In single mode, the one entry's id goes under select_song_id. Both
            // modes send lesson_id.
            Dictionary<string, string> formData = new Dictionary<string, string>();
            if (isMultiple)
            {
                JsonData songIds = new JsonData();
                foreach (SongItemData data in selectIndex_selectCardDic.Values)
                {
                    string id = (string)data.jsonData["id"];
                    songIds.Add(id);
                }
                formData["select_song_ids"] = songIds.ToJson();
            }
            else
            {
                // Single mode has one level, and the select button stays disabled until it has a
                // choice, so index 0 exists here.
                var songIdArr = selectIndex_selectCardDic.Values.ToArray();
                //单选
                formData["select_song_id"] = (string)songIdArr[0].jsonData["id"];
            }

            formData["lesson_id"] = courseId;//课程ID

            // The wait overlay is closed in the response handler on both success and failure.
            SystemTipsUI.WaitOpen("加载中...", EWaitType.DARK);//开启等待
            string formURL = CommParameterAdapter.getAPIBaseUrlV4() + "student/select_song2";
            APIRequest.Create("").Send(HTTPMethods.Get, formURL, formData, (apiRequest, isSuccess, responseText) =>
              {
                  SystemTipsUI.WaitClose();
                  if (isSuccess)
                  {
                      action();
                  }
                  else
                  {
                      SystemTipsUI.TipsView("网络错误");
                  }
              });

        }

    }
}
