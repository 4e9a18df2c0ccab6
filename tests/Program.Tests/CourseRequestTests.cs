/*
 * Drives the app's HTTP layer against a local course server: HttpReqDev.ReqCourseUrl fetches a
 * course JSON and downloads its media, and APIRequest repeats failed requests, times out and sends
 * parameters. The constructor boots the frame loop, starts the server over the course data folder
 * and points APIRequest.m_baseUrl at it, and Dispose stops the server. Each test sends a request,
 * runs frames with Frames.RunUntil until its callback has fired, and then checks the result and
 * the tips under SystemTipsUI.uiRoot.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CourseServer;
using CSimpleJSON;
using ILComm;
using U3dComm;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 001 HttpReqDev over APIRequest and the download manager, against the course server stand-in.
    /// </summary>
    public class CourseRequestTests : IDisposable
    {
        readonly CourseServerHost server;

        public CourseRequestTests()
        {
            Frames.Boot();
            server = CourseServerHost.Start(0, Frames.DataDir("course"));
            APIRequest.m_baseUrl = server.baseUrl;
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Gives the failure tip view if one is open, else null, since Transform.Find gives null
        /// for a missing child.
        /// </summary>
        static Transform OpenTips()
        {
            return SystemTipsUI.uiRoot.Find("TipsView");
        }

        [Fact]
        public void ReqCourseUrl_FetchesTheCourse_FillsUrls_DownloadsItsMedia()
        {
            bool? isSuccess = null;
            JSONNode course = null;
            HttpReqDev.ReqCourseUrl("Games/test_course.json", (ok, node) => { isSuccess = ok; course = node; });

            Assert.True(Frames.RunUntil(() => isSuccess != null));
            Assert.True(isSuccess);
            // video_url comes back as an absolute URL on the server base. Each media URL is then
            // checked: the local file that URLToPath maps it to must hold the same text as the
            // server's file at the URL's path.
            var video = (string)course["video_url"];
            Assert.Equal(server.baseUrl + "/Games/media/lesson.mp4", video);
            foreach (string url in new string[] { video, course["steps"][0]["audio"], course["steps"][1]["cover"] })
            {
                Assert.Equal(File.ReadAllText(Frames.DataDir("course") + new Uri(url).AbsolutePath), File.ReadAllText(url.URLToPath()));
            }
            // The download manager records lesson L01 of course C01 as downloaded, and the wait
            // spinner is hidden again once the request is done.
            Assert.True(CJsonFileDownloadManager.Instance.CheckIsDownLoad("L01", "C01"));
            Assert.False(SystemTipsUI.uiRoot.Find("Wait").gameObject.activeSelf);
        }

        [Fact]
        public void ReqCourseUrl_MissingFile_GivesTheFailureTip_AndConfirmAsksAgain()
        {
            int calls = 0;
            bool? isSuccess = null;
            JSONNode course = new JSONObject();
            HttpReqDev.ReqCourseUrl("Games/none.json", (ok, node) => { calls++; isSuccess = ok; course = node; });

            Assert.True(Frames.RunUntil(() => isSuccess != null));
            Assert.False(isSuccess);
            // On failure the callback gets false and a null node, which replaces the empty object
            // set beforehand.
            Assert.Null((object)course);
            var tips = OpenTips();
            Assert.Equal("请检查网络，重新请求", tips.Find("msg").GetComponent<Text>().text);

            // Pressing okBtn on the tip sends the request again, so the callback runs a second
            // time and, failing again, the tip opens once more.
            tips.Find("okBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(Frames.RunUntil(() => calls == 2));
            Assert.NotNull(OpenTips());
        }

        [Fact]
        public void APIRequest_RepeatsAFailedRequest_ThenReportsFailure()
        {
            string text = null;
            bool? isSuccess = null;
            // With a repeat count of 2, the request to the missing path is sent again before the
            // callback reports false with text starting with the 404 status. No tip opens for this
            // request, which sets no failure tip.
            APIRequest.Create("").SetFailRepeatReqCount(2).Send(BestHTTP.HTTPMethods.Get, "none", null, (req, ok, t) => { isSuccess = ok; text = t; });

            Assert.True(Frames.RunUntil(() => isSuccess != null));
            Assert.False(isSuccess);
            Assert.StartsWith("404", text);
            Assert.Null(OpenTips());
        }

        [Fact]
        public void APIRequest_TimesOut_WhenTheServerNeverAnswers()
        {
            // A listener that is started but never answers, on a port the system picks, keeps the
            // request waiting until it times out.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                bool? isSuccess = null;
                string text = null;
                var baseUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
                // SetTimeOut(1, 0.5f) gives a short limit, so the failure text contains 超时 (timed
                // out). With SetReqFailTips set, the tip view opens.
                APIRequest.Create(baseUrl).SetTimeOut(1, 0.5f).SetReqFailTips("t", "m", null)
                    .Send(BestHTTP.HTTPMethods.Get, "slow", null, (req, ok, t) => { isSuccess = ok; text = t; });

                Assert.True(Frames.RunUntil(() => isSuccess != null));
                Assert.False(isSuccess);
                Assert.Contains("超时", text);
                Assert.NotNull(OpenTips());
            }
            finally
            {
                // The listener is stopped in finally so its port is freed even when an assertion
                // fails.
                silent.Stop();
            }
        }

        [Fact]
        public void APIRequest_SendsParameters_AndTheServerAnswersFromThem()
        {
            string text = null;
            var data = new System.Collections.Generic.Dictionary<string, string> { { "lesson_id", "L 7" } };
            // An empty base in Create falls back to APIRequest.m_baseUrl. The lesson_id value,
            // space included, reaches the server's /echo, which answers with it.
            APIRequest.Create("").Send(BestHTTP.HTTPMethods.Post, "/echo", data, (req, ok, t) => text = t);

            Assert.True(Frames.RunUntil(() => text != null));
            Assert.Equal("{\"lesson\":\"L 7\"}", text.Trim());
        }
    }
}
