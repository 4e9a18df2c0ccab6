/*
 * Queues spoken prompts and plays them one at a time through AudioProcess, raising caption updates
 * as each one starts. The public entry points speak, speakGroup, speakMp3 and speakChordName each
 * build a SpeakTask, may clear the queue, enqueue the task, and start playback only when isPlaying
 * is false; otherwise the task waits. When audio ends, a static MonoPInvokeCallback entry or the
 * Android listener's delegates route to speechEndCallBack on the singleton. That method dequeues
 * the finished task, runs its callback and starts the next one, so the head of speakTaskQueue is
 * treated as the task now playing. Init must run before chord names are tokenized, because
 * chordKeyList starts out null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AOT;
using com.jaltavex;
using com.jaltavex.Audio;
using com.jaltavex.common;
using U3dComm;
using UnityEngine;
using UnityEngine.Events;

namespace AITTS
{
    /// <summary>
    /// Reached through Singleton&lt;AITTSPlayer&gt;.Instance, which the static native callbacks
    /// also use, so all queue state lives on that one instance.
    /// </summary>
    public class AITTSPlayer : Singleton<AITTSPlayer>
    {
		/// <summary>
		/// Raised with true and a caption when a task starts playing, and with false and an empty
		/// string when the queue drains or when one of a few single-numeral captions comes up.
		/// </summary>
		public delegate void OnCaptionCallback (bool isActive, string caption);
		public OnCaptionCallback onCaptionCallback;
		//speakTask 保证 speak 不会乱序
        private struct SpeakTask {
			public string text;
			public string[] pathArr;
			public UnityAction callback;
			public SpeakType speakType;
			public string captionStr;
            public bool cancelPreSpeak;
        }
		/// <summary>
		/// The head is the task being played, and speechEndCallBack dequeues it when playback ends.
		/// cancelPreSpeak, stopSpeak and cancelSpeak clear the queue without invoking the callbacks
		/// of dropped tasks.
		/// </summary>
		private Queue<SpeakTask> speakTaskQueue;
		public int speed = 7;

		/// <summary>
		/// Null until initLocalChordMp3 runs; speakChordName and calChordNamePathArr iterate it and
		/// would throw on null.
		/// </summary>
		private List<string> chordKeyList = null;

		public AITTSPlayer()
		{
			speakTaskQueue = new Queue<SpeakTask>();
		}
		public void Init()
		{
            initLocalChordMp3();
        }

		public void Release()
		{
        }

		public void initLocalChordMp3(bool isWrite = false)
		{
			// The list is built only once. Order matters to the tokenizers, which take the first
			// key in list order that prefixes the remaining text, so compound keys come before
			// their single-character parts (for example 大七 before 大, and 十一 before 十 and 一).
			if (chordKeyList == null) {
				chordKeyList = new List<string> ();
				chordKeyList.Add ("大三");
				chordKeyList.Add ("大六");
				chordKeyList.Add ("大七");
				chordKeyList.Add ("大九");
				chordKeyList.Add ("小三");
				chordKeyList.Add ("小六");
				chordKeyList.Add ("小七");
				chordKeyList.Add ("小九");
				chordKeyList.Add ("属七");
				chordKeyList.Add ("属九");
				chordKeyList.Add ("属十一");
				chordKeyList.Add ("属十三");
				chordKeyList.Add ("降五音");
				chordKeyList.Add ("降九音");
				chordKeyList.Add ("降十一音");
				chordKeyList.Add ("降十三音");
				chordKeyList.Add ("重降");
				chordKeyList.Add ("升五音");
				chordKeyList.Add ("升九音");
				chordKeyList.Add ("升十一音");
				chordKeyList.Add ("升十三音");
				chordKeyList.Add ("重升");
				chordKeyList.Add ("加九");
				chordKeyList.Add ("加十一");
				chordKeyList.Add ("加十三");
				chordKeyList.Add ("减七");
				chordKeyList.Add ("增三");
				chordKeyList.Add ("挂二");
				chordKeyList.Add ("挂四");
				chordKeyList.Add ("强力五");
				chordKeyList.Add ("小大七");
				chordKeyList.Add ("没有五音");
				chordKeyList.Add ("升");
				chordKeyList.Add ("降");
				chordKeyList.Add ("音");
				chordKeyList.Add ("大");
				chordKeyList.Add ("小");
				chordKeyList.Add ("属");
				chordKeyList.Add ("加");
				chordKeyList.Add ("没有");
				chordKeyList.Add ("挂");
				chordKeyList.Add ("减");
				chordKeyList.Add ("增");
				chordKeyList.Add ("强力");
				chordKeyList.Add ("转位到");
				chordKeyList.Add ("和弦");
				chordKeyList.Add ("十一");
				chordKeyList.Add ("十二");
				chordKeyList.Add ("十三");
				chordKeyList.Add ("一");
				chordKeyList.Add ("二");
				chordKeyList.Add ("三");
				chordKeyList.Add ("四");
				chordKeyList.Add ("五");
				chordKeyList.Add ("六");
				chordKeyList.Add ("七");
				chordKeyList.Add ("八");
				chordKeyList.Add ("九");
				chordKeyList.Add ("十");
				chordKeyList.Add ("C");
				chordKeyList.Add ("D");
				chordKeyList.Add ("E");
				chordKeyList.Add ("F");
				chordKeyList.Add ("G");
				chordKeyList.Add ("A");
				chordKeyList.Add ("B");
			}
		}

		/// <summary>
		/// Returns the shared list itself, so any change a caller makes also changes tokenization.
		/// </summary>
		public List<string> getChordKeyList(){
			return chordKeyList;
		}
		/// <summary>
		/// Splits chordName greedily into chordKeyList entries and speaks each as an MP3 clip in
		/// order. callback is attached only to the final token, so it fires after the whole name
		/// has played.
		/// </summary>
		public void speakChordName(string chordName, UnityAction callback = null){
			string preSpeakStr = null;
			int count = 0;
			while (chordName.Length > 0) {
				preSpeakStr = null;
				// A leading space is dropped each time a key is checked, so keys later in the list
				// are compared with the shortened text on the same pass. Example: "C大七" yields C
				// on the first pass and 大七 on the second, and 大七 carries the callback.
				foreach (string key in chordKeyList) {
					if (chordName.StartsWith(" ")) {
                       chordName = chordName.Remove(0, 1);
					}
					else if (chordName.StartsWith (key)) {
						preSpeakStr = key;
						break;
					}
                }
				// A null result means no key matched on this pass; nothing is consumed and count
				// keeps rising.
				if (!string.IsNullOrEmpty (preSpeakStr)) {
					chordName = chordName.Remove (0, preSpeakStr.Length);
					if (chordName.Length == 0 && callback != null) {
						speak (preSpeakStr, callback, false, SpeakType.MP3);
					} else {
						speak (preSpeakStr, null, false, SpeakType.MP3);
					}
				}
				count++;
				// Guards against text that never fully matches: after 51 passes the callback is
				// invoked so callers still continue, and the loop stops with whatever tokens were
				// already queued.
				if (count > 50) {
					if (callback != null) {
						callback ();
					}
					Debug.LogError ("speakChordName 出错了！！！ chordName=" + chordName);
					break;
				}
			}
		}

		/// <summary>
		/// Uses the same greedy tokenization as speakChordName but returns the matched keys instead
		/// of speaking them. Text that no key matches stops the loop after 51 passes, returning the
		/// tokens found so far.
		/// </summary>
		public string[] calChordNamePathArr(string chordName){
			int count = 0;
			List<string> chordNamePathList = new List<string> ();
			while (chordName.Length > 0) {
				foreach (string key in chordKeyList) {
					if (chordName.StartsWith(" ")) {
						chordName = chordName.Remove(0, 1);
					}
					else if (chordName.StartsWith (key)) {
						chordNamePathList.Add (key);
						chordName = chordName.Remove (0, key.Length);
						break;
					}
				}
				count++;
				if (count > 50) {
					Debug.LogError ("speakChordName 出错了！！！ chordName=" + chordName);
					break;
				}
			}
			return chordNamePathList.ToArray();
		}

		/// <summary>
		/// True from the moment a task starts until the queue empties in speechEndCallBack or
		/// playback is stopped; a new task starts playback only when this is false.
		/// </summary>
		public bool isPlaying = false;
		/// <summary>
		/// MP3 requests go to speakGroup as a one-element group. Other types become a queued task
		/// whose caption is the text itself for TTS and the localized caption otherwise.
		/// </summary>
		public void speak(string str, UnityAction callback = null, bool cancelPreSpeak = false, SpeakType speakType = SpeakType.TTS, string appendDuration = null)
		{
			if (string.IsNullOrEmpty(str)) {
				return;
			}
			if (speakType == SpeakType.MP3) {
				string[] strArr = new string[]{str};
				this.speakGroup (strArr, callback, cancelPreSpeak, appendDuration);
			}
			else {
				SpeakTask speakTask = new SpeakTask();
				speakTask.text = str;
				speakTask.callback = callback;
				speakTask.speakType = speakType;
                speakTask.cancelPreSpeak = cancelPreSpeak;
                string captionStr = str;
				if (speakType != SpeakType.TTS) {
					captionStr = AITLocalizationConfig.GetCaptionText (str);
				}
				speakTask.captionStr = captionStr;
                // cancelPreSpeak drops every pending task and resets isPlaying, so the new task
                // becomes the head and starts immediately below.
                if (cancelPreSpeak) {
                    speakTaskQueue.Clear();
                    isPlaying = false;
                }
                speakTaskQueue.Enqueue (speakTask);
                // Starts only when idle; a busy player leaves the task for speechEndCallBack. For
                // non-TTS types the text is used as a file name under the mp3 folder of streaming
                // assets.
                if (!isPlaying) {
                    isPlaying = true;
                    if (speakType == SpeakType.TTS) {
						Debug.LogWarning (string.Format("AITTSPlayer speak tts: {0} -- cancelPrespeak={1}", str, cancelPreSpeak));
                    }
					else {
						Debug.LogWarning (string.Format("AITTSPlayer speakGroup: speak mp3: fileName: {0} -- text: {1}  -- cancelPrespeak={2}", str, AITLocalizationConfig.GetFileText(str), cancelPreSpeak));
                        playMp3(str);
					}

					if (!string.IsNullOrEmpty(speakTask.captionStr))
                    {
						if (onCaptionCallback != null) {
							onCaptionCallback.Invoke (true, speakTask.captionStr);
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns a list of clip names into one MP3_GROUP task. Each clip is followed by a filler
		/// entry chosen from the last punctuation of its text, URLs are mapped to local paths, and
		/// the captions of all clips are concatenated.
		/// </summary>
		public void speakGroup(string[] pathArr, UnityAction callback = null, bool cancelPreSpeak = false, string appendDuration = null){
			// Empty input completes at once by invoking callback, so callers that chain on it are
			// not left waiting.
			if (pathArr == null || pathArr.Length == 0) {
				if (callback != null) {
					callback ();
				}
				return;
			}
			string[] textArr = new string[pathArr.Length];
			string groupCaptionStr = "";
			for (int i = 0; i < textArr.Length; i++) {
				// A null or empty entry aborts the whole group with an error log; no task is
				// queued and callback is not invoked.
				if (string.IsNullOrEmpty (pathArr [i])) {
					Debug.LogError (string.Format("AITTSPlayer speakGroup ERROR!!! pathArr[{0}] is NULL!! ", i));
					return;
				}

				string path = pathArr [i];
				// Display text falls back to the path itself when no localized text exists; it is
				// used only to choose the filler entry and for logging.
				textArr [i] = AITLocalizationConfig.GetFileText (path);
				if (string.IsNullOrEmpty (textArr [i])) {
					textArr [i] = path;
				}
				groupCaptionStr += AITLocalizationConfig.GetCaptionText (path);
				if (string.IsNullOrEmpty (textArr [i])) {
					Debug.LogError (string.Format("AITTSPlayer speakGroup ERROR!!! textArr[{0}] is NULL of path={1}  ", i, pathArr[i]));
					return;
				}
			}
			List<string> theAACMelody = new List<string> ();
			for (int i = 0; i < pathArr.Length; i++) {
				string filePath = null;
				string text = null;
				filePath = pathArr [i];
				text = textArr [i];
				theAACMelody.Add(filePath);
				// Example: a clip whose text ends in ？ is followed by empty600, one ending in ， by
				// empty200, and one ending in ； by empty300. Text with any other ending gets no
				// filler.
				if (text.EndsWith("。"))
                {
                    theAACMelody.Add(AITLocalizationConfig.empty400);
                }
                else if (text.EndsWith("，") || text.EndsWith(","))
                {
                    theAACMelody.Add(AITLocalizationConfig.empty200);
                }
				else if (text.EndsWith("！") || text.EndsWith("!"))
                {
                    theAACMelody.Add(AITLocalizationConfig.empty400);
                }
                else if (text.EndsWith("、"))
                {
                    theAACMelody.Add(AITLocalizationConfig.empty200);
                }
				else if (text.EndsWith("；") || text.EndsWith(";"))
                {
                    theAACMelody.Add(AITLocalizationConfig.empty300);
                }
                else if (text.EndsWith("：") || text.EndsWith(":"))
                {
                    theAACMelody.Add(AITLocalizationConfig.empty200);
                }
				else if (text.EndsWith("？") || text.EndsWith("?"))
				{
					theAACMelody.Add(AITLocalizationConfig.empty600);
				}
                // Only after the last clip, appendDuration is added as an extra entry, unless it
                // is null or the literal "empty0".
                if (i == pathArr.Length - 1)
				{
					if (appendDuration == null)
                    {
                    }
                    else if (appendDuration.Equals("empty0"))
                    {
                    }
                    else
						theAACMelody.Add(appendDuration);
				}
			}

			for (int i = 0; i < theAACMelody.Count; i++) {
				// Any entry containing http, including filler and appendDuration entries, is
				// converted with CUrlPathUtil.URLToPath before playback.
				if (theAACMelody [i].Contains ("http")) {
					theAACMelody [i] = CUrlPathUtil.URLToPath (theAACMelody [i]);
				}
			}
			SpeakTask speakTask = new SpeakTask();
			speakTask.callback = callback;
			speakTask.speakType = SpeakType.MP3_GROUP;
			speakTask.pathArr = theAACMelody.ToArray();
			speakTask.captionStr = groupCaptionStr;
            speakTask.cancelPreSpeak = cancelPreSpeak;

            // Uses the same queue rules as speak: cancelPreSpeak empties the queue first, and
            // playback starts only if nothing else is playing.
            if (cancelPreSpeak) {
                speakTaskQueue.Clear();
                isPlaying = false;
            }
            speakTaskQueue.Enqueue (speakTask);

            if (!isPlaying) {
                isPlaying = true;
                if (!string.IsNullOrEmpty(speakTask.captionStr))
				{
					if (onCaptionCallback != null) {
						onCaptionCallback.Invoke (true, speakTask.captionStr);
					}
				}

                Debug.LogWarning (string.Format("AITTSPlayer cancelPrespeak={0} speakGroup: {1}  pathGroup: {2} ", cancelPreSpeak, ConvertUtil.arrToString<string>(textArr), ConvertUtil.arrToString<string>(pathArr)));

                playMp3Group(theAACMelody.ToArray ());
            }

        }

		/// <summary>
		/// Queues a single file path as an MP3_GROUP task with no caption, filler or URL
		/// conversion, then plays it if the player is idle.
		/// </summary>
		public void speakMp3(string mp3Path, UnityAction callback = null, bool cancelPreSpeak = false){
			string groupCaptionStr = "";
            List<string> theAACMelody = new List<string>();
			theAACMelody.Add(mp3Path);
            SpeakTask speakTask = new SpeakTask();
			speakTask.callback = callback;
			speakTask.speakType = SpeakType.MP3_GROUP;
			speakTask.pathArr = theAACMelody.ToArray();
			speakTask.captionStr = groupCaptionStr;
			speakTask.cancelPreSpeak = cancelPreSpeak;
            if (cancelPreSpeak) {
                speakTaskQueue.Clear();
                isPlaying = false;
            }
            speakTaskQueue.Enqueue (speakTask);
			if (isPlaying)
				return;
				
			isPlaying = true;
			if (!string.IsNullOrEmpty(speakTask.captionStr))
            {
				if (onCaptionCallback != null) {
					onCaptionCallback.Invoke (true, speakTask.captionStr);
				}
			}
                
			playMp3Group(theAACMelody.ToArray ());
        }

       /// <summary>
       /// Drops all pending tasks and stops track 0 without invoking their callbacks or
       /// onCaptionCallback. cancelSpeak does the same and also writes a log line.
       /// </summary>
       public void stopSpeak() {
       		speakTaskQueue.Clear();
       		AudioProcess.stopTrack(0);
			isPlaying = false;
       }

		public void cancelSpeak() {
			Debug.Log ("AITTSPlayer cancleSpeak!!!");
			speakTaskQueue.Clear();
			AudioProcess.stopTrack (0);
			isPlaying = false;
		}

       /// <summary>
       /// Ends the current clip by hand and advances the queue as if playback had finished, so the
       /// head task's callback runs and the next task starts.
       /// </summary>
       public void speekDoneAndInvokeCallback()
       {
       		AudioProcess.stopTrack(0);
			speechEndCallBack();
       }

		/// <summary>
		/// Under AOT compilation, native code can only call static methods marked
		/// MonoPInvokeCallback, so each of these entry points forwards to the singleton instance.
		/// </summary>
		[MonoPInvokeCallback(typeof(SpeechEndCallBackDelegate))]
		private static void StaticSpeechEndCallBack(long SynthesizeSentence)
		{
			Singleton<AITTSPlayer>.Instance.speechEndCallBack();
		}

        public delegate void SpeechEndCallBackDelegate(long SynthesizeSentence);
        // 播放结束回调
        [MonoPInvokeCallback (typeof (SpeechEndCallBackDelegate))]
        private static void StaticPlayMp3EndCallBack () {
            Singleton<AITTSPlayer>.Instance.speechEndCallBack ();

        }

		[MonoPInvokeCallback (typeof (PlayEndCallbackDelegate))]
		private static void AudioProcessPlayEndCallback (int index, float time) {
			// Records the index reported by the audio engine before advancing the queue.
			Singleton<AITTSPlayer>.Instance.curPlayIndex = index;
			Singleton<AITTSPlayer>.Instance.speechEndCallBack ();
        }

        public delegate void SpeechErrorCallBackDelegate();
        [MonoPInvokeCallback(typeof(SpeechErrorCallBackDelegate))]
        private static void StaticSpeechErrorCallBack()
        {
            Singleton<AITTSPlayer>.Instance.speechEndCallBack();
        }

        /// <summary>
        /// Advances the queue after the current task ends: it dequeues that task, runs its
        /// callback, then starts the new head by type and updates the caption. If the queue is
        /// already empty on entry, nothing changes and isPlaying keeps its value.
        /// </summary>
        private void speechEndCallBack()
        {
            Debug.Log("AITTSPlayer speechEndCallBack 1 speakTaskQueue.Count=" + speakTaskQueue.Count);
            if (speakTaskQueue.Count > 0)
            {
                SpeakTask speakTask = speakTaskQueue.Dequeue();
                if (speakTask.callback != null)
                {
                    // The callback runs before the next task starts, so any work it enqueues with
                    // speak while isPlaying is still true lands behind the tasks already waiting.
                    speakTask.callback.Invoke();
                }

                if (speakTaskQueue.Count > 0)
                {
                    speakTask = speakTaskQueue.Peek();
                    // If the callback queued a cancelPreSpeak task, speak has already started it,
                    // so it is not started a second time here.
                    if (speakTask.cancelPreSpeak) {
                        return;
                    }
                    if (speakTask.speakType == SpeakType.TTS)
                    {
						Debug.LogWarning(string.Format("AITTSPlayer speak tts: {0}", speakTask.text));
                    }
                    else if (speakTask.speakType == SpeakType.MP3)
                    {
						Debug.LogWarning(string.Format("AITTSPlayer speakGroup: speak mp3: fileName: {0} -- text: {1}", speakTask.text, AITLocalizationConfig.GetFileText(speakTask.text)));
                        playMp3(speakTask.text);
                    }
                    else
                    {
						Debug.LogWarning(string.Format("AITTSPlayer speakGroup: {0}  pathGroup: {1} ", speakTask.captionStr, ConvertUtil.arrToString<string>(speakTask.pathArr)));
						playMp3Group(speakTask.pathArr);
                    }
						
					// For the captions 四, 三, 二 and 一, the caption is hidden instead of shown.
					if (speakTask.captionStr.Equals("四") || speakTask.captionStr.Equals("三") || speakTask.captionStr.Equals("二") || speakTask.captionStr.Equals("一"))
					{
						if (onCaptionCallback != null) {
							onCaptionCallback(false, "");
						}
					}
					else {
						if (!string.IsNullOrEmpty(speakTask.captionStr))
						{
							if (onCaptionCallback != null) {
								onCaptionCallback.Invoke (true, speakTask.captionStr);
							}
						}
					}
					
                }
                else
                {
					// The queue has drained: mark the player idle so the next speak call starts
					// playback, and hide the caption.
					isPlaying = false;
                    if (onCaptionCallback != null)
                    {
                        onCaptionCallback.Invoke(false, "");
                    }
                }
            }
        }

		/// <summary>
		/// curPlayIndex is reset on each play and then set from the end callback's index;
		/// curPlayLen holds the number of entries in the current track list.
		/// </summary>
		private int curPlayIndex = 0;
		private int curPlayLen = 1;
		//音频文件路径
		private void playMp3(string filePath)
		{
			// filePath is a bare name: speak("x") with a non-TTS type plays
			// streamingAssetsPath/mp3/x.mp3.
			string path = Application.streamingAssetsPath + "/mp3/"+filePath+".mp3";
			curPlayIndex = 0;
			curPlayLen = 1;
			// Stops and clears the tracks before adding, so the new file list is loaded onto track
			// 0 in place of the previous one; the end callback then drives speechEndCallBack.
			AudioProcess.stopTrack (0);
			AudioProcess.clearAllTracks();
			string[] temps = new string[]{ path };
			AudioProcess.addAudioTrackAppendFileNameArr (temps, 
				new PlayEndCallbackDelegate (AudioProcessPlayEndCallback)
			);
			AudioProcess.setTrackStartTime(0, 0);
			AudioProcess.playTrack(0);
		}

        //字节数组
        private void playData(byte[] mp3data)
        {
            // Each call reuses one temp file, deleting the previous file before writing the new
            // bytes and then playing them the same way playMp3 does.
            string path = Application.persistentDataPath + "/tts_temp.mp3";
            if (File.Exists(path))
            {
                File.Delete(path);   
            }
            FileStream fileStream = new FileStream(path, FileMode.Create);
            fileStream.Write(mp3data, 0, mp3data.Length);
            fileStream.Flush();
            fileStream.Close();
			fileStream.Dispose();
			curPlayIndex = 0;
			curPlayLen = 1;
			AudioProcess.stopTrack (0);
			AudioProcess.clearAllTracks();
			string[] temps = new string[]{ path };
			AudioProcess.addAudioTrackAppendFileNameArr (temps, 
				new PlayEndCallbackDelegate (AudioProcessPlayEndCallback)
			);
			AudioProcess.setTrackStartTime(0, 0);
			AudioProcess.playTrack(0);
		}

		public bool enableAPTrack = false;
		private void playMp3Group(string[] pathArr)
        {
			curPlayIndex = 0;
			curPlayLen = pathArr.Length;
			AudioProcess.stopTrack (0);
			AudioProcess.clearAllTracks();

			// Unlike playMp3, group playback switches AP track play on and records that in
			// enableAPTrack.
			enableAPTrack = true;
			AudioProcess.enableAPTrackPlay(1);
			AudioProcess.addAudioTrackAppendFileNameArr (pathArr, 
				new PlayEndCallbackDelegate (AudioProcessPlayEndCallback)
			);
			AudioProcess.setTrackStartTime(0, 0);
			AudioProcess.playTrack(0);
        }

		public void enableAPTrackPlay(int enable) {
			// Any value other than 1 turns AP track play off.
			enableAPTrack = enable == 1;
			AudioProcess.enableAPTrackPlay(enable);
		}


        public delegate void SpeekEndDelegate();


		/// <summary>
		/// Receives callbacks from the Android Java side. AndroidJavaProxy dispatches by method
		/// name, so onSpeechFinish, onPlayMp3Finish and onSpeechError must keep the names used by
		/// the Java interface given to the base constructor.
		/// </summary>
		public class SpeechSynthesizerListener : AndroidJavaProxy
        {

            private SpeechEndCallBackDelegate speechEndCallBack;
            private SpeekEndDelegate playMp3EndCallBack;
            private SpeechErrorCallBackDelegate speechErrorCallback;

            /// <summary>
            /// Any delegate may be null; the matching event is then only logged.
            /// </summary>
            public SpeechSynthesizerListener(SpeechEndCallBackDelegate speechEndCallBack, SpeekEndDelegate playMp3EndCallBack, SpeechErrorCallBackDelegate speechErrorCallback) 
                : base ("cn.com.aiscoretrainerandroid.SpeachListener")
            {
                this.speechEndCallBack = speechEndCallBack;
                this.playMp3EndCallBack = playMp3EndCallBack;
                this.speechErrorCallback = speechErrorCallback;
            }

            //  播放正常结束
            public void onSpeechFinish(long sid)
            {
                Debug.Log("SpeechSynthesizerListener onSpeechFinish:  sid=" + sid);
                if(speechEndCallBack != null)
                {
                    speechEndCallBack(sid);
                }
            }
            public void onPlayMp3Finish() {
                Debug.Log("SpeechSynthesizerListener onPlayMp3Finish");
                if(playMp3EndCallBack != null)
                {
                    playMp3EndCallBack();
                }

            }
            // 语音合成出错
            public void onSpeechError()
            {
                Debug.Log("SpeechSynthesizerListener onSpeechError");

                if (speechErrorCallback != null)
                {
                    speechErrorCallback();
                }
            }

        }

    }
}
