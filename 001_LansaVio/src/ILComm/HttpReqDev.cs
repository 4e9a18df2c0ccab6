/*
 * Fetches course data over HTTP GET and hands it to a caller callback, showing wait, progress and
 * tip dialogs along the way. ReqCourseUrl downloads JSON, replaces every ${url} placeholder with
 * APIRequest.m_baseUrl, parses the result and passes it to JsonParseDownload. JsonParseDownload
 * runs the course download through CJsonFileDownloadManager and then calls back with the JSON it
 * was given. ReqUrl sends the same kind of request without the wait dialog and returns the
 * substituted text unparsed. The requests have automatic repeats turned off; confirming the
 * failure dialog starts the whole call again with the same arguments.
 */
using System;
using CSimpleJSON;
using CSUtils;
using U3dComm;
using U3dUtils;
using UnityEngine;
namespace ILComm
{
    public class HttpReqDev
    {
        private const string _tag = "HttpReqDev";
        /// <summary>
        /// The callback receives (false, null) for a failed request or an empty body; in every
        /// other case the outcome is left to JsonParseDownload.
        /// </summary>
        public static void ReqCourseUrl(string jsonDataUrl, Action<bool, JSONNode> callback)
        {
            SystemTipsUI.WaitOpen("请求课程数据", EWaitType.TimeOut_5s_Tips, "");
            APIRequest request = APIRequest.Create("");
            request.SetTimeOut(5, 5)//超时提示请求中
                .SetFailRepeatReqCount(0)
                .SetReqFailTips("启动接口请求失败", "请检查网络，重新请求",
                    isComfirm =>
                    {
                        // Confirming calls ReqCourseUrl again with the same URL and callback,
                        // which opens a new wait dialog and sends a new request; declining does
                        // nothing more here.
                        if (isComfirm)
                        {
                            ReqCourseUrl(jsonDataUrl, callback);
                        }
                    });
            request.Send(BestHTTP.HTTPMethods.Get,
                    jsonDataUrl, null,
                    (apiRequest, isSuccess, responseText) =>
                    {
                        // The dialog is closed first so that no branch below leaves it open.
                        SystemTipsUI.WaitClose();
                        if (isSuccess)
                        {
                            Debug.LogError("获取到的数据....." + responseText);
                            if (string.IsNullOrEmpty(responseText))
                            {
                                SystemTipsUI.TipsView("错误");
                                callback(false, null);
                                return;
                            }
                            // The placeholder is replaced in the raw text before parsing, so it
                            // becomes the API base URL inside the JSON string values.
                            responseText = responseText.Replace("${url}", APIRequest.m_baseUrl);
                            JSONNode jsonNode1 = JSON.Parse(responseText);
                            // The course_id field is passed on; when it is missing or empty,
                            // JsonParseDownload uses the id field instead.
                            JsonParseDownload(jsonNode1, jsonNode1["course_id"], callback);
                        }
                        else
                        {
                            CLog.E(_tag, "不进行循环请求....", true);
                            callback(false, null);
                        }
                    });
        }

        /// <summary>
        /// On success it returns the JSON it was given, not any download result. Exceptions thrown
        /// inside the completion handler, including from the callback, are logged and not rethrown.
        /// </summary>
        public static void JsonParseDownload(JSONNode jsonNode,string course_id ,Action<bool, JSONNode> callback)
        {
            if (string.IsNullOrEmpty(course_id))
            {
                course_id = jsonNode["id"];
            }
            CLog.E(_tag, $"下载课程.....id={jsonNode["id"]}....course_id={course_id}", true);
            SystemTipsUI.WaitOpen("下载课程", EWaitType.TimeOut_5s_Tips, "");
            // The first handler only updates the progress display; the second runs once the
            // download has finished.
            CJsonFileDownloadManager.Instance.ParseDownload(jsonNode,course_id , (success, progress) =>
            {
                SystemTipsUI.LoadProgre(progress, "正在下载");
            }, isSuccess =>
            {
                SystemTipsUI.WaitClose();
                try
                {
                    if (isSuccess)
                    {
                        callback(isSuccess, jsonNode);
                    }
                    else
                    {
                        SystemTipsUI.TipsView("课程数据下载失败");
                        callback(false, null);
                    }
                }
                catch (Exception e)
                {
                    CLog.Ex(_tag, "数据处理出错... ", e);
                }

            });
        }

        /// <summary>
        /// Unlike ReqCourseUrl it shows no wait dialog. The callback gets (true, text) with ${url}
        /// replaced, or (false, null) when the request fails or the body is empty.
        /// </summary>
        public static void ReqUrl(string courseUrl, Action<bool,string> callback)
        {
            APIRequest request = APIRequest.Create("");
            request.SetTimeOut(5, 5)//超时提示请求中
                .SetFailRepeatReqCount(0)
                .SetReqFailTips("启动接口请求失败", "请检查网络，重新请求",
                    isComfirm =>
                    {
                        if (isComfirm)
                        {
                            // A confirmed retry reuses the same URL and callback.
                            ReqUrl(courseUrl, callback);
                        }
                    });
            request.Send(BestHTTP.HTTPMethods.Get,
                    courseUrl, null,
                    (apiRequest, isSuccess, responseText) =>
                    {
                        if (isSuccess)
                        {
                            Debug.LogError("获取到的数据....." + responseText);
                            if (string.IsNullOrEmpty(responseText))
                            {
                                SystemTipsUI.TipsView("错误");
                                callback(false, null);
                                return;
                            }
                            responseText = responseText.Replace("${url}", APIRequest.m_baseUrl);
                            callback(true, responseText);
                        }
                        else
                        {
                            CLog.E(_tag, "不进行循环请求....", true);
                            callback(false, null);
                        }
                    });
        }
    }
}
