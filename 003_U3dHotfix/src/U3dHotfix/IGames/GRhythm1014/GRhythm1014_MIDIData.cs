/*
 * Loads a score for the rhythm game, renders it into per-beat layout data, and drives the MIDI
 * player over it. initMIDIPlayer first frees any earlier player and parse, then takes the score
 * from a file path or from one of three inline strings. It renders one or two tracks, creates the
 * player with its tracks turned off, and packs the chosen track's beats, measures and head timing
 * into a new instance. The static start and stop wrappers then act on that player, and Free
 * releases the player and the parsed score. The parser and the player are both reached through
 * static calls.
 */
using System;
using com.immusician.Audio;
using com.immusician.BGT;
using com.immusician.BGT.structs;
using CSUtils;
using UnityEngine;
using U3dComm;
using BgtMidiPlayer = com.immusician.Midi.MidiPlayer;

namespace U3dHotfix.IGames.GRhythm1014
{
	public class GRhythm1014_MIDIData
	{
		public const string _tag = "GRhythm1014_MIDIData";

		public int track{private set; get;}
		public int stringNum{ get; private set; }
		/// <summary>
		/// 是否吉他。吉他底纹需要调换
		/// </summary>
		public bool isGuitar{ get; private set; }
		/// <summary>
		/// Both head values come from the measure at index headNum. The time comes from
		/// getHeadMeasureTime, and the length is that measure's offset width.
		/// </summary>
		public float bgtHeadTime{ get; private set; }
		public float bgtHeadLen{ get; private set; }
		public MusicScoreRender musicScoreRender;
		public TrackRender trackRender;
		public BeatRender[] beatRenderArr;
		public MeasureRender[] measureRenderArr;

		
		static string sf2SoundPath;
		static bool isLoadBgt;
		static bool midiToolboxIsCreate;
		static bool isPalyBgt;
		static GRhythm1014_MIDIData()
		{
			isPalyBgt = AppConfig.GetBool("editor_isPalyBgt",false);
			isPalyBgt = true;
			// The sound font is read from persistent data on Android and from streaming assets on
			// other platforms.
			if (Application.platform == RuntimePlatform.Android)
			{
				sf2SoundPath = Application.persistentDataPath + "/default.sf2";
			}
			else
			{
				sf2SoundPath = Application.streamingAssetsPath + "/MIDI/default.sf2";
			}
		}

		public static GRhythm1014_MIDIData initMIDIPlayer(GRhythm1014_InitData initData)
		{
			GRhythm1014_MIDIData midiData = new GRhythm1014_MIDIData();
			int headNum = initData.musicScore_headNum;
			float bl = 60f;

			// Clears the previous player and parse before newBgtRender starts a new one.
			Free(true);
			string bgt_name = "";
			BGTParse.newBgtRender();
			PlayData.Instance.bgt_src = initData.bgt_ms_url;
			BgtInfor bgtInfor;
			string playPath = initData.bgt_ms_url.URLToPath();
			// An existing file with a path under 256 characters takes priority. A .txt file is
			// read as JSON text, and any other file goes to BGTParse.parse by its path.
			if (playPath != null && playPath.Length < 256 && System.IO.File.Exists(playPath))
			{
				bgt_name = System.IO.Path.GetFileName(playPath);
				if (playPath.ToLower().EndsWith(".txt"))
				{
					string jsonStr = System.IO.File.ReadAllText(playPath); 
					bgtInfor = BGTParse.parseStr(jsonStr: jsonStr, config: new BgtConfig(headNum: headNum));
				}
				else
				{
					bgtInfor = BGTParse.parse(bgtPath:	playPath
						, config: new BgtConfig(
							headNum: headNum
							)
					);
				}
			}
			else
			{
				// Otherwise the inline data is tried in the order ms_data, ms, full_ms, and
				// bgt_src ends up holding whichever one was used.
				PlayData.Instance.bgt_src = initData.ms_data;
				var bgtConfig = new BgtConfig(headNum: headNum);
				if (!string.IsNullOrEmpty(initData.ms_data))
				{
					bgtInfor = BGTParse.parseStr(jsonStr: initData.ms_data
						, config: bgtConfig);
				}
				else if (!string.IsNullOrEmpty(initData.ms))
				{
					PlayData.Instance.bgt_src = initData.ms;
					bgtInfor = BGTParse.parseStr(jsonStr: initData.ms
						, config: bgtConfig);
				}
				else if (!string.IsNullOrEmpty(initData.full_ms))
				{
					PlayData.Instance.bgt_src = initData.full_ms;
					// full_ms forces headNum to 1 and is then sliced with site_data. The later
					// head-measure lookups also use this 1.
					headNum = 1;
					bgtConfig.headNum = headNum;
					bgtInfor = BGTParse.parseStr(jsonStr: initData.full_ms
						, config: bgtConfig);
					BGTParse.slice(0, initData.site_data);
				}
				else
				{
					CLog.Ex(_tag, "无法运行互动.....bgt ms数据都不存在");
					return null;
				}
			}
			RenderInfor renderInfor = new RenderInfor();
			renderInfor.baseNoteWidth = initData.musicScore_baseNoteWidth;
			renderInfor.spaceHeight = bl;
			renderInfor.viewWidth =  ScreenResolution.width;
			// Four staff spaces of 60 each give a view height of 240.
			renderInfor.viewHeight =  bl * 4;
			renderInfor.type=(int)RenderInfor.TYPE.MusicScore;
			MusicScoreRender render;
			// With lyric length on and lyrics on a track other than 0 or -1, track 0 and the
			// lyrics track are rendered together. If the lyrics are on track 0 or the index is -1,
			// tracks is passed as null. With lyric length off, only track 0 is rendered.
			if(initData.data_rhythmPlay.is_calc_lyrics_len)
			{
				if (bgtInfor.lyricsTrackIndex != -1 && bgtInfor.lyricsTrackIndex != 0)
				{
					render = BGTParse.render(renderInfor: renderInfor
						, tracks: new int[2] { 0, bgtInfor.lyricsTrackIndex }
						, measures: null
					);
				}
				else
				{
					render = BGTParse.render(renderInfor: renderInfor
						, tracks: null
						, measures: null
					);
				}
			}
			else
			{
				render = BGTParse.render(renderInfor: renderInfor
						, tracks: new int[1] { 0 }
						, measures: null
					);
			}

			midiData.musicScoreRender = render;

			IntPtr ptr = BGTParse.currentMSRenderPtr();
			BGTParse.getHeadMeasureTime(render, 0);
			Debug.LogError (string.Format ("MidiPlayer.createWithMSRender............editorModeIsPalyBgt={0}",isPalyBgt));
			int trackNum = render.trackNum;

			if (isPalyBgt)
			{
				// Right after creation, turnOffTrack is called on each index from 0 to trackNum.
				BgtMidiPlayer.createWithMSRender (ptr, sf2SoundPath);
				for (int track = 0; track <= trackNum; track++) {
					BgtMidiPlayer.turnOffTrack (track);
				}
			}

			// musicScore_track selects the track whose data is kept. It must be a valid index into
			// trackRenderArr.
			int track2 = initData.musicScore_track;

			//让颤音不影响箱贝
			if (render.trackRenderArr [track2].vibratoRenderLength > 0) {
				// Each vibrato with a nonzero value copies that value, cast to char, into the
				// tremolo bar type of the beat where it starts.
				int vbLen = render.trackRenderArr [track2].vibratoRenderLength;
				for (int i = 0; i < vbLen; i++) {
					VibratoRender vr = render.trackRenderArr [track2].vibratoRenderArr [i];
					if (vr.value != 0) {
						int beatRenderStartIndex = vr.beatRenderStartIndex;
						render.trackRenderArr [track2].beatRenderArr [beatRenderStartIndex].tremoloBarRender.type = (char)vr.value;
					}
				}
			}
			
			midiData.trackRender = render.trackRenderArr[track2];
			midiData.beatRenderArr = render.trackRenderArr[track2].beatRenderArr;
			midiData.measureRenderArr = render.trackRenderArr[track2].measureRenderArr;
			midiData.bgtHeadTime = BGTParse.getHeadMeasureTime(render, headNum);
			float ooffsettime = midiData.measureRenderArr[headNum].measureOffsetTime;
			midiData.bgtHeadLen = midiData.measureRenderArr[headNum].measureOffsetWidth;
			render.ToLog(bgt_name, track2);
			isLoadBgt = true;
			midiToolboxIsCreate = true;
			CLog.i(_tag, "bgt 加载完成..............", true);
			midiData.stringNum = render.trackRenderArr[track2].stringNum;
			// A track with five or more strings counts as guitar.
			midiData.isGuitar = midiData.stringNum >= 5;
			midiData.track = track2;
			return midiData;
		}

		/// <summary>
		/// Both wrappers reach the player only when isPalyBgt is set, and the static constructor
		/// sets it to true.
		/// </summary>
		public static void MidiPlayer_startAtTime(float bgtCurrTime)
		{
			Debug.LogError (string.Format ("MidiPlayer_startAtTime............editorModeIsPalyBgt={0}...........{1}",isPalyBgt, bgtCurrTime));
			if (isPalyBgt)
			{
				BgtMidiPlayer.startAtTime (bgtCurrTime);
			}
		}

		public static void MidiPlayer_stop()
		{
			Debug.LogError (string.Format ("MidiPlayer_stop............editorModeIsPalyBgt={0}",isPalyBgt));
			if (isPalyBgt)
			{
				BgtMidiPlayer.stop ();
			}
		}

		/// <summary>
		/// Stops and frees the MIDI player, frees the parsed score, and marks the score as not
		/// loaded.
		/// </summary>
		public static void Free(bool isFreeMidiPlayer)
		{
			Debug.Log("CrossTheRiverData..free().......释放. .............");
            BgtMidiPlayer.stop ();
			BgtMidiPlayer.free ();
			BGTParse.bgt_free();
			isLoadBgt = false;
		}
		/// <summary>
		/// The MonoPInvokeCallback attribute lets this static method be handed to native code as a
		/// TuneCallBackDelegate.
		/// </summary>
		[AOT.MonoPInvokeCallback(typeof(TuneCallBackDelegate))]
		public static void tuneCallBack(float fre, float amp)
		{
			try
			{
			}
			catch (Exception ex)
			{
				CLog.Ex("", ex);
			}
		}
	}
}
