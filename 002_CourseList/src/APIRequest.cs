/*
 * Builds a request by chaining: Create picks the base address, the Set methods store the timeout,
 * retry, dialog and re-send options, and Send builds the full url and starts SendLoop as a
 * coroutine on the APIRequestRunner singleton. SendLoop polls the async Request task once per
 * frame, so the callback runs on the main thread. It retries until one attempt succeeds or the
 * retry count is used up. Requests marked for re-sending wait after failure in a static list
 * shared by all instances, and ReUpload empties that list whenever any request succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP;
using CSUtils;
using U3dUtils;
using UnityEngine;

/// <summary>
/// 接口请求
/// 相对地址拼在 baseUrl 后(Create("") 用 m_baseUrl，配置 APIRequest_baseUrl)，http 开头的地址原样用
/// Get 的参数拼到地址上，Post 的参数放表单里；回调在主线程(帧循环)里执行
/// 失败时按 SetFailRepeatReqCount 重发，仍失败则弹 SetReqFailTips 的对话框(确定=true)，并回调 isSuccess=false
/// SetFailReUpload 的请求最终失败后留下来，等下一个请求成功时再补发(补发失败继续留着)
/// </summary>
public class APIRequest
{
    private const string _tag = "APIRequest";

    /// <summary>
    /// Read once when the class is first used; a null or empty baseUrl passed to Create falls back
    /// to this value.
    /// </summary>
    public static string m_baseUrl = AppConfig.GetStr("APIRequest_baseUrl", "");

    /// <summary>
    /// 课程数据里 ${url} 代表的地址：课件放在接口服务器上，即 m_baseUrl
    /// </summary>
    public static string testUrl
    {
        get { return m_baseUrl; }
    }

    /// <summary>
    /// 调试时存放请求数据的目录
    /// </summary>
    public static string httpResqDataDir
    {
        get { return Application.persistentDataPath + "/httpResqData"; }
    }

    /// <summary>
    /// Shared by all instances and touched only from SendLoop coroutines, which run on the main
    /// thread.
    /// </summary>
    static readonly List<APIRequest> reUploadList = new List<APIRequest>();

    public string url { get; private set; }
    public string error { get; private set; }

    string baseUrl;
    float connectTimeOut = 10;
    float timeOut = 10;
    int failRepeatReqCount;
    string failTitle;
    string failMsg;
    Action<bool> onFailTipsClick;
    bool isFailReUpload;
    HTTPMethods method;
    Dictionary<string, string> data;

    public static APIRequest Create(string baseUrl = "")
    {
        var request = new APIRequest();
        request.baseUrl = string.IsNullOrEmpty(baseUrl) ? m_baseUrl : baseUrl;
        return request;
    }

    /// <summary>
    /// 连接超时、整个请求超时(秒)
    /// </summary>
    public APIRequest SetTimeOut(float connectTimeOut, float timeOut)
    {
        this.connectTimeOut = connectTimeOut;
        this.timeOut = timeOut;
        return this;
    }

    /// <summary>
    /// 失败后自动重发的次数
    /// </summary>
    public APIRequest SetFailRepeatReqCount(int count)
    {
        failRepeatReqCount = count;
        return this;
    }

    /// <summary>
    /// 最终失败时弹出的对话框，点确定回调 true，点取消回调 false
    /// </summary>
    public APIRequest SetReqFailTips(string title, string msg, Action<bool> onClick)
    {
        failTitle = title;
        failMsg = msg;
        onFailTipsClick = onClick;
        return this;
    }

    /// <summary>
    /// 最终失败时留下来，等下一个请求成功时补发
    /// </summary>
    public APIRequest SetFailReUpload(bool isFailReUpload)
    {
        this.isFailReUpload = isFailReUpload;
        return this;
    }

    public void Send(HTTPMethods method, string urlOrApi, Dictionary<string, string> data, Action<APIRequest, bool, string> callback)
    {
        this.method = method;
        this.data = data;
        url = GetFullUrl(urlOrApi);
        // Get sends its data as a query string: with url .../list?page=1 and data {size: 10}, the
        // result is .../list?page=1&size=10, with the values URL-encoded.
        if (method == HTTPMethods.Get && data != null && data.Count > 0)
        {
            url += (url.Contains("?") ? "&" : "?") + new FormUrlEncodedContent(data).ReadAsStringAsync().Result;
        }
        APIRequestRunner.Instance.StartCoroutine(SendLoop(method, data, callback));
    }

    string GetFullUrl(string urlOrApi)
    {
        if (urlOrApi.StartsWith("http://") || urlOrApi.StartsWith("https://"))
        {
            return urlOrApi;
        }
        return baseUrl.TrimEnd('/') + "/" + urlOrApi.TrimStart('/');
    }

    IEnumerator SendLoop(HTTPMethods method, Dictionary<string, string> data, Action<APIRequest, bool, string> callback)
    {
        // Attempt i+1 runs while i has not reached failRepeatReqCount, so a count of 2 allows
        // three attempts, and 0 or a negative count allows only one.
        for (int i = 0; ; i++)
        {
            CLog.i(_tag, string.Format("请求...{0}...{1}...第{2}次", method, url, i + 1));
            var task = Request(method, data);
            while (!task.IsCompleted)
            {
                yield return null;
            }
            // Request catches its own exceptions, so the result is read as a success flag plus
            // either the body text or the error text.
            var result = task.Result;
            if (result.Item1)
            {
                error = null;
                callback(this, true, result.Item2);
                // Re-sending of queued requests starts only after the caller's callback has
                // handled this success.
                ReUpload();
                yield break;
            }
            error = result.Item2;
            CLog.E(_tag, string.Format("请求失败...{0}...{1}", url, error));
            if (i >= failRepeatReqCount)
            {
                break;
            }
        }
        // After the last attempt, the dialog, the queueing for re-send and the false callback
        // happen in that order; if failMsg is left null, no dialog is shown.
        if (failMsg != null)
        {
            SystemTipsUI.TipsView2(failTitle, failMsg, "重试", "取消", onFailTipsClick);
        }
        if (isFailReUpload)
        {
            CLog.i(_tag, "失败的请求留待补发......" + url);
            reUploadList.Add(this);
        }
        callback(this, false, error);
    }

    /// <summary>
    /// 补发之前失败的请求(不再回调)
    /// </summary>
    static void ReUpload()
    {
        // The list is copied and cleared first, so a request that fails again during re-send is
        // queued afresh instead of being lost or sent twice in this same pass.
        var list = reUploadList.ToArray();
        reUploadList.Clear();
        foreach (var request in list)
        {
            CLog.i(_tag, "补发请求......" + request.url);
            // Clearing failMsg prevents a second failure dialog, and the empty callback means the
            // original caller never learns the re-sent result.
            request.failMsg = null;
            APIRequestRunner.Instance.StartCoroutine(request.SendLoop(request.method, request.data, (req, isSuccess, text) => { }));
        }
    }

    /// <summary>
    /// 发一次请求：(是否成功, 返回内容或错误)
    /// </summary>
    async Task<Tuple<bool, string>> Request(HTTPMethods method, Dictionary<string, string> data)
    {
        // A new handler and client are made for each attempt. ConnectTimeout bounds only the
        // connection, while the token below cancels after timeOut seconds across both sending and
        // reading the body.
        var handler = new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(connectTimeOut) };
        using (var client = new HttpClient(handler))
        using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeOut)))
        {
            try
            {
                // The HTTP method is the enum name upper-cased, e.g. Post becomes POST; any
                // non-Get method with data carries that data as a form body.
                var message = new HttpRequestMessage(new HttpMethod(method.ToString().ToUpperInvariant()), url);
                if (method != HTTPMethods.Get && data != null)
                {
                    message.Content = new FormUrlEncodedContent(data);
                }
                var response = await client.SendAsync(message, cts.Token);
                var text = await response.Content.ReadAsStringAsync(cts.Token);
                if (response.IsSuccessStatusCode)
                {
                    return Tuple.Create(true, text);
                }
                // A non-success status is reported as its code and reason, e.g. 404 Not Found, and
                // the body text read above is dropped.
                return Tuple.Create(false, (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (OperationCanceledException)
            {
                // Cancellation, such as the timeOut token firing, is reported as a timeout message
                // that names timeOut in seconds.
                return Tuple.Create(false, "超时 " + timeOut + "s");
            }
            catch (Exception ex)
            {
                return Tuple.Create(false, CLog.GetInfo(ex, ""));
            }
        }
    }
}

/// <summary>
/// 执行请求协程的物体
/// </summary>
public class APIRequestRunner : U3dSingleton<APIRequestRunner>
{
}
