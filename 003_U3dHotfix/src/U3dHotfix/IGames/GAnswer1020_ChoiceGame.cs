/*
 * Runs a multiple-choice quiz: each subject shows a title and up to four options drawn as images,
 * text or audio, and the player picks one and then confirms it. _BranchInitUI finds the controls
 * and builds four option slots from one template, _BranchSetData loads the subject list and draws
 * the first subject, and the confirm button hands the chosen option to JudgeChoiceRightOrWrong. A
 * correct answer moves on after a short delay. A wrong answer opens a result panel offering a
 * retry the first time and the explanation and correct answer the second time. After the last
 * subject the share of skipped subjects decides pass or fail.
 */
using System.Collections.Generic;
using U3dUtils;
using U3dHotfix;
using CSXLua;
using System;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using com.jaltavex.common;


namespace U3dHotfix.IGames
{
    //选择题
    public class GAnswer1020_ChoiceGame:InteractGameBase
    {
        private const string _tag = "GAnswer1020_ChoiceGame";
        public override IGInitData GetNewInitData()
        {
            return new GAnswer1020_InitData();
        }
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }

        /// <summary>
        /// Must run before _BranchSetData, which uses the controls, clips and option slots gathered
        /// here. The AudioSource added to root plays only the correct and error feedback clips,
        /// while option, page and explanation audio go through AudioManager.
        /// </summary>
        protected override void _BranchInitUI(string callLog = "")
        {
            rootImg = root.GetComponent<Image>();
            subjectText = UITools.GetControl<Text>(root, "subject");
            selectedBtn = UITools.GetControl<Button>(root, "selected");
            selectText= UITools.GetControl<Text>(selectedBtn.gameObject, "Text");
            correctTipRt=UITools.GetControl<RectTransform>(root,"correctTip");
            optionGird = UITools.GetControl<GridLayoutGroup>(root, "optionParent");
            optionRt = UITools.GetControl<RectTransform>(root, "optionParent/option");
            resultPanelObj = UITools.GetControl<RectTransform>(root, "resultPanel").gameObject;
            againBtn = UITools.GetControl<Button>(resultPanelObj, "result/again");
            continueBtn = UITools.GetControl<Button>(resultPanelObj, "result/continue");

            _audioSource = root.gameObject.AddComponent<AudioSource>();
            correct = U3dComm.MainAssetsManager.Load("Audios/ChoiceGame/selectCorrect") as AudioClip;
            error = U3dComm.MainAssetsManager.Load("Audios/ChoiceGame/selectError") as AudioClip;
            InitOption();
            InitBtnEvent();
        }

        /// <summary>
        /// Clones the template option four times, so no subject can show more than four options.
        /// Each clone is named by its index, and ClickSubject parses that name back from the
        /// clicked frame's parent to find the option. The template itself is then hidden so that
        /// only the clones appear.
        /// </summary>
        private void InitOption()
        {
            for (int i = 0; i < 4; i++)
            {
                OptionObjData optionObjData = new OptionObjData();
                optionObjData.optionObj = GameObject.Instantiate(optionRt.gameObject);
                optionObjData.optionObj.setParent(optionRt.parent.gameObject);
                optionObjData.optionObj.name = i.ToString();
                optionObjData.selectFrameImg = UITools.GetControl<Image>(optionObjData.optionObj, "selectFrame");
                GameObject selectFrameObj = optionObjData.selectFrameImg.gameObject;
                optionObjData.optionStateObj = selectFrameObj.getChildByName("optionState");
                optionObjData.audioOptionObj = selectFrameObj.getChildByName("audioOption");
                optionObjData.indexBgObj = selectFrameObj.getChildByName("indexBg");
                optionObjData.writtenWordsOptionText = UITools.GetControl<Text>(optionObjData.selectFrameImg, "textOption");
                optionObjData.indexText = UITools.GetControl<Text>(optionObjData.selectFrameImg, "indexBg/indexText");
                optionObjData.imgOptionImage = UITools.GetControl<Image>(optionObjData.selectFrameImg, "imgOption");
                ClickListener.Get(selectFrameObj).onClick = ClickSubject;
                optionDataList.Add(optionObjData);
            }
            optionRt.gameObject.SetActive(false);
        }

        private void InitBtnEvent()
        {
            // isSelected blocks a second judgement of the same attempt. It is cleared again when
            // SetSubjectUI redraws a subject.
            selectedBtn.onClick.AddListener(() =>
            {
                if (curSelectOptionData != null&&!isSelected)
                {
                    isSelected = true;
                    JudgeChoiceRightOrWrong(curSelectOptionData, curSelectOptionObjData);
                }
            });
            againBtn.onClick.AddListener(() =>
            {
                AgainSubject();
            });
            // Giving up on a subject is the only place errorOptionCount grows, and that count
            // alone decides pass or fail in NextSubject.
            continueBtn.onClick.AddListener(() =>
            {
                errorCount = 0;
                errorOptionCount++;
                NextSubject();
            });
        }
        /// <summary>
        /// Number of entries in subject_data; NextSubject compares curSubjectIndex with it to
        /// detect the end of the quiz.
        /// </summary>
        private int subjectCount;

        private int curSubjectIndex;

        /// <summary>
        /// Wrong confirmations on the current subject. A value of 1 or more makes the next wrong
        /// answer show the explanation instead of the retry button.
        /// </summary>
        private int errorCount;

        private int errorOptionCount;

        private bool isSelected;



        private AudioClip correct;
        private AudioClip error;

        private AudioSource _audioSource;

        private Image rootImg;

        private Text subjectText;

        private Text selectText;

        private Button selectedBtn,againBtn, continueBtn;

        private GameObject resultPanelObj;

        private RectTransform correctTipRt, optionRt;

        private GridLayoutGroup optionGird;

        private subjectData curSubjectData;

        private optionData curSelectOptionData;

        private OptionObjData curCorrectOptionObjData, curSelectOptionObjData;

        /// <summary>
        /// Hex colour strings, converted with ColorUtil.hexToColor each time they are applied:
        /// selection, correct, wrong, white index text and the neutral index background.
        /// </summary>
        private string selectOptionFrameColor = "9E43ED";
        private string correctOptionFrameColor = "20D08F";
        private string errorOptionFrameColor = "EE5F5F";
        private string optionFrameColor = "FFFFFF";
        private string indexBgColor = "DDDDDD";

        private float imageSelectWidth = 480;

        private float audioSelectWidth = 350;

        private float selectHeight = 150;

        private List<OptionObjData> optionDataList = new List<OptionObjData>();

        Sprite sprite_optionFrame;

        /// <summary>
        /// Chooses which option-frame sprite is loaded and the background colour, set from
        /// ApplicationData in _BranchSetData.
        /// </summary>
        bool isGuitar = false;

        GAnswer1020_InitData _initData;



        /// <summary>
        /// Resets progress to the first subject with no skipped subjects and redraws it. A level
        /// test turns off the manager click view. The voice guide starts only when rule is longer
        /// than 10 characters, so a short or empty rule skips it.
        /// </summary>
        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            _initData = para as GAnswer1020_InitData;
            if(_initData.isLevelTest)
            {
                _initData.isShowPlayManageClickView = false;
            }
            _audioSource.clip = null;
            subjectCount = _initData.subject_data.Length;
            curSubjectIndex = 0;
            errorOptionCount = 0;
            isGuitar = ApplicationData.isGuitarOrEGuitar();
            if(isGuitar)
                sprite_optionFrame = U3dComm.MainAssetsManager.Load<Sprite>("MusicInteract/Games/GAnswer1020_ChoiceGame/Art/option_frame-guitar.png");
            else
                sprite_optionFrame = U3dComm.MainAssetsManager.Load<Sprite>("MusicInteract/Games/GAnswer1020_ChoiceGame/Art/option_frame-ukulele.png");

            rootImg.color = IGameTools.GetBgColor(isGuitar);

            SetSubjectUI();


            if (!string.IsNullOrEmpty(_initData.rule)&&_initData.rule.Length>10)
            {
                VoiceGuideManager.InitData(_initData.rule, VoiceGuideEventCallback);
            }
        }

        /// <summary>
        /// When play starts and show_notyet_button is set, asks the manager to show its
        /// failed-to-learn button. The event is sent as a flat array of a tag followed by key/value
        /// pairs.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            if (isPlay)
            {
                if (_initData.show_notyet_button)
                {
                    BranchSendEventToManageObj(new object[] { "tag_setIsShowFailedToLearnBtn", "isShow", true, "showText", "还不会" });
                }
            }
        }

        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {

        }
        protected override void _BranchBack(string callLog = "")
        {

        }
        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {

        }

        /// <summary>
        /// A correct choice turns the frame green and calls NextSubject after 0.5 s. A wrong choice
        /// shakes the option for 1 s (up to 8 degrees per axis, 9 vibrations, randomness 90), turns
        /// it red and opens the result panel. On the first miss errorCount is 0, so retry is
        /// offered. On the second miss errorCount is 1, so retry is hidden, the explanation audio
        /// plays and the correct option is marked green.
        /// </summary>
        private void JudgeChoiceRightOrWrong(optionData choiceData, OptionObjData objData)
        {
            StopAudio();
            if (choiceData.isCorrect == 1)
            {
                PlayAudioSource(correct);
                SetOptionFrameColor(objData, correctOptionFrameColor);
                CDelay.Delay(0.5f).onCallback = (delay) =>
                {
                    errorCount = 0;
                    // Resetting errorCount here makes every new subject start with a retry
                    // available.
                    NextSubject();
                };
            }
            else
            {
                PlayAudioSource(error);
                objData.optionObj.transform.DOShakeRotation(1, new Vector3(8, 8, 8), 9, 90).SetLoops(1);
                SetOptionFrameColor(objData, errorOptionFrameColor);
                resultPanelObj.SetActive(true);
                if (errorCount >= 1)
                {
                    againBtn.gameObject.SetActive(false);
                    PlayAudio(curSubjectData.explainAudio);
                    SetOptionFrameColor(curCorrectOptionObjData, correctOptionFrameColor);
                }
                else
                    againBtn.gameObject.SetActive(true);
                errorCount++;
            }
        }

        /// <summary>
        /// Redraws the same subject because curSubjectIndex is unchanged. errorCount is kept, so
        /// another wrong answer leads to the explanation.
        /// </summary>
        private void AgainSubject()
        {
            SetSubjectUI();
        }

        /// <summary>
        /// After the last subject the result is the percentage of skipped subjects. With 5 subjects
        /// and 1 skip, 1 * 1.0 / 5 * 100 = 20, which fails because the threshold is inclusive. With
        /// 10 subjects and 1 skip the result is 10, which passes.
        /// </summary>
        private void NextSubject()
        {
            curSubjectIndex++;
            if (curSubjectIndex == subjectCount)
            {
                double rate = errorOptionCount * 1.0 / subjectCount * 100;
                if (rate >= 20)
                    _SetPlayEnd(false);
                else
                    _SetPlayEnd(true);
            }
            else
            {
                SetSubjectUI();
                isSelected = false;
            }
        }


        /// <summary>
        /// Clicking the option that is already selected deselects it and stops its audio. Any other
        /// click selects that option and plays its audio. Options are compared by their index
        /// strings, and the slot position comes from the clone's name.
        /// </summary>
        private void ClickSubject(GameObject obj)
        {
            int clickIndex = int.Parse(obj.getParent().name);

            bool isShow;
            if (curSelectOptionData != null && curSelectOptionData.index == curSubjectData.optionDataArr[clickIndex].index)
            {
                isShow = false;
                curSelectOptionData = null;
                curSelectOptionObjData = null;
                StopAudio();
            }
            else
            {
                isShow = true;
                curSelectOptionData = curSubjectData.optionDataArr[clickIndex];
                curSelectOptionObjData = optionDataList[clickIndex];
                PlayAudio(curSelectOptionData.audio);
            }
            SetSelectState(clickIndex, isShow);
        }

        /// <summary>
        /// First clears every slot's highlight but keeps its content visible, then highlights only
        /// the clicked slot when it is selected. The confirm button and its label are set fully
        /// opaque while an option is chosen and faded to 0.4 alpha otherwise. The button's listener
        /// checks curSelectOptionData, not this alpha.
        /// </summary>
        private void SetSelectState(int ClickIndex, bool isShow)
        {
            ClearOptionChildState(false);
            float alpha = 0;
            OptionObjData optionObjData = optionDataList[ClickIndex];
            if (isShow)
            {
                alpha = 1;
                optionObjData.optionStateObj.SetActive(true);
                optionObjData.indexText.gameObject.setColor(ColorUtil.hexToColor(optionFrameColor));
                SetOptionFrameColor(curSelectOptionObjData,selectOptionFrameColor);

            }
            else
            {
                alpha = 0.4f;
            }

            SetSelectedState(alpha);


        }
        private void SetSelectedState(float a)
        {
            selectedBtn.gameObject.setColor(new Color(1, 1, 1, a));
            selectText.gameObject.setColor(new Color(1, 1, 1, a));
        }

        /// <summary>
        /// Only the state overlay and the index badge take the colour. The frame sprite itself is
        /// left unchanged.
        /// </summary>
        private void SetOptionFrameColor(OptionObjData objData,string color)
        {
            objData.optionStateObj.setColor(ColorUtil.hexToColor(color));
            objData.indexBgObj.setColor(ColorUtil.hexToColor(color));
        }


        /// <summary>
        /// Resets the attempt: clears the selection, hides the result panel and every slot's
        /// content, then fills one slot per option of the current subject and hides the unused
        /// slots. The option type picks which child is shown: 1 for image, 2 for text, 3 for audio.
        /// Index strings "0" to "3" are shown as A to D, and any other index is shown as it is.
        /// </summary>
        private void SetSubjectUI()
        {
            isSelected = false;
            resultPanelObj.SetActive(false);
            ClearOptionChildState(true);
            curSelectOptionData = null;
            curSubjectData = _initData.subject_data[curSubjectIndex];
            subjectText.text = curSubjectData.title;
            for (int i = 0; i < optionDataList.Count; i++)
            {
                OptionObjData optionObjData = optionDataList[i];
                if (i >= curSubjectData.optionDataArr.Length)
                {
                    optionObjData.optionObj.SetActive(false);
                    continue;
                }
                optionObjData.optionObj.SetActive(true);
                optionData _optionData = curSubjectData.optionDataArr[i];
                string indexStr = "";
                if (_optionData.index == "0")
                {
                    indexStr = "A";
                }
                else if (_optionData.index == "1")
                {
                    indexStr = "B";
                }
                else if (_optionData.index == "2")
                {
                    indexStr = "C";
                }
                else if (_optionData.index == "3")
                {
                    indexStr = "D";
                }
                else
                    indexStr = _optionData.index;
               
                optionObjData.selectFrameImg.sprite = sprite_optionFrame;
                optionObjData.indexText.text = indexStr;

                if (curSubjectData.type==1)
                {
                    // The image loads asynchronously. A square sprite (width and height within
                    // 0.1) on a subject with exactly two options enlarges the frame to 350 by 350.
                    CLoadImage.LoadImage(_optionData.img, optionObjData.imgOptionImage, (sprite) =>
                    {
                        if (sprite != null && Math.Abs(sprite.rect.size.x - sprite.rect.size.y) < 0.1f && curSubjectData.optionDataArr.Length == 2)
                        {
                            optionObjData.selectFrameImg.gameObject.setContentSize(350f, 350f);
                        }
                    });
                    optionObjData.imgOptionImage.gameObject.SetActive(true);
                }

                else if (curSubjectData.type == 2)
                {
                    optionObjData.writtenWordsOptionText.text = _optionData.content;
                    optionObjData.writtenWordsOptionText.gameObject.SetActive(true);
                }

                else if (curSubjectData.type == 3)
                {
                    optionObjData.audioOptionObj.SetActive(true);
                }

                // Remembers the slot of the correct option so that a second wrong answer can mark
                // it green.
                if (_optionData.isCorrect == 1)
                {
                    curCorrectOptionObjData = optionObjData;
                }

            }

            // Plays the subject's page audio and starts the confirm button dimmed, because nothing
            // is selected yet.
            PlayAudio(curSubjectData.pageAudio);
            SetSelectedState(0.4f);
        }

        /// <summary>
        /// Null or empty URLs are ignored, so subjects and options without audio play nothing.
        /// </summary>
        private void PlayAudio(string url)
        {
            if (url != null && !string.IsNullOrEmpty(url))
            {
                U3dSingleton<AudioManager>.Instance.PlayMp3(url);
            }
        }




        /// <summary>
        /// Stops only AudioManager's mp3 playback, so feedback clips on _audioSource keep playing.
        /// </summary>
        private void StopAudio()
        {
            U3dSingleton<AudioManager>.Instance.StopMp3();
        }

        private void PlayAudioSource(AudioClip audioClip)
        {
            _audioSource.clip = audioClip;
            _audioSource.Play();
        }


        /// <summary>
        /// With true it also hides each slot's image, text and audio content, which is needed
        /// before a new subject is drawn. Either way it removes the state overlay and restores the
        /// grey index badge with black text.
        /// </summary>
        private void ClearOptionChildState(bool isSetFrameState)
        {
            for (int i = 0; i < optionDataList.Count; i++)
            {
                OptionObjData optionObjData = optionDataList[i];
                if (isSetFrameState)
                {
                    optionObjData.imgOptionImage.gameObject.SetActive(false);
                    optionObjData.writtenWordsOptionText.gameObject.SetActive(false);
                    optionObjData.audioOptionObj.gameObject.SetActive(false);
                }
                optionObjData.optionStateObj.SetActive(false);
                optionObjData.indexBgObj.setColor(ColorUtil.hexToColor(indexBgColor));
                optionObjData.indexText.gameObject.setColor(ColorUtil.hexToColor("000000"));
            }
        }

        /// <summary>
        /// Reports the quiz result to the manager: isPlayEnd is true for a pass and false for a
        /// fail, and completeIsHasGetPastAnim is set on the result.
        /// </summary>
        private void _SetPlayEnd(bool isPlayEnd)
        {
            IGameResultData resultData = new IGameResultData(true, isPlayEnd);
            resultData.completeIsHasGetPastAnim = true;
            BranchIGameEnd(resultData);
        }


        /// <summary>
        /// Only Opern_Start is acted on, by forwarding it to the countdown part of the shared game
        /// button. All other event types are ignored.
        /// </summary>
        private void VoiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Chord:
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Move_Measure:
                    break;

                case VoiceGuideManager.VoiceGuideEventType.Move_Content:
                    break;
                case VoiceGuideManager.VoiceGuideEventType.EndGroup:
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                    PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                    break;
            }
        }

        /// <summary>
        /// A null dictionary is replaced with a new one so that a dictionary is always returned.
        /// Only the skip-button query is answered, with is_skip from the init data, and other
        /// events get the dictionary back unchanged.
        /// </summary>
        public override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            if (paraDic == null)
            {
                paraDic = new Dictionary<string, object>();
            }

            switch (eventName)
            {
                case "tag_getIsShowSkipTopBtn":
                    {
                        paraDic["tag_getIsShowSkipTopBtn"] = _initData.is_skip;
                    }
                    break;

            }




            return paraDic;
        }


    }

    /// <summary>
    /// Holds the controls of one cloned option slot. The slots are kept in optionDataList in the
    /// same order as a subject's optionDataArr.
    /// </summary>
    public class OptionObjData
    {
        public GameObject optionObj, optionStateObj,indexBgObj,audioOptionObj;

        public Image selectFrameImg, imgOptionImage;

        public Text indexText, writtenWordsOptionText;
    }
}
