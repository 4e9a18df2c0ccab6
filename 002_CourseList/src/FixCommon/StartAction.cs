/*
 * Calls the "start" endpoint with no automatic repeats, and its failure tip lets the user confirm
 * to run the whole call again. onComplete(true) runs only when the response succeeds and is not
 * empty. An empty response shows an error tip, and a failed request is only logged, so in those
 * cases onComplete is not called. Exceptions thrown while handling the response are logged.
 * RegisterDataToAppConfig copies each top-level value of a JSON object into AppConfig under a
 * lower-cased key and into dataDic under the original key. It then sends e__NetCfgRefresh.
 */
using CSimpleJSON;
using System;
using System.Collections.Generic;
using U3dComm;
using U3dHotfix.IGames;
using U3dUtils;
using UnityEngine;
using CSAdapter;
using U3dFixCommon;
using CSUtils;
using BestHTTP;

namespace FixCommon
{
    public class StartAction
    {
        private const string _tag = "StartAction";

        public static Action<Action<float, string>, Action<bool>> onLittleGame_Init;

        private static string game_update_url;

        private static string[] game_update_arr;

        private static bool init_is_downloadGameAB;

        /// <summary>
        /// Filled by RegisterDataToAppConfig, which keeps the keys exactly as the server sent them.
        /// </summary>
        public static Dictionary<string, string> dataDic = new Dictionary<string, string>();

        public static void Start(Action<bool> onComplete)
        {
            string api = "start";
            CLog.i(_tag, "Init...." + api);
            APIRequest apiRequest = APIRequest.Create("");
            apiRequest.SetTimeOut(5, 5);
            apiRequest.SetFailRepeatReqCount(0);
            // Confirming calls Start again with the same onComplete, so retries can repeat as
            // often as the user confirms.
            apiRequest.SetReqFailTips("启动接口请求失败", "请检查网络，重新请求", isComfirm =>
            {
                if (isComfirm)
                {
                    Start(onComplete);
                }
            });
            apiRequest.Send(HTTPMethods.Get, api, null, (_apiRequest, isSuccess, responseText) =>
            {
                try
                {
                    if (isSuccess)
                    {
                        Debug.LogError("获取到的数据....." + responseText);
                        if (string.IsNullOrEmpty(responseText))
                        {
                            SystemTipsUI.TipsView("错误", null);
                            return;
                        }

                        // This is the only place onComplete runs.
                        onComplete(isSuccess);
                    }
                    else
                    {
                        CLog.E(_tag, "不进行循环请求....");
                    }
                }
                catch (Exception ex)
                {
                    CLog.Ex(_tag, "错误....", ex);
                }
            });
        }

        private static void RegisterDataToAppConfig(JSONNode jsondata)
        {
            // The setting defaults to true, so registration is skipped only when it is explicitly
            // false.
            if (AppConfig.GetBool("serverDataIsRegister", true) == false)
            {
                return;
            }
            string[] theKeys = jsondata.AsObject.AllKeys();
            for (int i = 0; i < theKeys.Length; i++)
            {
                var theKey = theKeys[i];
                // The value is read by position i, which relies on AllKeys returning keys in the
                // node's index order.
                JSONNode node = jsondata[i];
                var theKeyToLower = theKey.ToLower();
                // Duplicate keys overwrite earlier values. Keys that differ only in case merge in
                // AppConfig but stay separate in dataDic.
                AppConfig.RegisterData(theKeyToLower, (string)node);
                dataDic[theKey] = (string)node;
            }
            Singleton<CEventManager>.Instance.Send("e__NetCfgRefresh");
        }

    }
}
