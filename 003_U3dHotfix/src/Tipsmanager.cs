/*
 * Logs each tip under the Tipsmanager tag, then shows it as a SystemTipsUI toast: Warn uses the
 * warning style and any other TipType the normal one.
 */
using CSUtils;
using UnityEngine;

public enum TipType
{
    Warn,
    Text,
}

/// <summary>
/// 界面上的提示条(经 SystemTipsUI)；Warn 用警告样式，Text 是普通文字提示
/// </summary>
public class Tipsmanager : Singleton<Tipsmanager>
{
    private const string _tag = "Tipsmanager";

    public void ShowTips(TipType type, GameObject parent, string msg)
    {
        CLog.i(_tag, "ShowTips......" + type + "....." + msg);
        U3dUtils.SystemTipsUI.Toast(msg, type == TipType.Warn ? EToastType.Warning : EToastType.Normal);
    }
}
