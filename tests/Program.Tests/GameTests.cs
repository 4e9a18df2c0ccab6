using System;
using System.Collections.Generic;
using System.Linq;
using AutoCode;
using AutoCodeUI;
using AutoCodeWeProto;
using CourseServer;
using CSimpleJSON;
using ILComm;
using U3dHotfix.IGames;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The game framework of 003: the single-exercise player and the course player, started as their
    /// callers start them, against the course server stand-in serving 003_U3dHotfix/res. The
    /// registrations are the ones U3dHotFixMain.Init calls.
    /// </summary>
    public class GameTests : IDisposable
    {
        readonly CourseServerHost server;

        public GameTests()
        {
            server = Games.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void Player1002_Video1003_PlaysToItsEnd_AndPasses()
        {
            var json = Games.Fetch("Games/test_1003.json");
            IGameResultData result = null;
            float start = Time.time;
            Games.CreateIGame(1003, json, r => result = r);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isPlayComplete);
            Assert.True(result.isGetPast);
            Assert.InRange(Time.time - start, 3f, 3.5f);
        }
    }

    /// <summary>Starting games as MusicInteract_test and the course player do.</summary>
    static class Games
    {
        public static CourseServerHost Start()
        {
            Frames.Boot();
            Frames.CopyStreamingAssets();
            var server = CourseServerHost.Start(0, Frames.RepoDir("003_U3dHotfix/res"));
            APIRequest.m_baseUrl = server.baseUrl;
            AppConfig.RegisterData("APIRequest_baseUrlV4", server.baseUrl + "/v4/");
            RegisterUI_CMusicInteract.RegisterUIType();
            RegisterGame_CMusicInteract.RegisterUIType();
            Register_CMusicInteract.RegisterWeProtoType();
            return server;
        }

        /// <summary>A course file through HttpReqDev, with its media downloaded.</summary>
        public static JSONNode Fetch(string url)
        {
            JSONNode node = null;
            bool done = false;
            HttpReqDev.ReqCourseUrl(url, (ok, json) => { node = json; done = true; });
            Assert.True(Frames.RunUntil(() => done));
            return node;
        }

        /// <summary>As MusicInteract_test starts a test type.</summary>
        public static InteractGameBase CreateIGame(int typeId, JSONNode json, Action<IGameResultData> onEnd)
        {
            var d = new Dictionary<string, object> { { "sub_typeId", typeId }, { "initEnd_subIGIsPlay", true }, { "parentBtnIsCanClick", true } };
            return GSimple1002_InteractGamePlayer.CreateIGame(d, null, json, null, onEnd, "");
        }

        /// <summary>The first object under root whose name starts with prefix.</summary>
        public static Transform Find(Transform root, string prefix)
        {
            if (root.name.StartsWith(prefix))
            {
                return root;
            }
            for (int i = 0; i < root.childCount; i++)
            {
                var found = Find(root.GetChild(i), prefix);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
