/*
 * Runs a chord exercise in which the learner plays each chord in turn on a paged strip while the
 * microphone listens. Setting the data parses the chord JSON into chord infos and per-string pitch
 * classes, then builds one page and one dot per chord. Starting play begins recognition for the
 * current chord. Each recognition result colours and animates per-string lines from the audio
 * data. A success highlights the chord and, after half a second, slides to the next page. Passing
 * the last chord ends the game. currIndex is the shared cursor that the dots, paging, callbacks
 * and tips all read.
 */
using AudioProcessUnity.OSX;
using BGTParseUnity.OSX;
using CSUtils;
using Common.AudioRecorder;
using DG.Tweening;
using CSimpleJSON;
using System;
using System.Collections.Generic;
using U3dHotfix.IGames.GRhythm1013;
using U3dUtils;
using UI00;
using UnityCommon;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames
{
    public class GWait1102_ChordsOneByOne : InteractGameBase, IAudioRecognize, Midi321CountDown
    {
        /// <summary>
        /// Maps each chord's page index to its view data, which holds the node item, its finger
        /// objects and its string lines.
        /// </summary>
        private Dictionary<int, ChordItemData> index_chordNodeDic = new Dictionary<int, ChordItemData>();
        /// <summary>
        /// Recognition window in seconds for a first attempt; a timeout retries with double this
        /// value.
        /// </summary>
        float recognize_delay_max_time = 5f;


        Color dotDefultColor;
        Color dotHighlightColor;


        private Text title;
        private GameObject content;
        private GameObject chordItem;
        private GameObject dotsContent;
        private GameObject dotItem;
        private Image volumeImg;
        private GameObject skipBtnObj;

        private GWait1102_InitData _initData;

        private ChordNodeInfor[] _chordNodeInfors;

        private static Color color_red = U3dUtils.CColor.SetColor(Color.green, "EE5F5F");
        private static Color color_green = U3dUtils.CColor.SetColor(Color.green, "20D08F");
        /// <summary>
        /// Per-string result for the latest recognition. Values are 1 for a strong tone, values in
        /// (0, 0.5) for a weak one, 0 for silence and -1 when no pitch could be checked. Entries
        /// stay from earlier results until they are overwritten.
        /// </summary>
        Dictionary<int, float> stringBackTonesDic = new Dictionary<int, float>();
        /// <summary>
        /// Per-chord map from string index to pitch class (0–11, or -1 for an unplayed string),
        /// kept in the same order as _chordNodeInfors.
        /// </summary>
        List<Dictionary<int, int>> pitchList = new List<Dictionary<int, int>>();
        public Dictionary<int, int> pitchDic = new Dictionary<int, int>();
        /// <summary>
        /// 6 for guitar or electric guitar and 4 otherwise. It sets how many string lines are built
        /// and which strings get a result.
        /// </summary>
        private int stringNum = 6;
        /// <summary>
        /// Full height of the string lines. Each CreateChord call overwrites it, so the last chord
        /// built sets it.
        /// </summary>
        private float chordBgHeight = 240;
        private bool isGuitar = true;

        /// <summary>
        /// Handles only the skip-button query, which it answers from the init data. A null
        /// dictionary is replaced with a new one, and any other event name returns the dictionary
        /// unchanged.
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
                    paraDic[eventName] = _initData.is_skip;
                    break;
            }
            return paraDic;
        }


        protected override void _BranchInitUI(string callLog = "")
        {
            dotDefultColor = UtilTools.hexToColor("FFFFFF51");
            dotHighlightColor = UtilTools.hexToColor("9E43EDFF");

            // Must be set before CreateChord runs, because changeToChordStatusMode sizes its line
            // array from it.
            stringNum = ApplicationData.isGuitarOrEGuitar() ? 6 : 4;

            GameObject p = rootRt.gameObject;
            title = U3dUtils.UITools.GetControl<Text>(rootRt, "Title");
            content = p.getChildByName("ChordsPanel/Content");
            chordItem = p.getChildByName("ChordsPanel/ChordNodeItem");
            dotsContent = p.getChildByName("Dots/Content");
            dotItem = p.getChildByName("Dots/dot");
            volumeImg = p.getChildByName("Micphone/Voice/Highlight").GetComponent<Image>();
            skipBtnObj = p.getChildByName("SkipBtn");

            ClickListener.Get(skipBtnObj).onClick = OnSkipClick;
        }

        void OnSkipClick(GameObject go)
        {
            Debug.Log("OnSkipClick");
        }

        /// <summary>
        /// Resets the cursor to the first chord before the chords are rebuilt. The rule text
        /// triggers voice guidance only when it is longer than 10 characters.
        /// </summary>
        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            currIndex = 0;

            _initData = para as GWait1102_InitData;

            if (_initData.isLevelTest) {
                _initData.isShowPlayManageClickView = false;
            }

            if (!string.IsNullOrEmpty(_initData.rule) && _initData.rule.Length > 10) {
                VoiceGuideManager.InitData(_initData.rule, VoiceGuideEventCallback);
            }

            // Starts a recognition pass with no target pitches and an empty callback, and hooks
            // the volume meter. Chord-specific recognition starts later from _BranchSetIsPlay.
            AudioLib.StartRecognize(null, null, 0.1f, null, (EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount) => {

            }, true);
            AudioLib.SetVolumeCallback(volumeCallback);

            InitChords();
            AudioLib.InitSinglehord();
        }

        /// <summary>
        /// Playing restarts recognition at the current chord with the 5 second window. Stopping
        /// sets isRecognizeEnd, so any later callback is dropped.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            isPlaying = isPlay;
            AudioLib.SetIsPlay(isPlay);

            if (isPlay)
            {
                isRecognizeEnd = false;
                RecognizeStart(currIndex, recognize_delay_max_time);

                if (_initData.show_notyet_button) {
                    BranchSendEventToManageObj("tag_setIsShowFailedToLearnBtn", "isShow", true, "showText", "还不会");
                }
            }
            else
            {
                isRecognizeEnd = true;
            }
            if (_initData.isLevelTest)
            {
                PartIGameBtn.GetPartIGameBtn().SetBackBtnActive(true);
            }
        }

        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
        }

        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {

        }

        protected override void _BranchBack(string callLog = "")
        {
            AudioLib.SetIsPlay(false);
        }

        public override IGInitData GetNewInitData()
        {
            return new GWait1102_InitData();
        }

        public override IGPlayData GetNewPlayData()
        {
            return null;
        }

        public Midi321CountDownData Get321Data()
        {
            return null;
        }

        /// <summary>
        /// Clears earlier pages and dots and rebuilds them only when chord JSON is present. The
        /// strip width is the side margin times (count + 1) plus count items. For example, a screen
        /// 1920 wide with an item 400 wide gives a margin of 760, so three chords give 760*4 + 1200
        /// = 4240.
        /// </summary>
        void InitChords()
        {
            content.removeAllChildren();
            dotsContent.removeAllChildren();

            if (!string.IsNullOrEmpty(_initData.chords)) {
                JSONArray chordsArr = JSONNode.Parse(_initData.chords).AsArray;
                _chordNodeInfors = ConvertChordNodeInforArr(chordsArr);

                int chordCount = _chordNodeInfors.Length;
                float itemWidth = content.getContentRectSize(chordItem).x;
                float offset = (ScreenResolution.width - itemWidth) / 2f;
                float width = offset * (chordCount + 1) + chordCount * itemWidth;
                content.setContentSizeX(width);

                for (int i = 0; i < chordCount; i++)
                {
                    CreateChord(_chordNodeInfors[i], i);
                    CreateDots();
                }

                SetDotColor(0);
                // The dot row is hidden when there is a single chord, because it has nothing to
                // page between.
                dotsContent.SetActive(chordCount > 1);
            }    
        }

        /// <summary>
        /// Highlights exactly one dot. An index at or past the dot count returns early and leaves
        /// every colour as it was.
        /// </summary>
        void SetDotColor(int index)
        {
            if (dotsContent == null || index >= dotsContent.getChildrenCount()) {
                return;
            }
            for (int i = 0; i < dotsContent.getChildrenCount(); i++) {
                if (index == i) {
                    dotsContent.getChildren()[i].GetComponent<Image>().color = dotHighlightColor;
                }
                else {
                    dotsContent.getChildren()[i].GetComponent<Image>().color = dotDefultColor;
                }
            }
        }

        void CreateDots()
        {
            GameObject dot = dotItem.clone();
            dot.SetActive(true);
            dot.setParent(dotsContent);
        }

        /// <summary>
        /// Places each chord on its own screen-wide page: page i starts at i * screen width and the
        /// item is centred on it. The page's view data is registered under its index. Only the
        /// active children of ChordFingerNode are collected as fingers. The string lines are built
        /// before the chord data is applied.
        /// </summary>
        void CreateChord(ChordNodeInfor infor, int index)
        {
            ChordItemData itemData = new ChordItemData();
            itemData._index = index;

            GameObject itemObj = chordItem.clone();
            itemObj.SetActive(true);
            itemObj.setParent(content);

            float x = index * ScreenResolution.width + (ScreenResolution.width - itemObj.getContentRectSize().x) / 2f;
            itemObj.setPositionX(x);
            itemObj.setPositionY(-218);

            ChordNodeItem ge = itemObj.GetComponent<ChordNodeItem>();
            ge.configUI(delegate (ChordNodeItem item) {
                item.CHORD_DIRECTION = ChordNodeItem.ChordDirection.up2down;
                item.CHORD_SIZE = new Vector2(326f, 380f);
                item.SHOW_CHORD_NAME = true;
                item.SHOW_FINGER_NUM = true;
                item.SHOW_TONE_NAME = true;
                item.SHOW_CHORD_NAME_ONLY = false;
                item.OOXX_WIDTH = 22f;
                item.CHORD_NAME_FONT_SIZE = 55;
                item.BORDER_MARGIN_LEFT = 60f;
                item.BORDER_MARGIN_RIGHT = 60f;
                item.BORDER_MARGIN_TOP = 107f + item.OOXX_WIDTH;
                item.BORDER_MARGIN_BOTTOM = isGuitar ? 49f : 44;
                item.FINGER_DOT_WIDTH = 40f;
                item.CHORD_NAME_ANCHOR = TextAnchor.MiddleCenter;
                item.TONE_NAME_SIZE = 14;
                item.BORDER_COLOR = UtilTools.hexToColor("FFFFFF99");
                item.BORDER_BG_COLOR = Color.clear;
                item.CHORD_BG_COLOR = Color.clear;
                item.TEXT_COLOR = UtilTools.hexToColor("FFFFFF99");
                item.OOXX_COLOR = UtilTools.hexToColor("FFFFFF99");
                item.FINGER_COLOR = UtilTools.hexToColor("A6A0B4FF");
                item.FINGER_TEXT_COLOR = UtilTools.hexToColor("211242FF");
                item.EXTEND_BUTTON_SIZE = new Vector2(30, 30);
            });


            itemData.waitPlaySingTipsData.currWiatTime = 0;
            itemData.waitPlaySingTipsData.index = index;
            index_chordNodeDic[index] = itemData;


            itemData.chordNodeItem = ge;
            itemData.chordNodeItemObj = itemObj;

            for (int i = 0; i < itemData.chordNodeItemObj.getChildByName("ChordFingerNode").transform.childCount; i++) {
                Transform tempTransform = itemData.chordNodeItemObj.getChildByName("ChordFingerNode").transform.GetChild(i);
                if (tempTransform.gameObject.activeSelf) {
                    itemData.fingerboardList.Add(tempTransform.gameObject);
                }
            }

            chordBgHeight = Mathf.Abs(itemObj.getChildByName("ChordBgNode").getContentRectSize().y);
            itemData.chordStringStatusList = changeToChordStatusMode(itemData.chordNodeItemObj.getChildByName("ChordBgNode"));
            ge.showOutLine(false);
            ge.setChordData(infor);
            ge.SetChordNameTextTop(-24);
        }

        /// <summary>
        /// Builds one line per string across the background width, spaced at width / (stringNum -
        /// 1). With a width of 300 and 6 strings the lines sit 60 apart, from x 0 to x 300. Each
        /// line starts at zero height with a bottom pivot, so it grows upward. The array is filled
        /// in reverse, so the line at x 0 is stored last.
        /// </summary>
        public GameObject[] changeToChordStatusMode(GameObject chordBgNodeObj)
        {
            GameObject[] chordStrogArr = new GameObject[stringNum];

            //string
            float stringInterval = chordBgNodeObj.getContentRectSize().x / (stringNum - 1);
            for (int i = 0; i < stringNum; i++) {

                GameObject lineObj = new GameObject("line" + i);
                RectTransform lineRt = lineObj.AddComponent<RectTransform>();
                lineRt.anchorMin = Vector2.zero;
                lineRt.anchorMax = Vector2.zero;
                lineRt.pivot = new Vector2(0.5f, 0.0f);
                lineRt.sizeDelta = new Vector2(4, 0);
                lineRt.anchoredPosition3D = new Vector3(i * stringInterval, 0, -1);
                Image lineImg = lineObj.AddComponent<Image>();
                lineImg.color = color_green;

                chordStrogArr[stringNum - i - 1] = lineObj;

                chordBgNodeObj.addChild(lineObj);
            }
            return chordStrogArr;
        }

        /// <summary>
        /// Status 1 grows every line to full height in 0.2s, and a null line ends the loop early.
        /// Any other status animates only the strings in stringBackTonesDic.
        /// </summary>
        public void updateChordStatus(int status, GameObject[] chordStringStatusList)
        {

            if (status == 1)
            {
                for (int i = 0; i < stringNum; i++)
                {
                    GameObject go = chordStringStatusList[i];
                    if (go == null)
                    {
                        return;
                    }
                    go.setVisible(true);
                    RectTransform rt = (RectTransform)go.transform;
                    rt.DOSizeDelta(new Vector2(4, chordBgHeight), 0.2f).SetAutoKill();
                }
            }
            else
            {
                foreach (KeyValuePair<int, float> tone in stringBackTonesDic)
                {
                    float y = 0;
                    GameObject obj = chordStringStatusList[tone.Key];
                    RectTransform stringRt = obj.GetComponent<RectTransform>();
                    // A weak tone in (0, 1) doubles into a height, because ShowRecognizeTip only
                    // stores values below 0.5. With a height of 240, a value of 0.25 gives 120.
                    if (tone.Value > 0 && tone.Value < 1)
                    {
                        y = tone.Value * 2 * chordBgHeight;
                        obj.setColor(color_green);
                    }
                    else if (tone.Value == 1)
                    {
                        y = tone.Value * chordBgHeight;
                        obj.setColor(color_green);
                    }
                    else if (tone.Value == 0)
                    {
                        y = chordBgHeight;
                        obj.setColor(color_red);
                        obj.setAlphaAll(0);

                        stringRt.sizeDelta = new Vector2(4, chordBgHeight);
                    }

                    if (tone.Value == 0)
                    {
                        obj.GetComponent<Image>().DOFade(1, 0.4f).OnComplete(delegate () {

                            obj.GetComponent<Image>().DOFade(0, 0.4f).OnComplete(() => {
                                stringRt.sizeDelta = new Vector2(4, 0);
                            });
                        });
                    }
                    else
                    {
                        stringRt.DOSizeDelta(new Vector2(4, y), 0.5f).OnComplete(delegate () {
                            stringRt.DOSizeDelta(new Vector2(4, 0), 0.3f);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds pitchList in step with the returned array. Every chord gets base fret 1.
        /// isGuitar comes from the first chord having more than five frets, so an empty array
        /// throws there.
        /// </summary>
        ChordNodeInfor[] ConvertChordNodeInforArr(JSONArray jsonArray)
        {
            pitchList.Clear();

            int count = jsonArray.Count;
            ChordNodeInfor[] giatrArr = new ChordNodeInfor[count];
            for (int i = 0; i < count; i++)
            {
                ChordNodeInfor giatr;
                giatr = default(ChordNodeInfor);
                giatr.name = jsonArray[i]["name"];
                giatr.baseFret = 1;
                giatr.fretArr = JSONUtil.ConvertIntArr(jsonArray[i]["fretArr"].AsArray);
                giatr.fingerArr = JSONUtil.ConvertIntArr(jsonArray[i]["fingerArr"].AsArray);
                giatrArr[i] = giatr;

                pitchList.Add(chordPitchArr2TonesDic(giatr.fretArr));
            }
            isGuitar = giatrArr[0].fretArr.Length > 5;
            return giatrArr;
        }


        /// <summary>
        /// Adds each string's fret to that string's base pitch and keeps the value mod 12. For
        /// example, base 64 with fret 3 gives 67, which becomes 7. A negative fret stores -1.
        /// Six-fret arrays use the six-string table; any other length uses the four-string table.
        /// </summary>
        Dictionary<int, int> chordPitchArr2TonesDic(int[] fretArr)
        {
            int[] strogDMinPitchArr = null;
            if (strogDMinPitchArr == null)
            {
                if (fretArr.Length == 6)
                {
                    strogDMinPitchArr = new int[] { 64, 59, 55, 50, 45, 40 };
                }
                else
                {
                    strogDMinPitchArr = new int[] { 69, 64, 60, 67 };
                }
            }

            Dictionary<int, int> dic = new Dictionary<int, int>();
            for (int i = 0; i < fretArr.Length; i++)
            {
                int fret = fretArr[i];
                int minPitch = strogDMinPitchArr[i];
                int tone = -1;
                if (fret >= 0)
                {
                    minPitch = strogDMinPitchArr[i] + fret;
                    tone = minPitch % 12;
                }
                dic[i] = tone;
            }
            return dic;
        }


        int currIndex = 0;
        /// <summary>
        /// Advances the cursor. Past the last chord it ends the game; otherwise it moves the dot
        /// highlight, slides the strip left by one screen per index over 0.25s, and listens for the
        /// new chord.
        /// </summary>
        void MoveNext()
        {
            currIndex += 1;
            if (currIndex >= _chordNodeInfors.Length)
            {
                _SetPlayEnd(true);
            }
            else
            {
                SetDotColor(currIndex);
                float x = currIndex * ScreenResolution.width;
                content.GetComponent<RectTransform>().DOLocalMoveX(-x, 0.25f).SetAutoKill();

                RecognizeStart(currIndex, recognize_delay_max_time);
            }
        }

        private bool isPlaying = false;
        private bool isRecognizeEnd = false;

        /// <summary>
        /// Converts the chord's frets to target pitches. An index past the end listens with an
        /// empty pitch list.
        /// </summary>
        void RecognizeStart(int palyIndex, float recognize_delay_max_time)
        {
            currIndex = palyIndex;
            ChordNodeInfor currChord = default(ChordNodeInfor);
            int[] pitchArr = new int[] { };
            int[] exclusionArr = new int[] { };
            bool isRhythmMode = false;

            if (palyIndex < _chordNodeInfors.Length)
            {
                currChord = _chordNodeInfors[palyIndex];
                pitchArr = AudioProcessUtils.chordFretArr2PitchArr(currChord.fretArr, null);
            }

            isRecognizeEnd = false;
            AudioLib.StartRecognize(pitchArr, exclusionArr, recognize_delay_max_time, root.gameObject, (EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount) => {

                // Results are dropped once the root is inactive. The handler reads currIndex when
                // it runs, not palyIndex.
                if (rootRt.gameObject == null || !rootRt.gameObject.activeInHierarchy) {
                    return;
                }

                RecognizeCallBack(currIndex, result, dataArr, tonesRepeatCount);
            }, false, isRhythmMode);
        }

        void volumeCallback(float data)
        {
            try
            {
                float scale = 0f;

                // Some worked values: -100 gives 0.8 and -130 gives 0.2. Anything below -140
                // leaves the scale at 0. Exactly -90, or anything above it, gives 1.
                if (data >= -90)
                {
                    scale = 1f;
                }
                else if (data < -90 && data >= -140)
                {
                    float temp = Math.Abs(data) - 90f;
                    scale = 1f - (temp / 50f);
                }
                micAnim(scale);
            }
            catch (Exception e)
            {
                CLog.Ex("错误", e);
            }
        }

        private void micAnim(float scale)
        {
            if (rootRt == null)
            {
                return;
            }
            if (isPlaying)
            {
                volumeImg.fillAmount = scale;
            }
            else
            {
                volumeImg.fillAmount = 0;
            }
        }

        /// <summary>
        /// Reports completion, and passes isCanShowProgressbar on as the flag for the completion
        /// animation.
        /// </summary>
        void _SetPlayEnd(bool isPlayEnd)
        {
            IGameResultData pwd = new IGameResultData(true, isPlayEnd);
            pwd.completeIsHasGetPastAnim = isCanShowProgressbar;
            BranchIGameEnd(pwd);
        }

        /// <summary>
        /// Once a success sets isRecognizeEnd, any later result is ignored. A timeout only restarts
        /// listening. Every other result records success or failure, draws the string tips and then
        /// goes to RecognizeSuccess.
        /// </summary>
        void RecognizeCallBack(int palyIndex, EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount)
        {
            if (isRecognizeEnd)
                return;

            if (result == EAuidoJudgeType.Success) {
                isRecognizeEnd = true;
            }

            if (result == EAuidoJudgeType.Timeout)
            {
                RecognizeTimeout(palyIndex);
                return;
            }
            ChordItemData chordObjData = index_chordNodeDic[palyIndex];

            chordObjData.waitPlaySingTipsData.eResultType = result == EAuidoJudgeType.Success ? EPlaySingState.e01_success : EPlaySingState.e02_fail;
            ShowRecognizeTip(chordObjData, currIndex, dataArr, result);
            RecognizeSuccess(palyIndex, result);
        }

        /// <summary>
        /// Reads the field, not the doubled value, so every retry listens for 10 seconds when the
        /// window is 5.
        /// </summary>
        void RecognizeTimeout(int palyIndex)
        {
            RecognizeStart(palyIndex, recognize_delay_max_time * 2);
        }

        /// <summary>
        /// Only a success acts here: it highlights the current chord in green and calls MoveNext
        /// after 0.5s, unless the root is gone by then. Any other result does not advance.
        /// </summary>
        void RecognizeSuccess(int palyIndex, EAuidoJudgeType result)
        {
            bool isSuccess = false;
            if (result == EAuidoJudgeType.Success)
            {
                isSuccess = true;
            }

            if (isSuccess) {
                content.getChildren()[currIndex].GetComponent<ChordNodeItem>().showHightlight(true, color_green);

                CDelay.Delay(0.5f).onCallback = (CDelay delay) =>
                {
                    if (rootRt == null)
                        return;

                    MoveNext();
                };
            }
        }

        /// <summary>
        /// For each frame, checks each string's pitch class against that frame. Values in (0, 0.5)
        /// are kept, for example 0.3 stays 0.3. Zero or less becomes 0, and 0.5 or more becomes 1.
        /// A pitch class of -1, or one past the frame length, gives -1. Later frames overwrite
        /// earlier ones, so the last frame wins for each string.
        /// </summary>
        void ShowRecognizeTip(ChordItemData chordObjData, int palyIndex, float[][] dataArr, EAuidoJudgeType result)
        {
            if (palyIndex < 0 || dataArr == null) {
                return;
            }
            Dictionary<int, int> pitchDic2 = pitchList[palyIndex];

            for (int i = 0; i < dataArr.Length; i++)
            {
                foreach (KeyValuePair<int, int> pair in pitchDic2)
                {
                    if (pair.Key >= stringNum) {
                        continue;
                    }

                    if (pair.Value >= 0 && pair.Value < dataArr[i].Length)
                    {
                        if (dataArr[i][pair.Value] > 0 && dataArr[i][pair.Value] < 0.5f)
                        {
                            stringBackTonesDic[pair.Key] = dataArr[i][pair.Value];
                        }
                        else if (dataArr[i][pair.Value] <= 0)
                        {
                            stringBackTonesDic[pair.Key] = 0.0f;
                        }
                        else if (dataArr[i][pair.Value] >= 0.5f)
                        {
                            stringBackTonesDic[pair.Key] = 1.0f;
                        }
                    }
                    else
                    {
                        stringBackTonesDic[pair.Key] = -1;
                    }
                }
            }
            if (result == EAuidoJudgeType.Success)
            {
                updateChordStatus(1, chordObjData.chordStringStatusList);
            }
            else
            {
                updateChordStatus(0, chordObjData.chordStringStatusList);
            }
        }

        /// <summary>
        /// Only the start event is forwarded, to the countdown part. Every other event type is
        /// ignored.
        /// </summary>
        void VoiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                    {
                        PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                    }
                    break;
            }
        }

        /// <summary>
        /// Fixed answers to the recognizer interface: not rhythm mode, not a recorder, and true for
        /// IsEveryDayOnTuner.
        /// </summary>
        public bool IsRhythmMode()
        {
            return false;
        }

        public bool IsAudioRecorder()
        {
            return false;
        }

        public bool IsEveryDayOnTuner()
        {
            return true;
        }
    }
}
