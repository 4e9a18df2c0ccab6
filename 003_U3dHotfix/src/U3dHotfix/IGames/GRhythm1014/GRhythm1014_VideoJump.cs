/*
 * Loads video jump segments for the rhythm game from a JSON asset and caches the result in a
 * static instance. Parse turns three arrays into VideoJumpPlayData entries, in this order. Skip
 * entries carry a single start measure. Play entries carry a measure range. Highlight entries
 * carry a beat range, which is expanded into each beat index and mapped to the measures of its
 * first and last beat. Every range is clamped into the array bounds, and the start is clamped so
 * it does not exceed the end.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

using U3dUtils;
using NestedU3dNamespace;
using UI00;

using CSUtils;
using com.jaltavex.BGT.structs;
using CSimpleJSON;
using U3dAudioProcess;
using System.Collections.Generic;
using System.Linq;
using jaltavexc;
using BestHTTP.Forms;
using UnityEngine.SocialPlatforms;
using JaltaVexCommon;
using CSXLua;
using yy;
using PlaySong0 = com.jaltavex.BGT.PlaySong0;
using PlaySong = com.jaltavex.BGT.PlaySong;
using DG.Tweening;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class VideoJumpPlay
    {
        const string _tag = "VideoJump";
        public List<VideoJumpPlayData> videoJumpList = new List<VideoJumpPlayData>();
        static VideoJumpPlay _videoJump;
        /// <summary>
        /// Only the first call loads and parses; later calls return the cached instance, even when
        /// different arrays are passed.
        /// </summary>
        public static VideoJumpPlay TestData(CMeasureData0[] measureDataArr, CBeatData0[] beatDataArr)
        {
            if (_videoJump == null)
            {
                _videoJump = new VideoJumpPlay();
                string filePath = @"MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/VideoJumpData.json";
                TextAsset textAsset = U3dComm.MainAssetsManager.Load<TextAsset>(filePath, "");
                var node = JSON.Parse(textAsset.text);
                _videoJump.Parse(node, measureDataArr, beatDataArr);
            }
            return _videoJump;
        }
        void Parse(JSONNode node, CMeasureData0[] measureDataArr, CBeatData0[] beatDataArr)
        {
            videoJumpList.Clear();
            // Skip entries keep endMeasureIndex at its default of -2.
            var arr = node["duration_skip_index"].AsArray;
            for (int i = 0; i < arr.Count; i++)
            {
                var n = arr[i];
                VideoJumpPlayData d = new VideoJumpPlayData();
                d.video_duration = n["video_duration"].AsFloat;
                d.startMeasureIndex = n["index"].AsInt;
                videoJumpList.Add(d);
            }
            var arr2 = node["duration_play_index"].AsArray;
            for (int i = 0; i < arr2.Count; i++)
            {
                var n = arr2[i];
                VideoJumpPlayData d = new VideoJumpPlayData();
                d.video_duration = n["video_duration"].AsFloat;
                var beatIndexArr = n["index"].AsArray;
                if (beatIndexArr.Count < 2) { CLog.Ex(_tag, $"数据错误...."); }
                int index0 = beatIndexArr[0].AsInt;
                int index1 = beatIndexArr[1].AsInt;
                // Clamping keeps both ends in range and the start at most the end. With 10
                // measures, [5, 2] becomes start 2 and end 2, and [-3, 20] becomes 0 to 9.
                index0 = Mathf.Clamp(index0, 0, measureDataArr.Length - 1);
                index1 = Mathf.Clamp(index1, 0, measureDataArr.Length - 1);
                index0 = Mathf.Clamp(index0, 0, index1);
                d.startMeasureIndex = index0;
                d.endMeasureIndex = index1;
                videoJumpList.Add(d);
            }
            var arr3 = node["duration_highlight_index"].AsArray;
            for (int i = 0; i < arr3.Count; i++)
            {
                var n = arr3[i];
                VideoJumpPlayData d = new VideoJumpPlayData();
                d.video_duration = n["video_duration"].AsFloat;
                var beatIndexArr = n["index"].AsArray;
                if (beatIndexArr.Count < 2) { CLog.Ex(_tag, $"数据错误...."); }
                int index0 = beatIndexArr[0].AsInt;
                int index1 = beatIndexArr[1].AsInt;
                index0 = Mathf.Clamp(index0, 0, beatDataArr.Length - 1);
                index1 = Mathf.Clamp(index1, 0, beatDataArr.Length - 1);
                index0 = Mathf.Clamp(index0, 0, index1);
                // Every beat from start to end inclusive is listed; for example, beats 3 to 6 give
                // [3, 4, 5, 6].
                int len = index1 - index0 + 1;
                d.HighlightBeatIndexArr = new int[len];
                for (int n1 = 0; n1 < len; n1++)
                {
                    d.HighlightBeatIndexArr[n1] = index0 + n1;
                }
                // The measure bounds come from the beats' owning measures, so measureData0 must
                // already be set on these beats.
                d.startMeasureIndex = beatDataArr[index0].measureData0.index;
                d.endMeasureIndex = beatDataArr[index1].measureData0.index;
                
                videoJumpList.Add(d);
            }
        }
        public void VideoUpdate(float videoPlayProgress)
        {

        }
    }
    public class VideoJumpPlayData
    {
        public bool isAudioRecognize;
        public int[] HighlightBeatIndexArr;
        /// <summary>
        /// Defaults are 5 seconds, start measure 0, and end -2 where Parse does not set one.
        /// </summary>
        public float video_duration = 5;
        public int startMeasureIndex = 0;
        public int endMeasureIndex = -2;
    }
}
