/*
 * Extension helpers for the rhythm game. Two of them keep a RectTransform and any SpriteRenderer
 * on the same object in step for size or color. ToLog picks the TrackRender at the given index
 * from a MusicScoreRender and logs the track header and the measure offsets. It then logs one line
 * for each of the first beats and the first chords.
 */
using com.immusician.BGT;
using com.immusician.BGT.structs;
using UnityEngine;
using UnityEngine.UI;
using CSUtils;
using System.Linq;
using System.Text;
using DG.Tweening;
using U3dComm;

namespace U3dHotfix.IGames.GRhythm1014
{
	public static class BgtExtend
	{
		/// <summary>
		/// Turns a note's numbered value into a solfège label: indexes 1 to 7 give do through ti,
		/// and the other entries are the digits themselves. Valid indexes run from 0 to 10.
		/// </summary>
		public static string[] pitchNameArr = new string[] { "0", "do", "re", "mi", "fa", "sol", "la", "ti", "8", "9", "10" };

		/// <summary>
		/// Sets sizeDelta and, when a SpriteRenderer sits on the same object, sets its size too so
		/// both kinds of visual match. Returns that renderer, or null when there is none, so the
		/// caller can change it further.
		/// </summary>
		public static UnityEngine.SpriteRenderer SetSizeDelta(this RectTransform rectt,Vector2 size)
		{
			rectt.sizeDelta = size;
			var sr = rectt.GetComponent<SpriteRenderer>();
			if (sr != null)
			{
				sr.size = size;
			}
			return sr;
		}
		/// <summary>
		/// Only the SpriteRenderer is colored. An object without one is left unchanged and null is
		/// returned.
		/// </summary>
		public static UnityEngine.SpriteRenderer SetSrColor(this RectTransform rectt, UnityEngine.Color color)
		{
			var sr = rectt.GetComponent<SpriteRenderer>();
			if (sr != null)
			{
				sr.color = color;
			}
			return sr;
		}

		/// <summary>
		///将BGT数据转换成字符串打出
		/// </summary>
		/// <param name="musicScoreRender"></param>
		/// <param name="bgtName"></param>
		/// <param name="track"></param>
		public static void ToLog(this MusicScoreRender musicScoreRender,string bgtName, int track)
		{
			// track must be a valid index into trackRenderArr, or this throws before anything is
			// logged.
			TrackRender trackRender = musicScoreRender.trackRenderArr[track];
			var BeatRenderArr = trackRender.beatRenderArr;
			var measureRenderArr = trackRender.measureRenderArr;
			Debug.Log(string.Format("{0}......{1}.......音轨={2}....琴弦数.stringNum={3}",
				 bgtName, trackRender.name, track, trackRender.stringNum));
			// Measure offset widths, joined by the ToStr helper with an underscore separator; the
			// selector picks measureOffsetWidth from each measure.
			UnityEngine.Debug.Log("小节线.." + measureRenderArr.ToStr("_"
				, (n) => {
					return n.measureOffsetWidth;
				}));
			for (var va = 0; va < BeatRenderArr.Length; ++va)
			{
				// Output is capped at 21 beats (indexes 0 to 20).
				if (va > 20) break;
				var re = BeatRenderArr[va];
				var iostr = new StringBuilder();
				iostr.Append(string.Format("{0}...beatTime={1}/{2}..是否休止符.isEmpty={3}....", va
					, re.beatTime,re.beatOffsetTime, re.isEmpty));
				iostr.Append(string.Format("是否浮点={0}......是否双浮点={1}....", re.isDotted, re.isDoubleDotted));
				iostr.Append(string.Format("小节线索引={0}....歌词={1}.....markName={2}.....chordName={3}.", re.measureRenderIndex
					, re.lyrics, re.markName, re.chordName));
				iostr.Append(string.Format("节奏.duration={0}....五线谱音高.pitchArr={1}.....",
					re.duration, re.pitchArr.ToStr()));
				iostr.Append(string.Format("beatTime={0}...width={1}/{2}..........", re.beatTime , re.beatWidth, re.beatOffsetWidth));

				// noteRenderArr can be null, and then the bracketed note section is left out of
				// the line.
				if (re.noteRenderArr != null)
				{
					iostr.Append(string.Format("noteRenderArr=[[len={0}...", re.noteRenderArr.Length));
					for (var x = 0; x < re.noteRenderArr.Length; x++)
					{
						var note = re.noteRenderArr[x];
						// numbered also serves as the index into pitchNameArr, so a value outside
						// 0 to 10 throws here.
						iostr.Append(string.Format("第几弦index={0}...第几品fret={1}...octave={2}...numbered={3}/{4}", 
							note.index , note.fret, note.octave, note.numbered, pitchNameArr[note.numbered]));
					}
					iostr.Append("]]");
				}
				Debug.Log(iostr.ToString());
			}

			ChordRender[] chordRenders = trackRender.chordRenderArr;
			// Chords can be absent. They get the same 21-entry cap as beats and go through CLog
			// under the chord tag rather than Debug.Log.
			if (chordRenders != null)
			{
				for (var va = 0; va < chordRenders.Length; ++va)
				{
					if (va > 20) break;
					var re = chordRenders[va];
					CLog.i("和弦", string.Format("{0}...beatRenderIndex={1}....markName={2}.....width={3}/{4}"
						, va, re.beatRenderIndex, re.markName, re.chordWidth, re.chordOffsetWidth));
				}
			}
		}
	}
}
