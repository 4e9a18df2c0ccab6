/*
 * Runs the screen shown after a lesson is finished. _Open parses the JSON passed in, plays a
 * looping background video chosen by star count and a tip audio, fills the hint rows, and copies
 * next-lesson data into the shared LessonData singleton. When no tip text was passed, a six-step
 * countdown labelled "countTime" advances on its own. Going on always passes through
 * goNextLessonCallback and then CheckIsNeedChoiceSong, which either opens a song picker or calls
 * loadResource to open the loading scene. SetNextLessonData must run before goNextLessonCallback,
 * because that method reads the next lesson id and flags back from LessonData.
 */
using AIMusic;
using BestHTTP;
using CSAdapter;
using CSimpleJSON;
using CSUtils;
using DG.Tweening;
using System.Collections.Generic;
using U3dComm;
using U3dHotfix.IGames;
using U3dUtils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UI00;
using XLua;

namespace CourseList
{
    public class LessonSharePanel : UIBase
    {
        /// <summary>
        /// The static prefabPath overrides the default prefab for every instance for as long as it
        /// is not null.
        /// </summary>
        protected override string _GetUIPrefabPath()
        {
            if (null != prefabPath)
            {
                return prefabPath;
            }

            return "Prefabs/Course/LessonSharePanel";
        }
        /// <summary>
        /// Like the prefab path, the static parent replaces the default layer whenever it is set.
        /// </summary>
        protected override Transform _GetUIParent()
        {
            if (parent != null)
            {
                return parent;
            }

            return uiLayer3_ui;
        }

        /// <summary>
        /// The blast effect is hidden and the count-down stopped on close. _Open turns them on again.
        /// </summary>
        protected override void _Close()
        {
            effectObj.gameObject.SetActive(false);
            // Removing the "countTime" delay keeps the countdown from calling goNextLessonCallback
            // after the panel has closed.
            CDelay.RemoveDelay("countTime");
        }

        private const string tag = "LessonSharePanel";

        /// <summary>
        /// These are static, so a value set for one opening stays in force for every later
        /// LessonSharePanel until it is set back to null.
        /// </summary>
        public static string prefabPath;
        public static Transform parent;

        private GameObject effectObj;
        private Text lessonNameText;
        private Text continueText;
        private Text progressText;
        private Image bgImg;
        private Button restartBtn;
        private Button continueBtn;
        private Button backBtn;
        private Button saveBtn;
        private Transform effectParent;
        private RectTransform correctRt;
        private RectTransform contentItemRt;
        private Text contentText;
        /// <summary>
        /// This is a pool of hint rows kept across openings. ShowTip reuses rows by index and only
        /// creates more when there are more hints than rows.
        /// </summary>
        private List<ContentObjData> contentList = new List<ContentObjData>();
        /// <summary>
        /// These are templates taken from the children of "effect". CreatEffectTip picks index 0 to
        /// 4, so it needs at least five children.
        /// </summary>
        private List<GameObject> effectList = new List<GameObject>();
        /// <summary>
        /// Spawned effect clones. ShowEffect makes them fall and _Update fades them in.
        /// </summary>
        private List<GameObject> creatEffectList = new List<GameObject>();
        /// <summary>
        /// These are half the root size, measured once in _Init, and they bound the random spawn
        /// positions of the effects.
        /// </summary>
        private float height;
        private float width;
        /// <summary>
        /// A single alpha value shared by all spawned effects, capped at 1.
        /// </summary>
        private float transparentProgress;
        private bool isCombineMode;
        private bool isShowEffect;
        private int isUnlock;
        /// <summary>
        /// A value of 0 means there is no next lesson. SetNextLessonData then clears
        /// next_lesson_id, and ShowTip hides the progress block.
        /// </summary>
        private int nextLesson;
        private JSONNode songData;
        private JSONNode lessonBackData;
        private JSONNode currLessonData;
        private AudioClip sound_audio;
        private AudioSource playAudioSource;
        private CSVideoPlayer csVideoPlayer;
        private string tipContent;
        /// <summary>
        /// When this is 1 and the lesson data has is_whole_song set to 1, the button label comes
        /// from skip_view_score_txt and the end of the course leads to MultiScoreSence.
        /// </summary>
        private int is_customization = 0;
        /// <summary>
        /// Runs once per panel instance. It finds the controls by child path, collects the effect
        /// templates, measures the half sizes and wires the four buttons. Controls that are missing
        /// from the prefab would only surface later, when they are used.
        /// </summary>
        protected override void _Init()
        {
            bgImg = UITools.GetControl<Image>(m_rootRt, "bg");
            lessonNameText = UITools.GetControl<Text>(m_rootRt, "lessonName");
            restartBtn = UITools.GetControl<Button>(m_rootRt, "restart");
            continueBtn = UITools.GetControl<Button>(m_rootRt, "continue");
            continueText = UITools.GetControl<Text>(continueBtn, "Text");
            progressText = UITools.GetControl<Text>(m_rootRt, "progress/Text");
            backBtn = UITools.GetControl<Button>(m_rootRt, "back");
            saveBtn = UITools.GetControl<Button>(m_rootRt, "preservation");
            contentItemRt = UITools.GetControl<RectTransform>(m_rootRt, "tip/contentItem");
            correctRt = UITools.GetControl<RectTransform>(m_rootRt, "Image");

            // The row template stays hidden. CreatItem clones it, and the clones start inactive
            // until SetItemData turns them on.
            contentItemRt.gameObject.SetActive(false);
            effectObj = UITools.GetControl<RectTransform>(m_rootRt, "effect_blastBar2").gameObject;
            effectParent = UITools.GetControl<RectTransform>(m_rootRt, "effect");
            contentText = UITools.GetControl<Text>(m_rootRt, "complete");

            playAudioSource = m_rootRt.gameObject.AddComponent<AudioSource>();
            sound_audio = MainAssetsManager.Load("Audios/sound_audio") as AudioClip;
            for (int i = 0; i < effectParent.childCount; i++)
            {
                effectList.Add(effectParent.GetChild(i).gameObject);
            }
            // For example, a root of 1080 by 1920 gives width 540 and height 960, so effects spawn
            // with x between -540 and 540.
            height = m_rootRt.rect.height / 2;
            width = m_rootRt.rect.width / 2;
            csVideoPlayer = CSVideoPlayer.GetObj(bgImg.transform);
            // Restart closes the panel and sends currLessonData back through the event manager, so
            // the same lesson opens again.
            restartBtn.onClick.AddListener(() =>
            {
                UIManage.Close(tag);
                Singleton<CEventManager>.Instance.Send("OpenLessonCourse", currLessonData);
            });
            // The countdown is removed first so that it can't trigger a second advance. The label
            // is reset without a count, and LessonData is refreshed before the advance.
            continueBtn.onClick.AddListener(() =>
            {
                CDelay.RemoveDelay("countTime");
                if(is_customization == 1 && lessonBackData["is_whole_song"] != null && lessonBackData["is_whole_song"].AsInt == 1)
                {
                    if(!string.IsNullOrEmpty(lessonBackData["skip_view_score_txt"]))
                    {
                        continueText.text = lessonBackData["skip_view_score_txt"];
                    }
                    else
                    {
                        continueText.text = "继续学习";
                    }
                }
                else
                {
                    continueText.text = "继续学习";
                }
                SetNextLessonData();
                goNextLessonCallback();
            });
            // After closing, a lesson that reported isunlock 1 opens LightingCourseTipPanel with
            // the song data.
            backBtn.onClick.AddListener(() =>
            {
                UIManage.Close(tag);
                if (isUnlock == 1)
                {
                    UIManage.OpenObj("LightingCourseTipPanel",
                    "data", songData, "isUnlock", 1);
                }
            });
            saveBtn.onClick.AddListener(() =>
            {
                SnapshotScreen();
            });
        }

        /// <summary>
        /// Expects the keys data, songData, currLessonData, isunlock and nextLesson, plus optional
        /// tipContent and is_customization. The three JSON values are parsed from their ToString
        /// text. The two integers go through int.Parse, which throws on text that is not a number.
        /// </summary>
        protected override void _Open(Dictionary<string, object> paraDic)
        {
            lessonBackData = JSON.Parse(paraDic.GetObj("data").ToString());
            songData = JSON.Parse(paraDic.GetObj("songData").ToString());
            currLessonData = JSON.Parse(paraDic.GetObj("currLessonData").ToString());
            isUnlock = int.Parse(paraDic.GetObj("isunlock").ToString());
            nextLesson = int.Parse(paraDic.GetObj("nextLesson").ToString());
            tipContent = paraDic.GetObj<string>("tipContent");
            // 0 is given as the fallback, so leaving out is_customization behaves as the normal
            // course flow.
            is_customization = int.Parse(paraDic.GetObj("is_customization", 0).ToString());

            CImage.UIFullScreenAdapter(bgImg, true, true);
            // The check mark grows from a scale of 0.1 to 1 over half a second with a bouncing
            // ease.
            correctRt.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            correctRt.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
            // With a completed count of 3 and a lesson count of 10, this shows "3/10". If either
            // value is empty, the text is hidden by the next check.
            progressText.text = (string)lessonBackData["completed_lesson_count"] + "/" + (string)lessonBackData["lesson_count"];
            if (string.IsNullOrEmpty(lessonBackData["completed_lesson_count"]) || string.IsNullOrEmpty(lessonBackData["lesson_count"]))
            {
                progressText.gameObject.SetActive(false);
            }

            //播放语音
            string audioUrl = lessonBackData["getpast_tips_audio_url"].AsStr;
            int star = lessonBackData["lesson_star"].AsInt;
            // The star count is padded to two digits, so 3 stars selects "03.mp4" in the
            // settlement video folder.
            string videoPath = MainAssetsManager.GetZipDirPath("Assets/Art/fileZipDir/Video/IGSettlementPanel/" + star.ToString("00") + ".mp4");
            csVideoPlayer.parameter.palyEnd = CSVideoPlayer.PalyEnd.LoopCurrent;  // 循环播放
            csVideoPlayer.parameter.bgIsCanClick = false;
            csVideoPlayer.Load(videoPath, "");
            csVideoPlayer.Play();

            // LessonData is filled here already, so it holds this lesson's next-lesson data even
            // before the user presses anything.
            SetNextLessonData();

            var flag = false;
            U3dSingleton<AudioManager>.Instance.PlayMp3(audioUrl, null, null, 1);
            ShowEffect();
            ShowTip(lessonBackData);
            if(is_customization == 1 && lessonBackData["is_whole_song"] != null && lessonBackData["is_whole_song"].AsInt == 1)
            {
                if (!string.IsNullOrEmpty(lessonBackData["skip_view_score_txt"]))
                {
                    continueText.text = lessonBackData["skip_view_score_txt"];
                }
                else
                {
                    continueText.text = "继续学习";
                }
            }
            else
            {
                continueText.text = "继续学习";
            }
            // The countdown only runs when no custom tip was passed. With a tip, the user has to
            // press continue.
            if (string.IsNullOrEmpty(tipContent))
            {
                CDelay.Delay(1, 6, "countTime").SetCallGo(m_rootRt).onCallback = (delay) =>
                {
                    // The count is 6 minus the finished loops. While it is above zero it is shown
                    // in brackets after the label, and at zero the panel advances on its own.
                    var count = 6 - delay.currLoopCount;
                    if (count == 0)
                    {
                        // This stops the fade in _Update before leaving.
                        isShowEffect = false;
                        SetNextLessonData();
                        goNextLessonCallback();
                        if(is_customization == 1 && lessonBackData["is_whole_song"] != null && lessonBackData["is_whole_song"].AsInt == 1)
                        {
                            if (!string.IsNullOrEmpty(lessonBackData["skip_view_score_txt"]))
                            {
                                continueText.text = lessonBackData["skip_view_score_txt"];
                            }
                            else
                            {
                                continueText.text = "继续学习";
                            }
                        }
                        else
                        {
                            continueText.text = "继续学习";
                        }
                    }
                    else
                    {
                        if(is_customization == 1 && lessonBackData["is_whole_song"] != null && lessonBackData["is_whole_song"].AsInt == 1)
                        {
                            if (!string.IsNullOrEmpty(lessonBackData["skip_view_score_txt"]))
                            {
                                continueText.text = (string)lessonBackData["skip_view_score_txt"] + " (" + count + ")";
                            }
                            else
                            {
                                continueText.text = "继续学习 (" + count + ")";
                            }
                        }
                        else
                        {
                            continueText.text = "继续学习 (" + count + ")";
                        }
                    }
                };
            }
            // The blast effect is turned on at every opening, because _Close and loadResource hide
            // it.
            effectObj.gameObject.SetActive(true);
            if (string.IsNullOrEmpty(tipContent))
            {
                contentText.text = "恭喜你通过本节课程";
            }
            else
            {
                contentText.text = tipContent;
            }
            flag = false;
            // Only lessons flagged with favorable_comment_popup equal to 1 ask the server whether
            // to show a rating or coupon popup.
            if (lessonBackData["favorable_comment_popup"] != null && lessonBackData["favorable_comment_popup"].AsInt == 1)
            {
                flag = true;
            }

            if (flag == true)
            {
                checkNeedJumpToAppStore((string)lessonBackData["lesson_id"]);
            }
        }
        /// <summary>
        /// Fades in the spawned effects only after ShowEffect has set isShowEffect. It uses
        /// Time.deltaTime rather than the deltaTime parameter.
        /// </summary>
        protected override void _Update(float deltaTime)
        {
            if (isShowEffect)
            {
                for (int i = 0; i < creatEffectList.Count; i++)
                {
                    GameObject tempObj = creatEffectList[i];
                    // The shared value grows once per item in each frame. With two effects and a
                    // frame of 0.02 seconds it rises by 0.008, so more effects reach full alpha
                    // sooner than the 5 seconds a single one takes.
                    transparentProgress += Time.deltaTime / 5;
                    if (transparentProgress >= 1)
                    {
                        transparentProgress = 1;
                    }
                    tempObj.setAlphaAll(transparentProgress);
                }
            }
        }
        /// <summary>
        /// Hides all pooled rows first, then shows one row for each entry in hint_content. For
        /// example, with 3 pooled rows and 5 hints, 3 rows are reused and 2 are created. With 2
        /// hints, the third row stays hidden.
        /// </summary>
        private void ShowTip(JSONNode data)
        {
            ClearItemStatue();
            lessonNameText.text = (string)currLessonData["data"]["name"] + "  " + (string)currLessonData["data"]["sub_name"];
            if (nextLesson == 0)
            {
                // This hides the whole progress block on the last lesson. That is separate from
                // _Open, which hides only the text when the counts are missing.
                progressText.gameObject.getParent().SetActive(false);
            }
            else
            {
                progressText.gameObject.getParent().SetActive(true);
            }
            int count = data["hint_content"].Count;
            for (int i = 0; i < count; i++)
            {
                if (i < contentList.Count)
                {
                    SetItemData(data["hint_content"][i], contentList[i]);
                }
                else
                {
                    CreatItem(data["hint_content"][i]);
                }
            }
        }
        /// <summary>
        /// The clone is placed under the same parent as the template, so it joins the same layout,
        /// and it is added to the pool for later openings.
        /// </summary>
        private void CreatItem(JSONNode data)
        {
            var item = UnityEngine.Object.Instantiate(contentItemRt.gameObject);
            item.transform.SetParent(contentItemRt.parent);
            ContentObjData _ContentObjData = new ContentObjData();
            _ContentObjData.contentObj = item;
            _ContentObjData.contentText = UITools.GetControl<Text>(item, "content");
            SetItemData(data, _ContentObjData);
            contentList.Add(_ContentObjData);
        }

        private void SetItemData(JSONNode data, ContentObjData objData)
        {
            objData.contentObj.SetActive(true);
            objData.contentText.text = data;
        }

        /// <summary>
        /// Copies this lesson's next-step data into LessonData. Each flag becomes true only when
        /// its field equals 1. This runs at open, on continue and at the end of the countdown, and
        /// each run writes the same values again.
        /// </summary>
        private void SetNextLessonData()
        {
            Singleton<LessonData>.Instance.next_lesson_id = lessonBackData["next_lesson_id"];
            Singleton<LessonData>.Instance.is_need_choiceSong = (lessonBackData["is_need_select_song"].AsInt == 1) ? true : false;
            Singleton<LessonData>.Instance.next_choiceSongData = lessonBackData["songs"];
            Singleton<LessonData>.Instance.courseData.courseId = lessonBackData["course_id"];
            Singleton<LessonData>.Instance.courseData.courseName = lessonBackData["course_name"];
            var purchase = (int)lessonBackData["is_next_lesson_purchased"];
            Singleton<LessonData>.Instance.is_next_lesson_purchased = purchase == 1 ? true : false;
            var profile = (int)lessonBackData["free_experience"];
            Singleton<LessonData>.Instance.free_experience = profile == 1 ? true : false;
            // Forcing the id to null makes goNextLessonCallback take its "no next lesson" branch,
            // whatever the server sent.
            if (nextLesson == 0)
            {
                Singleton<LessonData>.Instance.next_lesson_id = null;
            }
        }

        /// <summary>
        /// Clones one of the first five templates under the effect parent. The x position is picked
        /// between -width and width and the y position between -100 and height, and the clone is
        /// then tracked for the fall and the fade.
        /// </summary>
        private void CreatEffectTip()
        {
            var randomInd = Random.Range(0, 5);
            Vector3 pos = new Vector3(Random.Range(-width, width), Random.Range(-100, height), 0);
            GameObject effect = UnityEngine.Object.Instantiate(effectList[randomInd]);
            effect.setParent(effectParent.gameObject);
            effect.setPosition(pos);
            creatEffectList.Add(effect);
        }
        /// <summary>
        /// Each tracked effect falls to a y of minus the screen height minus 400 (for a 1920
        /// screen, -2320) and is turned off when it arrives. The fade starts after 0.3 seconds.
        /// </summary>
        private void ShowEffect()
        {
            for (int i = 0; i < creatEffectList.Count; i++)
            {
                GameObject tempObj = creatEffectList[i];
                // The integer form of Random.Range excludes its upper bound, so each fall lasts 50
                // to 54 seconds.
                int time = Random.Range(50, 55);
                tempObj.GetComponent<RectTransform>().DOMoveY(-Screen.height - 400, time).SetAutoKill().OnComplete(() => { tempObj.SetActive(false); });
            }
            CDelay.Delay(0.3f, false, "ShowEffect").SetCallGo(m_rootRt).onCallback = (delay) =>
            {
                isShowEffect = true;
            };
        }
        private void ClearItemStatue()
        {
            for (int i = 0; i < contentList.Count; i++)
            {
                contentList[i].contentObj.SetActive(false);
            }
        }
        /// <summary>
        /// Reads next_lesson_id from LessonData, so SetNextLessonData must already have run. The
        /// local nextLesson hides the field of the same name. An empty id or "0" means there is no
        /// next lesson, which shows a tip and closes the panel.
        /// </summary>
        private void goNextLessonCallback()
        {
            U3dSingleton<AudioManager>.Instance.PlaySoundEffect(AudioManager.SoundEffect.LessonOne);
            GA.Event("home-405");
            var nextLesson = Singleton<LessonData>.Instance.next_lesson_id;
            var isSame = false;
            // isSame stays false unless isCombineMode is true.
            if (isCombineMode)
            {
                isSame = Singleton<LessonData>.Instance.is_next_combine;
            }
            if (!string.IsNullOrEmpty(nextLesson) && nextLesson != "0")
            {
                // A guest can only go on when the next lesson is a free experience. Otherwise the
                // login panel opens and this panel closes.
                if (!Singleton<UserHelper>.Instance.isLogin && Singleton<LessonData>.Instance.free_experience == false)
                {
                    Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");
                    UIManage.Close(tag);
                }
                else if(LessonDownloadManager.Instance.isDownloading)
                {
                    // Only one lesson can download at a time, so the user is told to try again
                    // later and the panel stays open.
                    Singleton<Tipsmanager>.Instance.ShowTips(TipType.Text,this.m_rootRt.gameObject, "已经有课程正在下载，请稍后再试。");
                }
                else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    // On mobile data the user is asked first. The dialog is always popped, and
                    // only button index 1 goes on to the download.
                    Singleton<PanelManager>.Instance.ShowDialogPanel(delegate(int index)
                    {
                        Singleton<PanelManager>.Instance.PopPanel();
                        if(index == 1)
                            CheckIsNeedChoiceSong(nextLesson, isSame, () => { loadResource(nextLesson, isSame); });
                    }, "提示", "当前在非WIFI网络环境，继续下载课件将消耗流量", "继续下载", "取消", m_rootRt.gameObject);
                }
                else
                {
                    CheckIsNeedChoiceSong(nextLesson, isSame, () => { loadResource(nextLesson, isSame); });
                }
            }
            else
            {
                // 没有下一课了
                Singleton<Tipsmanager>.Instance.ShowTips(TipType.Text, m_rootRt.gameObject, "没有下一课了");
                // The panel closes before the jump, so the score scene opens without it.
                UIManage.Close(tag);
                if (is_customization == 1 && lessonBackData["is_whole_song"] != null && lessonBackData["is_whole_song"].AsInt == 1)
                {
                    // 跳转到 强制公演
                    JumpToMultiScoreSence();
                }
            }
        }

        /// <summary>
        /// Requests score/view_score for this lesson's score_lesson_id and instrument. On success
        /// with an error of 0, it opens MultiScoreSence with the raw response, the purchase flag,
        /// and source_type and limit_study_time from unbuy_score_data. Other results show the
        /// server message or a network error.
        /// </summary>
        private void JumpToMultiScoreSence()
        {
            var url = CommParameterAdapter.getAPIBaseUrlV4() + "score/view_score";
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["score_lesson_id"] = lessonBackData["score_lesson_id"];
            data["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
            Singleton<PanelManager>.Instance.ShowToast(2, "正在加载");
            APIRequest.Create("").Send(HTTPMethods.Get, url, data, (request, success, text) =>
            {
                // The loading toast is hidden on every reply, whether it succeeded or failed.
                Singleton<PanelManager>.Instance.HideToast();
                if (success)
                {
                    var json = JSON.Parse(text);
                    if (json["error"].AsInt == 0)
                    {
                        var result = new IGameResultData(true, false);
                        result.score = 0;
                        var unbuy_score_data = lessonBackData["unbuy_score_data"];
                        Dictionary<string, string> dataDic = new Dictionary<string, string>();
                        dataDic["is_buy_score"] = lessonBackData["is_buy_score"].ToString();
                        dataDic["data"] = text;
                        // 多乐谱数据类型(随练:1;养成:2; 特训:3; 随机: 4)
                        dataDic["source_type"] = unbuy_score_data["source_type"].ToString();
                        // 多乐谱学习时长限制  如果传-1则无限制
                        dataDic["limit_study_time"] = unbuy_score_data["limit_study_time"].ToString();

                        // 跳转到 强制公演
                        U3dSingleton<AISceneManager>.Instance.Open("MultiScoreSence", dataDic);
                    }
                    else
                    {
                        Singleton<PanelManager>.Instance.ShowToast(1, json["msg"]);
                    }
                }
                else
                {
                    Singleton<PanelManager>.Instance.ShowToast(1, "网络错误!");
                }
            });

        }
            

        #region 检测是否需要跳转到appstore
        /// <summary>
        /// Asks the server whether to show a popup. An is_popup of 1 opens the rating panel, and 2
        /// opens the Lua CouponDialogs with the raw JSON text. Both stop the countdown so the panel
        /// doesn't advance underneath the popup.
        /// </summary>
        private void checkNeedJumpToAppStore(string lesson_id)
        {
            var url = CommParameterAdapter.getAPIBaseUrlV4() + "favorable_comment/is_need_popup";
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
            // lesson_id is only sent when it is not empty.
            if (!string.IsNullOrEmpty(lesson_id))
                data["lesson_id"] = lesson_id;

            Singleton<PanelManager>.Instance.ShowToast(2, "正在加载");
            APIRequest.Create("").Send(HTTPMethods.Get, url, data, (request, success, text) =>
            {
                Singleton<PanelManager>.Instance.HideToast();
                if (success)
                {
                    var json = JSON.Parse(text);
                    if (json["error"].AsInt == 0)
                    {
                        if(json["data"]["is_popup"].AsInt == 1)
                        {
                            CDelay.RemoveDelay("countTime");
                            Singleton<PanelManager>.Instance.ShowPanel("AppstoreAlertPanel");
                        }
                        else if(json["data"]["is_popup"].AsInt == 2)
                        {
                            CDelay.RemoveDelay("countTime");
                            var luaTable = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                            luaTable.Set("jsonDataStr", text);
                            Singleton<PanelManager>.Instance.PopupWindowStack("CouponDialogs",null,luaTable);
                        }
                    }
                    else
                    {
                        Singleton<PanelManager>.Instance.ShowToast(1, json["msg"]);
                    }
                }
                else
                {
                    Singleton<PanelManager>.Instance.ShowToast(1, "网络错误!");
                }
            });
        }
        #endregion

        #region 选曲
        /// <summary>
        /// When a song has to be chosen, this panel closes and ChoiceSongPanel opens with action as
        /// its completion callback. Otherwise action runs at once.
        /// </summary>
        private void CheckIsNeedChoiceSong(string next_lesson_id, bool isNextCombine, System.Action action)
        {
            if (Singleton<LessonData>.Instance.is_need_choiceSong)
            {
                // For course 12 named Basics on instrument 1, the key is "12-Basics-1".
                var key = Singleton<LessonData>.Instance.courseData.courseId + "-"
                    + Singleton<LessonData>.Instance.courseData.courseName + "-"
                    + Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
                JSONNode data = new JSONObject();
                data["id"] = next_lesson_id;
                Close();
                UIManage.OpenObj("ChoiceSongPanel", "key", key, "data", data, "choiceSong", Singleton<LessonData>.Instance.next_choiceSongData, "onCompleteCallback", action);
                return;
            }
            action?.Invoke();
        }
        #endregion

        /// <summary>
        /// Opens LoadResourceScene with a query string and closes this panel after 0.1 seconds. For
        /// lesson 57 in course 8, with no combine and no customization, the query is
        /// "redirect=MainNewUIScene&amp;mode=play&amp;lessonId=57&amp;courseId=8&amp;is_customization=0".
        /// </summary>
        public void loadResource(string next_lesson_id, bool isNextLessonIsCombine = false)
        {
            effectObj.SetActive(false);
            ScreenResolution.resetRealRatio();
            CDelay.Delay(.1f, false, "Close.LessonSharePanel").onCallback = delegate(U3dUtils.CDelay delay)
            {
                Debug.LogError("关闭UI......LessonSharePanel");
                Close();
            };

            if (isNextLessonIsCombine)
            {
                // The customized branches use score_lesson_id as courseId and always include
                // combine=1. Only the plain combine branch leaves out is_customization.
                if(is_customization == 1)
                    U3dSingleton<AISceneManager>.Instance.Open("LoadResourceScene", "redirect=MainNewUIScene&mode=play&combine=1&lessonId=" + next_lesson_id + "&courseId=" + Singleton<LessonData>.Instance.courseData.score_lesson_id + "&is_customization=" + is_customization);
                else
                    U3dSingleton<AISceneManager>.Instance.Open("LoadResourceScene", "redirect=MainNewUIScene&mode=play&combine=1&lessonId=" + next_lesson_id + "&courseId=" + Singleton<LessonData>.Instance.getCourserId());
            }
            else
            {
                if(is_customization == 1)
                    U3dSingleton<AISceneManager>.Instance.Open("LoadResourceScene", "redirect=MainNewUIScene&mode=play&combine=1&lessonId=" + next_lesson_id + "&courseId=" + Singleton<LessonData>.Instance.courseData.score_lesson_id + "&is_customization=" + is_customization);
                else
                    U3dSingleton<AISceneManager>.Instance.Open("LoadResourceScene", "redirect=MainNewUIScene&mode=play&lessonId=" + next_lesson_id + "&courseId=" + Singleton<LessonData>.Instance.getCourserId() + "&is_customization=" + is_customization); 
            }
        }


        /// <summary>
        /// Uses the Lua pay URL when both the URL and GetPayUrl exist and the app is not in review
        /// on iOS. Otherwise it opens the Lua pay panel for this course and shows the success text
        /// when a successful payment is reported.
        /// </summary>
        private void openPurchasePanel()
        {
            var uri = U3dSingleton<LuaManager>.Instance.GetLuaEnv().Global.Get<string>("Global_PayURL");
            var func = U3dSingleton<LuaManager>.Instance.GetLuaEnv().Global.Get<LuaFunction>("GetPayUrl");
            // For example, when in_review is true on iOS, the URL route is skipped and the Lua
            // panel is used instead.
            if (!string.IsNullOrEmpty(uri) && func != null && (!Singleton<ApplicationData>.Instance.in_review || !PlatformUtil.isIOS()))
            {
                PayHelper.Instance.SetParentObj(m_rootRt.gameObject);
                NativeBridgeHelper.OpenURL(uri + func.Call(null, true)[0].ToString());
                return;
            }

            XLuaUtils.lua_OpenGoPayCompulsoryNewPanel(0, "6_"+Singleton<LessonData>.Instance.courseData.courseId, -404);
            effectObj.gameObject.SetActive(false);

            PayHelper.PayDelegate change = (bool success) =>
            {
                if (success)
                {
                    if (contentText) contentText.text = "恭喜你，课程解锁成功";
                }
            };
            PayHelper.Instance.onPayCallback -= change;
            PayHelper.Instance.onPayCallback += change; 
        }

        /// <summary>
        /// Captures from the camera named "Canvas_cam", falling back to Camera.current. The buttons
        /// are hidden during the capture so they are left out of the image. The PNG always goes to
        /// the same Screenshot.png file, so each save overwrites the last one.
        /// </summary>
        private void SnapshotScreen()
        {
            Camera cam = Camera.current;
            for (int i = 0; i < Camera.allCamerasCount; i++)
            {
                if (Camera.allCameras[i].name == "Canvas_cam")
                {
                    cam = Camera.allCameras[i];
                    break;
                }
            }

            SetObjState(false);
            Texture2D tex2D = CTexture2D.CaptureCamera(
                cam, ScreenResolution.width, ScreenResolution.height);

            Singleton<PanelManager>.Instance.ShowToast(2, "保存中", m_rootRt.parent.gameObject);
            string path = Application.persistentDataPath + "/Screenshot.png";
            UtilTools.SavePNG(tex2D, path);

            // After half a second the buttons come back and the success toast is shown.
            CDelay.Delay(0.5f).onCallback = (delay) =>
            {
                SetObjState(true);
                Singleton<PanelManager>.Instance.ShowToast(1, "保存成功", m_rootRt.parent.gameObject);
                Singleton<PanelManager>.Instance.HideToast();
            };
        }
        private void SetObjState(bool isShow)
        {
            backBtn.gameObject.SetActive(isShow);
            restartBtn.gameObject.SetActive(isShow);
            continueBtn.gameObject.SetActive(isShow);
            saveBtn.gameObject.SetActive(isShow);
        }
        /// <summary>
        /// Links a cloned hint row to its text control so that SetItemData can fill it and
        /// ClearItemStatue can hide it.
        /// </summary>
        public class ContentObjData
        {
            public GameObject contentObj;
            public Text contentText;
        }
    }
}
