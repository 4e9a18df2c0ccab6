/*
 * Pairs a video with a rendered rhythm stave and runs one of three modes: video explanation,
 * exercise, or voice explanation. Setup runs in order: _BranchInitUI caches the UI and wires the
 * video and stave callbacks; _BranchSetData resets state, opens the video and parses the score
 * into msRender; _BranchSetIsShow then draws the stave and binds its player. _BranchSetIsPlay
 * passes play and pause to the video, the stave player and the voice guide. In video-explanation
 * mode, _BranchUpdate compares each frame's video time with JSON anchors, which restart or
 * highlight the stave. In exercise mode, OnGameOverCallback counts stave passes, scores the beats
 * that RhythmRecognizeCallBack marked right, and either ends through _SetPlayEnd or replays after
 * a count-down.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;
using CSimpleJSON;
using com.immusician.BGT;
using com.immusician.BGT.structs;
using com.immusician.Audio;
using com.immusician.common;
using com.immusician.Midi;
using U3dUtils;
using CSUtils;
using DG.Tweening;
using System.Linq;
namespace U3dHotfix.IGames
{
    /// <summary>
    /// Rhythm1014新版本 乐谱对应视频节点观看
    /// </summary>
    public class GRhythm1202_ScoreRhythmStaticUI : InteractGameBase, Midi321CountDown
    {
        /// <summary>
        /// Log tag passed to CLog.Ex when ParseMS finds neither score source.
        /// </summary>
        const string _tag = "GRhythm1202_ScoreRhythmStaticUI";
        /// <summary>
        /// The mode picks the branch in almost every handler below. VideoExplain drives the stave
        /// from video timestamps, Exercise repeats the stave and scores beats, and VoiceExplain
        /// loops the video while the voice guide leads.
        /// </summary>
        public enum GRhythm1202_Mode
        {
            Mode_VideoExplain = 0,//视频讲解
            Mode_Exercise = 1,//练习
            Mode_VoiceExplain=2,//语音讲解
        }

        /// <summary>
        /// Draws whichever MediaPlayer is its CurrentMediaPlayer. ResetInitData points it back at
        /// _mediaPlayer1, so calls through CurrentMediaPlayer and direct calls on _mediaPlayer1
        /// reach the same player.
        /// </summary>
        private DisplayUGUI _displayUgui;
        private MediaPlayer _mediaPlayer1;

        GameObject rhythmPanelObj;
        GameObject rhythmItemObj;
        Text timeSignatureText;
        RhythmStaveManager rhythmStaveManager;


        /// <summary>
        /// Copied into rhythmStaveManager before each stave is drawn and subtracted from the render
        /// width in SetRender, so changing it moves the cursor and narrows the stave together.
        /// </summary>
        public float cursorOffsetWidth = 50f;//游标偏移宽度
        GameObject _rhythmScrollPanelObj;
        GameObject _content;

        /// <summary>
        /// Holds the latest render. In multi-page mode SetRender overwrites it once per page, so
        /// after ParseMS it holds the last page, and _BranchSetIsShow and Get321Data use that one.
        /// </summary>
        MusicScoreRender msRender;

        /// <summary>
        /// Chosen per platform in _BranchInitUI and handed to MidiPlayer.createWithMSRender.
        /// </summary>
        private string sf2SoundPath; // BGT/*.sf2

        /// <summary>
        /// Mirrors the last _BranchSetIsPlay value. Delayed page moves, frame polling and the
        /// ReadyToPlay auto-play check it, so a pause during a wait stops them.
        /// </summary>
        bool isPlaying = false;

        /// <summary>
        /// Counts stave passes inside one repetition and returns to 0 when it reaches
        /// repeatCount_of_measure.
        /// </summary>
        int curRepeatCount = 0;
        /// <summary>
        /// Counts finished repetitions. The session ends when it equals repeatCount.
        /// </summary>
        int curRepeatCount2 = 0;
        /// <summary>
        /// Video seek point for the start of each exercise round, read from the first
        /// duration_play_index entry. It stays 0 in the other modes and is used at open, at cover
        /// pause, at count-down start and at retry.
        /// </summary>
        float time_repeatStart = 0;
        float time_repeatStart_chord = 0;//只是和弦  视频节点起始时间

        /// <summary>
        /// Set only after OpenMedia succeeds in initVideo and cleared at the first MetaDataReady,
        /// so the pause-and-seek runs once per opened video.
        /// </summary>
        bool needShowPreview = false; //只需要 首次播放时展示一下封面
        bool needShowPreview3 = false;//只需要 首次播放时展示一下封面 only chord


        /// <summary>
        /// Lets MidiPlayerFree stop and free the native player only after SetMidiPlayer created it.
        /// Without this guard, hide and reset would free a player that was never built.
        /// </summary>
        bool isMidiInit = false;

        /// <summary>
        /// Cast from the base class data in _BranchSetData and null before that. Only _BranchUpdate
        /// checks it for null; the other handlers assume set-up has run.
        /// </summary>
        GRhythm1202_InitData initData;


    

        /// <summary>
        /// Gives the base class an empty data object of the type that _BranchSetData casts back.
        /// </summary>
        public override IGInitData GetNewInitData()
        {
            return new GRhythm1202_InitData();
        }

        /// <summary>
        /// This interaction takes no play data; _BranchSetIsPlay ignores its para argument.
        /// </summary>
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }


        /// <summary>
        /// Answers queries from the managing object by writing into paraDic. Only
        /// tag_getIsShowSkipTopBtn is answered, with initData.is_skip. Any other name returns the
        /// dictionary unchanged, or a new empty one when null was passed.
        /// </summary>
        public override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            if (paraDic == null)
                paraDic = new Dictionary<string, object>();

            switch (eventName)
            {
                case IGame.tag_getIsShowSkipTopBtn:
                    {
                        paraDic[IGame.tag_getIsShowSkipTopBtn] = this.initData.is_skip;
                        break;
                    }
            }

            return paraDic;
        }

        /// <summary>
        /// Resolves the soundfont path, caches the video, stave and scroll nodes, and routes stave
        /// events into this class. It must run before _BranchSetData, because ResetInitData uses
        /// rhythmStaveManager, _content and _displayUgui.
        /// </summary>
        protected override void _BranchInitUI(string callLog = "")
        {
            // On Android the soundfont is read from persistentDataPath, because the streaming
            // assets folder there sits inside the package and cannot be opened as a plain file
            // path.
            if (Application.platform == RuntimePlatform.Android)
            {
                sf2SoundPath = Application.persistentDataPath + "/default.sf2";
            }
            else
            {
                sf2SoundPath = Application.streamingAssetsPath + "/MIDI/default.sf2";
            }

            // Green marks right beats and anchor highlights; red marks beats that recognition
            // reports as failed.
            this.rightColor = UtilTools.hexToColor("#20D08F");
            this.errorColor = Color.red;

            _displayUgui = UITools.GetControl<DisplayUGUI>(root, "DisplayUI1");
            // The MediaPlayer is looked up on the same GameObject as the DisplayUGUI.
            _mediaPlayer1 = UITools.GetControl<MediaPlayer>(this._displayUgui.gameObject);

            _displayUgui.ScaleMode = ScaleMode.ScaleAndCrop;


            // Removing the listener before adding it keeps exactly one subscription when this
            // setup runs more than once.
            _mediaPlayer1.Events.RemoveListener(OnVideoEvent);
            _mediaPlayer1.Events.AddListener(OnVideoEvent);


            rhythmPanelObj = root.gameObject.getChildByName("RhythmPanel");
            rhythmStaveManager = root.gameObject.GetComponent<RhythmStaveManager>();
            rhythmItemObj = rhythmPanelObj.getChildByName("rhythmItemObj");
            

            // The starting 161 is overwritten in both branches: guitar items keep 161 and all
            // others get 128.
            float rhythmItemObj_y = 161f;
            if(ApplicationData.isGuitarOrEGuitar()){
                rhythmItemObj_y = 161f;
            }else{
                rhythmItemObj_y = 128f;   
            }
            rhythmItemObj.setContentSizeY(rhythmItemObj_y);
            timeSignatureText = rhythmPanelObj.getChildByName("timeSignatureText").GetComponent<Text>();

            // On devices that PlatformUtil reports as iPhone X, the label moves to x = 80.
            if (PlatformUtil.isiPhoneX())
            {
                timeSignatureText.gameObject.setPositionX(80);
            }


            _rhythmScrollPanelObj = root.gameObject.getChildByName("RhyThmScorllPanel");
            _content = _rhythmScrollPanelObj.getChildByName("Content");
            // Every beat the cursor reaches goes to OnBeatCollisionCallback, and the end of each
            // stave pass goes to OnGameOverCallback.
            rhythmStaveManager.onBeatCollisionCallback = OnBeatCollisionCallback;
            rhythmStaveManager.onGameOverCallback = OnGameOverCallback;
            // The panel width equals the screen width, which is also the page width that ParseMS
            // uses to lay out multiple pages.
            rhythmPanelObj.setContentSizeX(ScreenResolution.width);


            // Off by default; _BranchSetData turns these on only for exercise with recognition.
            isCanShowProgressbar = false;
            isCalcCourseProgress = false;
            clickViewIsCanPause = false;
        }

        /// <summary>
        /// Order matters here. The reset comes first so a replay starts clean. initVideo runs
        /// before ParseMS, and in exercise mode it reads duration_play_index and expects at least
        /// one entry. The recognition round list must exist before StartRhythmRecognize can deliver
        /// results.
        /// </summary>
        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            ResetInitData();

            initData = para as GRhythm1202_InitData;

            // Level tests hide the play-manage click view.
            if (initData.isLevelTest)
            {
                initData.isShowPlayManageClickView = false;
            }
            

            initVideo();
            

            // The voice guide is set up only when rule has more than 10 characters. Shorter rules
            // skip InitData, but multi-page and voice modes still call VoiceGuideManager.Play and
            // Pause.
            if (!string.IsNullOrEmpty(initData.rule) && initData.rule.Length > 10)
            {
                VoiceGuideManager.InitData(initData.rule, VoiceGuideEventCallback);
            }
         
            
            ParseMS();


            // RhythmRecognizeCallBack always appends to exerciseDatas[Count - 1], so the first
            // round's list is added before recognition starts. Without it, the first result would
            // index an empty list.
            if (initData.mode == GRhythm1202_Mode.Mode_Exercise && initData.is_recognization)
            {
                var v=new List<ExerciseData>();
                exerciseDatas.Add(v);

                isCanShowProgressbar = true;
                isCalcCourseProgress = true;

                AudioLib.InitRhythmMode2();
                AudioLibRhythm.SetMetronomeOn(this.initData.is_open_metronome);
                StartRhythmRecognize();
            }
            else
            {
                // Anchor arrays are parsed only for video explanation. An empty string leaves an
                // array null, and VideoAnchorEvent_Play or VideoAnchorEvent_Highlight then returns
                // at once.
                if (initData.mode == GRhythm1202_Mode.Mode_VideoExplain)
                {
                    if (!string.IsNullOrEmpty(initData.duration_play_index))
                    {
                        durationPlayIndexArr = JSON.Parse(initData.duration_play_index).AsArray;
                    }
                    if (!string.IsNullOrEmpty(initData.duration_highlight_index))
                    {
                        durationHighlightIndexArr = JSON.Parse(initData.duration_highlight_index).AsArray;
                    }
                }

                isCanShowProgressbar = false;
                isCalcCourseProgress = false;
            }

        }

       
     
        /// <summary>
        /// Passes one play state to every player the mode uses. The video always follows; the stave
        /// player and voice guide follow only in the modes that drive them.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            isPlaying = isPlay;
         
            if (isPlay)
            {
                if (initData.show_notyet_button)
                {
                    BranchSendEventToManageObj(new object[] { IGame.tag_setIsShowFailedToLearnBtn, "isShow",true, "showText", "还不会" });
                }


                _displayUgui.CurrentMediaPlayer.Play();
                // The stave player runs in exercise mode. In video explanation it runs only after
                // a play anchor sets needRhythmStaveManagerPlay. It never runs in voice
                // explanation.
                if ((initData.mode != GRhythm1202_Mode.Mode_VideoExplain  || needRhythmStaveManagerPlay) && ((initData.mode != GRhythm1202_Mode.Mode_VoiceExplain)))
                {
                    rhythmStaveManager.Player.Play();
                }

                // In multi-page mode, resuming after a Move_Content event schedules the next page
                // move after moveWaitTime under the "MoveContent" delay name. ResetInitData
                // cancels a pending move by that name.
                if(isPreview){
                    VoiceGuideManager.Play();
                    if (isMovingContent)
                    {
                        if (positionList.Count > 1)
                        {
                            var delay = CDelay.Delay(moveWaitTime, false, "MoveContent");
                            delay.onCallback += (CDelay delayObj) =>
                            {
                                CDelay.RemoveDelay("MoveContent");
                                // Playback may have paused during the wait, so isPlaying is
                                // checked again before moving.
                                if (isPlaying)
                                {
                                    MoveContent(currMoveIndex, positionList, moveWaitTime);
                                }
                            };
                        }
                    }
                }else if(initData.mode==GRhythm1202_Mode.Mode_VoiceExplain){
                    VoiceGuideManager.Play();

                }
            }
            else
            {

                _displayUgui.CurrentMediaPlayer.Pause();
                if ((initData.mode != GRhythm1202_Mode.Mode_VideoExplain  || needRhythmStaveManagerPlay) && ((initData.mode != GRhythm1202_Mode.Mode_VoiceExplain)))
                {
                    rhythmStaveManager.Player.Pause();
                }

                if (isPreview)
                {
                    VoiceGuideManager.Pause();
                }else if (initData.mode == GRhythm1202_Mode.Mode_VoiceExplain)
                {
                     VoiceGuideManager.Pause();
                }
            }

          
            // With recognition on, the audio library and onset calculation follow the play state,
            // passed as 1 for play and 0 for pause.
            if(initData.mode==GRhythm1202_Mode.Mode_Exercise && initData.is_recognization){
                AudioLib.SetIsPlay(isPlay);
                AudioProcess.enableOnsetCal(isPlay?1:0);
            }
            
        }

        /// <summary>
        /// Anchors are polled each frame only while playing in video-explanation mode with a single
        /// score. Multi-page mode never polls them.
        /// </summary>
        protected override void _BranchUpdate(float deltaTime, string callLog = ""){
          
            if(isPlaying && initData!=null){
                if(initData.mode==GRhythm1202_Mode.Mode_VideoExplain&& !isPreview){
                    OnVideoAnchorEvent();
                }
            }
            
        }

        /// <summary>
        /// Closes the video and stops the voice guide and audio. The MIDI player is released by
        /// MidiPlayerFree, which runs on hide and at the next _BranchSetData.
        /// </summary>
        protected override void _BranchBack(string callLog = "")
        {
            _mediaPlayer1.CloseMedia();
            VoiceGuideManager.Stop();

            AudioLib.Stop();


        }

        /// <summary>
        /// On show, draws the template stave from msRender on the configured track, applies the
        /// highlight style and binds the stave player to it. On hide, releases MIDI, video and
        /// audio.
        /// </summary>
        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
            if (isShow)
            {
                // 设置 rhythmItemObj 游标偏移量
                this.rhythmStaveManager.cursorOffsetWidth = this.cursorOffsetWidth;
                rhythmStaveManager.ShowRhytmStave(
                    this.rhythmItemObj,
                    this.msRender,
                    this.initData.musicScore_track,
                    true,
                    ColorUtil.hexToColor("0xFFFFFF72")
                );
                rhythmStaveManager.showHightlight(this.rhythmItemObj, true, false, ColorUtil.hexToColor("0xFFFFFFE5"));
                // Binds the Player used afterwards by _BranchSetIsPlay, Get321Data's start action
                // and OnGameOverCallback. Those calls assume this show step has already run.
                rhythmStaveManager.initPlayer(this.rhythmItemObj, this.msRender);
            }
            else {
                MidiPlayerFree();
                _mediaPlayer1.CloseMedia();
                AudioLib.Stop();
            }
        }

        /// <summary>
        /// Reports is_recognization whatever the mode is.
        /// </summary>
        public bool IsRhythmMode(){
            return this.initData.is_recognization;
        } 

        /// <summary>
        /// Builds the count-down data but returns it only in exercise mode; every other mode gets
        /// null. data.Init runs before the mode check, so msRender must already hold a render in
        /// every mode.
        /// </summary>
        public Midi321CountDownData Get321Data()
        {
            var data = new Midi321CountDownData();
            data.Init(msRender, msRender.trackRenderArr[0]);
            data.isSpeak = false;
            data.startAction = () =>
            {

                Debug.LogError("倒计时 开始了 111111！！！");
                // When the count-down starts, the stave, its colours, the pass counter and the
                // video all return to the round start together, so the stave cursor and the video
                // begin in step.
                rhythmStaveManager.Player.Reset();
                rhythmStaveManager.showPlayer();
                rhythmStaveManager.resetBeatColor(this.rhythmItemObj, UnityEngine.Color.white);
                curRepeatCount = 0;
                _mediaPlayer1.Control.Seek(time_repeatStart);
                _mediaPlayer1.Play();

            };
            data.clockAction = () =>
            {

                Debug.LogError("倒计时 小球跳动！！！");
                // On each count-down tick the stave's ball jumps over data.waitTime.
                rhythmStaveManager.doBallJump(data.waitTime);
            };
            if (initData.mode == GRhythm1202_Mode.Mode_Exercise)
            {
                return data;
            }
            return null;

        }

        /// <summary>
        /// Sizes the video to full width and 95% of the UI height, picks the start time, then opens
        /// the local file. For a 720-high UI the size is 684 high, and the y position is 333 - 36 =
        /// 297 at z 150.
        /// </summary>
        private void initVideo()
        {
            float videoSizeY =ScreenResolution.m_currUIScreenSize.y*0.95f;
            float videoSizeX = ScreenResolution.m_currUIScreenSize.x;
            if (initData.mode == GRhythm1202_Mode.Mode_Exercise)
            {

                // Exercise rounds start at the first play anchor's time, so duration_play_index
                // must parse as an array with at least one entry.
                time_repeatStart = JSON.Parse(initData.duration_play_index)[0]["video_duration"].AsFloat;
            }else if(initData.mode==GRhythm1202_Mode.Mode_VoiceExplain){
                // Voice explanation loops the video, so FinishedPlaying never ends the session in
                // that mode.
                this._mediaPlayer1.Loop=true;
            }


            _displayUgui.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(videoSizeX, videoSizeY);
            _displayUgui.gameObject.setPosition(new UnityEngine.Vector3(0, (333-ScreenResolution.m_currUIScreenSize.y*0.05f), 150));

            // Falls back to video_url and writes it back into initData, so later reads see the
            // same URL.
            if(string.IsNullOrEmpty(initData.bgt_video_url)){
                initData.bgt_video_url = initData.video_url;
            }

            string tmpVideoUrl = initData.bgt_video_url;

            // The URL is mapped to a local path. When that file is missing, a toast is shown, an
            // error is logged and no media is opened.
            string tmpVideoPath = U3dComm.CUrlPathUtil.URLToPath(initData.bgt_video_url);

            if (!File.Exists(tmpVideoPath))
            {
                SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: "+tmpVideoPath);
                Debug.LogError("视频文件不存在，无法播放视频 , videoUrl=" + tmpVideoUrl + "  videoPath="+tmpVideoPath);
            }
            else
            {
                // Opened without auto-play. Playback starts from _BranchSetIsPlay, or from
                // ReadyToPlay when isPlaying is already true.
                this._mediaPlayer1.OpenMedia(RenderHeads.Media.AVProVideo.MediaPathType.RelativeToDataFolder, tmpVideoPath, false);
                needShowPreview = true;
                // Seeks to the round start right after opening; MetaDataReady seeks again if
                // playback has not started.
                this._mediaPlayer1.Control.Seek(time_repeatStart);
                if (initData.mode == GRhythm1202_Mode.Mode_Exercise)
                {
                    // Mute is applied here only for exercise mode, but MetaDataReady applies it in
                    // every mode.
                    this._mediaPlayer1.Control.MuteAudio(initData.mute==1);                   
                }

            }

            
        }

        /// <summary>
        /// Reads the score from one of two sources. A single ms string gives one stave plus a MIDI
        /// player. An ms_data_list array gives one page per entry, side by side in a scroll view,
        /// with no MIDI player. If neither is present, an error is logged.
        /// </summary>
        private void ParseMS()
        {
            
            
            var config = new BgtConfig(this.initData.musicScore_headNum);
            if (!string.IsNullOrEmpty(initData.ms))
            {
                SetRender(initData.ms, config);
                // The label shows the first measure of the configured track. For example, a
                // numerator of 3 and a denominator of 4 give "3/4拍".
                MeasureRender measureRender = msRender.trackRenderArr[this.initData.musicScore_track].measureRenderArr[0];
                timeSignatureText.text = measureRender.numerator.ToString() + "/" + measureRender.denominator.ToString()+"拍";
                SetMidiPlayer();
            }
            else if (!string.IsNullOrEmpty(initData.ms_data_list)){
                //ms_data_list
                isPreview=true;
                _rhythmScrollPanelObj.SetActive(true);
                var arr=JSON.Parse(initData.ms_data_list).AsArray;
                // The content is as wide as all pages together. With 3 pages on a 1334-wide screen
                // it is 4002 wide, and pages sit at x = 0, 1334 and 2668, which positionList keeps
                // for MoveContent.
                _content.setContentSizeX(arr.Count*ScreenResolution.width);
                for(int i=0;i<arr.Count;i++){
                    var item=arr[i];
                    string ms=(string)item["ms"];
                    int study_status=item["study_status"].AsInt;
                    float posX=i*ScreenResolution.width;
                    // Each page is a clone of the template panel, because the template itself is
                    // hidden after the loop.
                    var obj=rhythmPanelObj.clone();
                    var itemObj=obj.getChildByName("rhythmItemObj");
                    obj.setParent(_content);
                    obj.setPositionX(posX);
                    positionList.Add(posX);


                    // The starting 100 is overwritten in both branches, so pages match the
                    // template height rules in _BranchInitUI.
                    float obj_y = 100f;
                    if(ApplicationData.isGuitarOrEGuitar()){
                        obj_y = 161f;
                    }else{
                        obj_y = 128f;   
                    }
                    itemObj.setContentSizeY(obj_y);


                    // Re-parses and re-renders for this page, replacing msRender. The width comes
                    // from the template rhythmItemObj, not the clone.
                    SetRender(ms, config);

                    Text tmpTimeSignatureText=obj.getChildByName("timeSignatureText").GetComponent<Text>();
                    GameObject tmpStudyState=obj.getChildByName("studyStateText");
                    // The study-state text is shown only when study_status is 1.
                    tmpStudyState.SetActive(study_status==1);
                    

                    // Shows the 1-based page number over the page count. The second of three pages
                    // reads 2/3, with the number wrapped in a white colour tag.
                    tmpTimeSignatureText.text = "<Color=#FFFFFF>"+(i+1).ToString()+"</Color>/" + arr.Count.ToString();


                    // 设置 rhythmItemObj 游标偏移量
                    this.rhythmStaveManager.cursorOffsetWidth = this.cursorOffsetWidth;
                    rhythmStaveManager.ShowRhytmStave(
                        itemObj,
                        this.msRender,
                        this.initData.musicScore_track,
                        true,
                        ColorUtil.hexToColor("0xFFFFFF72")
                    );
                    rhythmStaveManager.showHightlight(itemObj, true, false, ColorUtil.hexToColor("0xFFFFFFE5"));
                    
                }
                // The template is hidden so only the cloned pages remain visible.
                rhythmPanelObj.SetActive(false);


            }
            else {
                CLog.Ex(_tag, "无法运行互动.....bgt ms数据都不存在");
            }

        }

      

   

        /// <summary>
        /// Frees the previous native parse before parsing ms, so only one parse is held at a time,
        /// and then renders it into msRender. The width handed to the renderer is the item width
        /// minus cursorOffsetWidth; for example, 1200 - 50 = 1150.
        /// </summary>
        private void SetRender(string ms,BgtConfig config)
        {

            // 释放 调用ptr 内存
            BGTParse.bgt_free();
            BGTParse.parseStr(ms, config);
            RenderInfor render=new RenderInfor();

            render.baseNoteWidth = this.initData.musicScore_baseNoteWidth;
            render.viewWidth = ScreenResolution.width;
            render.type = 0;
            float expWidth = PanelExtends.getContentSize(rhythmItemObj).x-cursorOffsetWidth;
            msRender = BGTParse.render(render, new int[1] { 0 }, null, expWidth, 1);


        }

        /// <summary>
        /// Builds the MIDI player from the current native render and mutes every score track,
        /// indexes 0 to trackNum - 1. The extra track at index trackNum is then switched on or off
        /// by is_open_metronome.
        /// </summary>
        private void SetMidiPlayer()
        {
            isMidiInit = true;
            MidiPlayer.createWithMSRender(BGTParse.currentMSRenderPtr(), sf2SoundPath, null, null);
            for (int i = 0; i < msRender.trackNum; ++i)
            {
                MidiPlayer.turnOffTrack(i);
            }
            MidiPlayer.setSpeed(1);

            if(!this.initData.is_open_metronome){
                MidiPlayer.turnOffTrack(msRender.trackNum);
            }
            else {
                MidiPlayer.turnOnTrack(msRender.trackNum);
            }
        }

        /// <summary>
        /// The flag is cleared before stop and free, so a second call does nothing.
        /// </summary>
        private void MidiPlayerFree()
        {
            if (isMidiInit)
            {
                isMidiInit = false;
                MidiPlayer.stop();
                MidiPlayer.free();
            }
        }

        //确保重复游戏是ok的
        private void ResetInitData()
        {
            // Returns every per-session field to its start so _BranchSetData can run again on the
            // same object. It frees MIDI, cancels a pending page move and empties the round,
            // anchor and page lists.
            MidiPlayerFree();

            CDelay.RemoveDelay("MoveContent");
            curBeatIndex = 0;
            rightBeatCount = 0;
            // Clearing isInitPools makes the stave manager rebuild its pools on the next draw.
            rhythmStaveManager.isInitPools = false;

            isPreview = false;
            exerciseDatas.Clear();
            videoEventTimesArr.Clear();
            curRepeatCount = 0;
            curRepeatCount2 = 0;

            positionList.Clear();
            // Paging starts at index 1 because page 0 is already in view once _content is back at
            // x 0.
            currMoveIndex = 1;

            _content.setPositionX(0);
            _displayUgui.CurrentMediaPlayer = _mediaPlayer1;
        }

        /// <summary>
        /// Recognition runs on track 0's beats and string count, while the display uses
        /// musicScore_track. Each result arrives in RhythmRecognizeCallBack.
        /// </summary>
        private void StartRhythmRecognize(){          
            AudioLibRhythm.startAudioProcess(msRender.trackRenderArr[0].beatRenderArr,msRender.trackRenderArr[0],msRender.trackRenderArr[0].stringNum,false,false,RhythmRecognizeCallBack);            
        }

        /// <summary>
        /// Builds the result and reports it after a 1-second delay. With recognition, study_log
        /// holds one inner array per round. For example, two rounds of one entry each give
        /// [[{...}],[{...}]], and an empty round gives [].
        /// </summary>
        void _SetPlayEnd(bool isPlayEnd){
            IGameResultData igrd = new IGameResultData(true,isPlayEnd);
            // Mirrors the progress-bar flag, which is on only for exercise with recognition.
            igrd.completeIsHasGetPastAnim=isCanShowProgressbar;
            if(exerciseDatas.Count>0){
                string study_log="[";
                for(int i=0;i<exerciseDatas.Count;i++){
                    study_log+="[";
                    study_log+=String.Join(",",  exerciseDatas[i].Select(o => o.ToString()).ToArray());
                    study_log+="]";
                    if(i!=exerciseDatas.Count-1){
                        study_log+=",";
                    }
                }
                study_log+="]";
                igrd.study_log =study_log;
            }
            
            CDelay delay = CDelay.Delay(1, false, null);
            delay.onCallback = (CDelay d) =>
            {
                BranchIGameEnd(igrd);
            };
        }

        /// <summary>
        /// X offsets of the pages laid out in ParseMS, in page order.
        /// </summary>
        List<float> positionList = new List<float>();
        /// <summary>
        /// Index of the next page to scroll to.
        /// </summary>
        int currMoveIndex=1;
        /// <summary>
        /// Set by a Move_Content event and cleared when MoveContent runs out of pages or finds no
        /// list or root.
        /// </summary>
        bool isMovingContent=false;
        /// <summary>
        /// Dwell time per page, taken from the Move_Content event's duration.
        /// </summary>
        float moveWaitTime=0f;
        /// <summary>
        /// Set by a play anchor and cleared once the anchor's replay count is used up; it lets
        /// video explanation drive the stave player.
        /// </summary>
        bool needRhythmStaveManagerPlay = false;

        //滚动
        void MoveContent(int page, List<float> positionList,float time)
        {
            // Scrolls _content so the page sits at x 0, moving to -positionList[page] over 0.25 s.
            // It then waits moveWaitTime and calls itself with the next index, so pages advance
            // one by one until the index passes the last page. The waits use the moveWaitTime
            // field; the time argument is only passed on.
            if (positionList == null|| this.rootRt == null)
            {
                isMovingContent = false;
                return; 
            }
            if (page >= positionList.Count)
            {
                isMovingContent = false;
                return;
            }

            if (this._rhythmScrollPanelObj.activeSelf)
            {
                // While paused, the page does not move and no new delay is scheduled.
                // _BranchSetIsPlay resumes from currMoveIndex.
                if (!this.isPlaying) return;
           
                var move=_content.GetComponent<RectTransform>().DOLocalMoveX(-positionList[page], 0.25f).OnComplete(() =>
                {
                    // The delay is named so that ResetInitData and the resume path can find it and
                    // remove it.
                    var delay = CDelay.Delay(moveWaitTime, false, "MoveContent");
                    delay.onCallback += (CDelay delayObj) =>
                    {
                        CDelay.RemoveDelay("MoveContent");
                        currMoveIndex++;
                        MoveContent(currMoveIndex, positionList,time);
                    };
                });
                move.SetAutoKill(true);
                
            }

        }

        /// <summary>
        /// Receives voice-guide events. Only Move_Content, EndGroup and Opern_Start change state
        /// here.
        /// </summary>
        void VoiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model){
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Chord:
                    JSONArray arr = model.data["index"].AsArray;
                    int[] chord_indexs= UtilTools.jsonArrToIntArr(arr);
                    break;
                // 语音讲解 移动到指定小节
                case VoiceGuideManager.VoiceGuideEventType.Move_Measure:
                    //index 和 duration 在 单节、两节 时必须
                    int index = model.data["index"].AsInt;
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Move_Content:
                    // The event's duration sets both the wait before the first move and the dwell
                    // on each later page. With a single page nothing moves.
                    moveWaitTime=model.data["duration"].AsFloat;
                    if(positionList.Count>1){
                        this.isMovingContent=true;
                        // This first delay has no name. MoveContent returns without moving if
                        // playback is paused when it fires.
                        var delay = CDelay.Delay(moveWaitTime);
                        delay.onCallback += (CDelay delayObj) =>
                        {
                            MoveContent(currMoveIndex, positionList,moveWaitTime);
                        };
                    }
                    break;


                case VoiceGuideManager.VoiceGuideEventType.EndGroup:
                    // Next returns -1 when no group remains, and only then does the session end.
                    bool isComplete = VoiceGuideManager.Next() == -1;
                    if (isComplete)
                    {
                        _SetPlayEnd(true);
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                    // Passes the event to the count-down part of the shared part button.
                    PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                    break;
              
            }
        }


        private void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
        {
            string standard = mp == this._mediaPlayer1 ? "1" : "0";
            switch (et)
            {
                case MediaPlayerEvent.EventType.ReadyToPlay:
                    {
                        // In exercise with recognition the video stays paused when ready; the
                        // count-down start action plays it. Other modes play only if already
                        // marked playing.
                        if(initData.mode==GRhythm1202_Mode.Mode_Exercise && initData.is_recognization){
                            //练习识别模式下不自动播放视频 
                            mp.Pause();                            
                        }else{
                            if (this.isPlaying) mp.Play();
                        }                        
                        break;
                    }
                case MediaPlayerEvent.EventType.FirstFrameReady:
                    {
                        break;
                    }
                case MediaPlayerEvent.EventType.FinishedPlaying:
                    {
                            // Only video explanation ends the session when the video finishes.
                            // Voice explanation loops, and exercise ends through
                            // OnGameOverCallback.
                            if(initData.mode==GRhythm1202_Mode.Mode_VideoExplain){
                                _SetPlayEnd(true);
                                 rhythmStaveManager.Player.Pause();
                            }
                        break;
                    }
                case MediaPlayerEvent.EventType.MetaDataReady:
                    {
                              // Mute is applied in every mode once the metadata is known.
                              mp.Control.MuteAudio(initData.mute==1);
                        // After the first metadata following an open, a video that is not yet
                        // playing is paused at the round start, so its first frame shows as a
                        // cover.
                        if (needShowPreview)
                        {
                            this.needShowPreview = false;
                          
                            if (!this.isPlaying)
                            {
                                mp.Pause();
                                mp.Control.Seek(time_repeatStart);
                            }
                           
                        }

                        break;
                    }
                case MediaPlayerEvent.EventType.Started:
                    {
                        

                        break;
                    }
                case MediaPlayerEvent.EventType.Error:
                    {
                        SystemTipsUI.Toast("视频播放失败 errorCode="+errorCode.ToString());
                        break;
                    }
            }
        }

        /// <summary>
        /// Last beat index the stave cursor reached. RhythmRecognizeCallBack compares result
        /// indexes against it, and OnGameOverCallback returns it to 0 at the end of each pass.
        /// </summary>
        int curBeatIndex = 0;
     
        /// <summary>
        /// Acts only in exercise mode. With recognition, the audio library receives type 4 for
        /// beats with any stroke or arpeggio value and type 1 otherwise. Without recognition, each
        /// reached beat is simply coloured right.
        /// </summary>
        void OnBeatCollisionCallback(int beatindex, BeatRender beatrender)
        {
            curBeatIndex = beatindex;

            if(this.initData.mode==GRhythm1202_Mode.Mode_Exercise){
                    if(initData.is_recognization){
                        bool hasZiRun=beatrender.downStroke!=0||beatrender.upStroke!=0||beatrender.downArpeggio!=0||beatrender.upArpeggio!=0;
                        if(hasZiRun){
                            AudioLibRhythm.Collision(4, beatindex, this.rootRt.gameObject);
                        }else{
                            AudioLibRhythm.Collision(1, beatindex, this.rootRt.gameObject);
                        }
                    }
                    else{
                        rhythmStaveManager.changeBeatColor(rhythmItemObj, beatindex, rightColor,true);   
                    }
            }

        }
        
        /// <summary>
        /// Right beats counted across all passes of one repetition. OnGameOverCallback reads it for
        /// the pass ratio and resets it, and ResetInitData also clears it.
        /// </summary>
        int rightBeatCount=0;
        Color rightColor;
        Color errorColor;
        /// <summary>
        /// One list per recognition round. A list is added in _BranchSetData and at the end of each
        /// pass that does not finish a repetition.
        /// </summary>
        List<List<ExerciseData>> exerciseDatas=new List<List<ExerciseData>>();

        /// <summary>
        /// One recognized beat. ToString writes a JSON object; index 3, state 2 and score 80 give
        /// {"index": 3,"isSucess": N,"state": 2,"score": 80}, where N is
        /// FieldGet_DictionarySO.ToInt(isSucess).
        /// </summary>
        class ExerciseData{
            public int index;
            public bool isSucess;
            public int state;
            public int score;

            public override string ToString(){
                string result = "{";
                result+="\"index\": " + index.ToString()+",";
                result += "\"isSucess\": " +FieldGet_DictionarySO.ToInt(isSucess)+ ",";
                result+="\"state\": " +state.ToString()+ ",";
                result+="\"score\": " +score.ToString();
                result+="}";
                return result;
            }
            
        }
       

        /// <summary>
        /// Records every result in the current round. It colours a beat only when the beat is the
        /// last one or is not ahead of the cursor. With the cursor at 5, a result for beat 4 is
        /// coloured, while a result for 6 is only recorded. exerciseDatas must be non-empty and the
        /// index must be inside track 0.
        /// </summary>
        void RhythmRecognizeCallBack(bool isSuccess,int state,int currBeatIndex,int score){
            ExerciseData exerciseData=new ExerciseData();
            exerciseData.isSucess=isSuccess;
            exerciseData.state=state;
            exerciseData.index=currBeatIndex;
            exerciseData.score=score;
            var curExerciseDatas=exerciseDatas[exerciseDatas.Count-1];
            curExerciseDatas.Add(exerciseData);

            BeatRender beatRender = msRender.trackRenderArr[0].beatRenderArr[currBeatIndex];
            NoteRender[] noteRenderArr = beatRender.noteRenderArr;
            
            if(msRender.trackRenderArr[0].beatRenderArr.Length-1==currBeatIndex || currBeatIndex<=curBeatIndex){

                // Empty beats count as right whatever isSuccess says.
                if (beatRender.isEmpty == 1)
                {
                    rightBeatCount++;
                    rhythmStaveManager.changeBeatColor(this.rhythmItemObj, currBeatIndex, rightColor, true);
                }
                else
                {
                    if (noteRenderArr != null)
                    {
                        bool hasTip = false;
                        for (int i = 0; i < noteRenderArr.Length; i++)
                        {
                            if (noteRenderArr[i].isTied == 1)
                            {
                                hasTip = true;
                                break;
                            }
                        }
                        if (hasTip)
                        {
                            // A tied beat is not scored on its own result. It takes the colour of
                            // the entry recorded just before it in this round's list, or its own
                            // result when it is the first entry, and it counts toward
                            // rightBeatCount only if that result succeeded.
                            if (curExerciseDatas.Count > 1 ? curExerciseDatas[curExerciseDatas.Count - 2].isSucess : isSuccess)
                            {
                                rightBeatCount++;
                                rhythmStaveManager.changeBeatColor(this.rhythmItemObj, currBeatIndex, rightColor, true);
                            }
                            else
                            {

                                rhythmStaveManager.changeBeatColor(this.rhythmItemObj, currBeatIndex, errorColor, true);
                            }

                            // Returning keeps the tied beat from being scored again by its own
                            // result below.
                            return;
                        }
                    }
                    if (isSuccess)
                    {
                        rightBeatCount++;
                        rhythmStaveManager.changeBeatColor(this.rhythmItemObj, currBeatIndex, rightColor, true);

                    }
                    else
                    {
                        rhythmStaveManager.changeBeatColor(this.rhythmItemObj, currBeatIndex, errorColor, true);
                    }
                }
            }

            
        }
       

        /// <summary>
        /// Runs at the end of each stave pass. In exercise mode, passes add up to a repetition. At
        /// the end of a repetition the session either ends, passes on its ratio, or replays after a
        /// prompt and a count-down. For example, with repeatCount_of_measure 2, passes 1 and 2
        /// complete repetition 1. The other modes count replays started by a play anchor.
        /// </summary>
        void OnGameOverCallback()
        {
            curBeatIndex=0;
            if (initData.mode == GRhythm1202_Mode.Mode_Exercise)
            {
                curRepeatCount++;
                if (curRepeatCount == this.initData.repeatCount_of_measure)
                {
                    curRepeatCount = 0;
                    curRepeatCount2++;
                    _mediaPlayer1.Control.Pause();
                    rhythmStaveManager.Player.Pause();

                    //检查都读完题了
                    if (curRepeatCount2 == this.initData.repeatCount)
                    {

                        var delay = CDelay.Delay(0.5f);
                        delay.onCallback += (CDelay d) =>
                        {
                            _SetPlayEnd(true);
                        };
                      
                    }
                    else
                    {
                       
                        // rightBeatCount is reset after each measure repetition, so it holds right
                        // beats from every pass of this repetition. Example: 8 beats over 2 passes,
                        // 12 right gives 0.75, which passes at pass_rate 0.7.
                        var currentRatio = this.rightBeatCount / ((float)this.msRender.trackRenderArr[0].beatRenderArr.Length * this.initData.repeatCount_of_measure);
                        rightBeatCount = 0;
                        // 完成率达到了设定值
                        if (currentRatio >= this.initData.pass_rate)
                        {
                            
                            
                            // Jumps the repetition counter to its limit, so a pass ends the
                            // session the same way as using up every repetition.
                            curRepeatCount2=this.initData.repeatCount;

                            var delay = CDelay.Delay(0.5f);
                            delay.onCallback += (CDelay d) =>
                            {
                                _SetPlayEnd(true);
                            };
                        }
                        else
                        {                         
                            // The stave player restarts only when the managing object's count-down
                            // calls back.
                            Action<EStartWait> onDelayCallback = a =>
                            {
                                Debug.LogError("倒计时 结束了 222222！！！");
                                rhythmStaveManager.Player.Play();
                            };


                            // The stave, colours and video position go back to the round start
                            // before the prompt plays. The video stays paused from the step above.
                            rhythmStaveManager.Player.Reset();
                            rhythmStaveManager.resetBeatColor(this.rhythmItemObj, UnityEngine.Color.white);
                            this._mediaPlayer1.Control.Seek(this.time_repeatStart);

                            // A custom prompt is used only if its URL maps to an existing local
                            // file; otherwise the bundled mp3 plays.
                            string audioSource = Application.streamingAssetsPath + "/mp3/play_again.mp3";
                            if (!string.IsNullOrEmpty(initData.once_again_audio_url)){
                                audioSource=U3dComm.CUrlPathUtil.URLToPath(initData.once_again_audio_url);
                                if (!File.Exists(audioSource))
                                {
                                    audioSource= Application.streamingAssetsPath + "/mp3/play_again.mp3";
                                }
                            }

                            // The count-down is requested only from the mp3 callback, so it
                            // follows the prompt.
                            U3dSingleton<AudioManager>.Instance.PlayMp3(audioSource, null, (type) =>
                            {
                                BranchSendEventToManageObj(new object[]{
                                        IGame.tag_play321CountDown,"iGame",this,"callback",onDelayCallback
                                   });
                            },1);


                        }

                    }
                }
                else {
                    
                    // A pass that does not finish the repetition opens a new round list and clears
                    // the beat colours.
                    if(initData.is_recognization){
                        var v=new List<ExerciseData>();
                        exerciseDatas.Add(v);
                    }
                    rhythmStaveManager.resetBeatColor(this.rhythmItemObj, UnityEngine.Color.white);
                    
                }
            }
            else {
                // Counts replays started by a play anchor. With repeat_count 2, the second pass
                // end reaches 2 and stops the stave. A missing or 0 repeat_count stops it at the
                // first pass end.
                videoExplain_repeatCount += 1;
                if (videoExplain_repeatCount >= videoExplain_maxRepeatCount)
                {
                    needRhythmStaveManagerPlay = false;
                    rhythmStaveManager.Player.Pause();
                    rhythmStaveManager.Player.Reset();
                    videoExplain_repeatCount = 0;
                }
            }

          


        }



        


        /// <summary>
        /// True only in multi-page mode. It sends play and pause to the voice guide and turns off
        /// anchor polling.
        /// </summary>
        bool isPreview = false;

        /// <summary>
        /// Each entry has a video_duration; play entries also carry repeat_count, and highlight
        /// entries carry an index array.
        /// </summary>
        JSONArray durationPlayIndexArr = null;
        JSONArray durationHighlightIndexArr = null;
       
        

        int videoExplain_maxRepeatCount = 0;
        int videoExplain_repeatCount = 0;

        /// <summary>
        /// Reads the displayed player's time once per frame and checks it against both anchor
        /// lists.
        /// </summary>
        private void OnVideoAnchorEvent()
        {
            //播放进度回调
            float anchorTime = (float)this._displayUgui.CurrentMediaPlayer.Control.GetCurrentTime();
            VideoAnchorEvent_Play(anchorTime);
            VideoAnchorEvent_Highlight(anchorTime);
        }

        void VideoAnchorEvent_Play(float realTime)
        {
            if (durationPlayIndexArr == null) return;
            for (int i = 0; i < durationPlayIndexArr.Count; i++)
            {

                JSONNode node = durationPlayIndexArr[i];
                OnVideoAnchorEventCal(realTime, node, GRhythm1014.VideoAnchorEventMode.Stave_Play);
            }
        }

        void VideoAnchorEvent_Highlight(float realTime)
        {
            if (durationHighlightIndexArr == null) return;
            for (int i = 0; i < durationHighlightIndexArr.Count; i++)
            {

                JSONNode node = durationHighlightIndexArr[i];
                OnVideoAnchorEventCal(realTime, node, GRhythm1014.VideoAnchorEventMode.Stave_Highlight);
            }
        }

        /// <summary>
        /// An anchor matches when the video time is within 0.05 s of it. Frames at 60 fps are about
        /// 0.017 s apart, so several frames in a row can match, and CheckVideoAnchorEventIsRpeat
        /// lets only the first one act. A frame gap wider than the 0.1 s window can skip an anchor.
        /// </summary>
        private void OnVideoAnchorEventCal(float realTime, JSONNode node, GRhythm1014.VideoAnchorEventMode mode)
        {
            float video_duration = node["video_duration"].AsFloat;
            if (Mathf.Abs(video_duration - realTime) <= 0.05)
            {

                switch (mode)
                {
                    //小节 
                    case GRhythm1014.VideoAnchorEventMode.Stave_Play:
                        {
                            if(initData.mode==GRhythm1202_Mode.Mode_VideoExplain){
                                bool isExist = CheckVideoAnchorEventIsRpeat(mode, video_duration, videoEventTimesArr);
                                if (isExist) break;

                                // A play anchor sets the replay limit, enables stave playback and
                                // restarts the stave from the beginning.
                                videoExplain_repeatCount = 0;
                                videoExplain_maxRepeatCount = node["repeat_count"].AsInt;
                                needRhythmStaveManagerPlay = true;
                                rhythmStaveManager.Player.Pause();
                                rhythmStaveManager.Player.Reset();
                                rhythmStaveManager.Player.Play();
                            }
                        
                            break;
                        }
                    //高亮 和弦
                    case GRhythm1014.VideoAnchorEventMode.Stave_Highlight:
                        {
                            if(initData.mode==GRhythm1202_Mode.Mode_VideoExplain){
                                bool isExist = CheckVideoAnchorEventIsRpeat(mode, video_duration, videoEventTimesArr);
                                if (isExist) break;

                                // A highlight anchor clears all colours, then colours each listed
                                // beat index.
                                rhythmStaveManager.resetBeatColor(this.rhythmItemObj, UnityEngine.Color.white);
                                JSONArray arr = node["index"].AsArray;
                                for (int j = 0; j < arr.Count; j++)
                                {
                                    rhythmStaveManager.changeBeatColor(this.rhythmItemObj, (int)arr[j], rightColor,true);
                                }
                            }
                          
                            break;
                        }
                }
            }
        }

      


        /// <summary>
        /// One dictionary per distinct anchor time, mapping that time to the modes that have
        /// already fired. Only ResetInitData clears it, so each anchor acts at most once per mode
        /// in a session.
        /// </summary>
        List<Dictionary<float, List<GRhythm1014.VideoAnchorEventMode>>> videoEventTimesArr = new List<Dictionary<float, List<GRhythm1014.VideoAnchorEventMode>>>();

        /// <summary>
        /// Returns true if the time and mode pair was already recorded; otherwise it records the
        /// pair and returns false. Keys are compared as exact floats, which works because each
        /// frame reads them from the same parsed JSON. For example, play and highlight anchors both
        /// at 12.5 return false once each, then true on later frames.
        /// </summary>
        bool CheckVideoAnchorEventIsRpeat(GRhythm1014.VideoAnchorEventMode mode, float anchorTime, List<Dictionary<float, List<GRhythm1014.VideoAnchorEventMode>>> videoEventTimesArr)
        {
            bool isExist = false;
            for (int i =0;i< videoEventTimesArr.Count;i++)
            {
                var dic = videoEventTimesArr[i];
                if (dic.ContainsKey(anchorTime))
                {
                    isExist = true;
                    var modeList = dic[anchorTime];
                    if (modeList.Contains(mode))
                    {
                        return true;
                    }
                    else
                    {
                        modeList.Add(mode);
                        dic[anchorTime] = modeList;
                        videoEventTimesArr[i] = dic;
                    }
                }
            }

            if (!isExist)
            {
                Dictionary<float, List<GRhythm1014.VideoAnchorEventMode>> dd = new Dictionary<float, List<GRhythm1014.VideoAnchorEventMode>>();
                List<GRhythm1014.VideoAnchorEventMode> l = new List<GRhythm1014.VideoAnchorEventMode>();
                l.Add(mode);
                dd.Add(anchorTime, l);
                videoEventTimesArr.Add(dd);
            }

            return false;
        }

    }

}
