using System;
using System.Collections.Generic;
using System.Linq;
using CourseServer;
using CSimpleJSON;
using com.jaltavex.Audio;
using U3dHotfix.IGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The chord and score games (1013, 1100, 1101, 1102, 1200, 1201, 1202), each started as its callers
    /// start it, with notes fed to the AudioProcess stand-in where the game listens.
    /// </summary>
    public class ScoreGameTests : IDisposable
    {
        readonly CourseServerHost server;

        public ScoreGameTests()
        {
            server = Games.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        static readonly int[] C = { 64, 60, 55, 52, 48 };
        static readonly int[] G = { 67, 59, 55, 50, 47, 43 };
        static readonly int[] Wrong = { 66, 61, 54 };

        [Fact]
        public void Game1013_ChordWait_RightChordMovesOn_WrongIsJudgedWrong()
        {
            var board = Art.Prefab(1013).Find("Fingerboard/StringPoint6");
            Art.Children(board.Find("String"), 6);
            Art.Children(board.Find("stringExtend"), 6);
            IGameResultData result = null;
            AudioLib.initAudioProcess();
            var player = Games.CreateIGame(1013, Games.Fetch("Games/test_1013.json"), r => result = r);
            var content = Games.Find(player.root, "@.grhythm1013").Find("ScrollPanel/Viewport/Content");
            Func<int, Text> chordName = i => content.GetChild(i + 1).Find("chordName").GetComponent<Text>();
            Art.Wait(2);

            for (int i = 0; i < 4; i++)
            {
                AudioProcess.FeedPitches(Wrong);
                Art.Wait(0.1f);
            }
            Assert.Equal("C", chordName(0).text);
            Assert.NotEqual(GRhythm1013_StudyChord.color_success, chordName(0).color);

            AudioProcess.FeedPitches(C);
            Art.Wait(2);
            Assert.Equal(GRhythm1013_StudyChord.color_success, chordName(0).color);
            Assert.Null(result);

            AudioProcess.FeedPitches(G);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isGetPast);
            var log = JSON.Parse(result.study_log);
            Assert.Equal(new[] { "C:1:1", "G:0:1" }, Enumerable.Range(0, 2).Select(i =>
                $"{(string)log[i]["chord"]}:{log[i]["error_count"].AsInt}:{log[i]["result_type"].AsInt}"));
        }

        [Fact]
        public void Game1102_ChordsOneByOne_EachRightChordMovesOn_ToTheEnd()
        {
            IGameResultData result = null;
            var game = Course.Play(1102, r => result = r);
            Art.Wait(1);
            AudioProcess.FeedPitches(C);
            Art.Wait(1);
            AudioProcess.FeedPitches(G);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isGetPast);
        }
    }

    /// <summary>
    /// The games reached only through a course: each module of IGPlayer/IVPlayer_gameData2.json is created,
    /// given its data and played as the course manager does with its sub-games.
    /// </summary>
    static class Course
    {
        public static InteractGameBase Play(int typeId, Action<IGameResultData> onEnd)
        {
            var modules = Games.Fetch("IGPlayer/IVPlayer_gameData2.json")["data"]["modules"];
            JSONNode module = null;
            for (int i = 0; i < modules.Count; i++)
            {
                if (modules[i]["interact_type"].AsInt == typeId)
                {
                    module = modules[i];
                }
            }
            AudioLib.initAudioProcess();
            var game = InteractGameBase.Create(typeId, null, null, onEnd);
            game.BranchSetData(module, null);
            game.BranchSetIsPlay(true);
            return game;
        }
    }

    /// <summary>The placeholder prefabs of the games, given the children their code counts on.</summary>
    static class Art
    {
        public static Transform Prefab(int typeId)
        {
            return Resources.Load<GameObject>(GameTypeList.gameType_gameInfoDic[typeId].prefabPath).transform;
        }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            Frames.RunUntil(() => Time.time >= end, 60);
        }

        public static void Children(Transform node, int count)
        {
            for (int i = node.childCount; i < count; i++)
            {
                var child = new GameObject(node.name + i);
                child.isPlaceholder = true;
                child.transform.SetParent(node, false);
            }
        }
    }
}
