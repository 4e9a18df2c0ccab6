/*
 * Keeps records of host-side (Lua) panels without creating any UI itself: a stack of panels whose
 * last entry is the top, and a list of floating views keyed by name. Stack entries may repeat a
 * name, while a view name appears at most once because ShowView replaces any older entry. Toasts
 * and dialogs are forwarded to SystemTipsUI. A dialog also pushes a stack entry, so the caller can
 * pop it from its callback.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using U3dUtils;
using UnityEngine;
using XLua;

/// <summary>
/// 宿主(Lua)界面栈：ShowPanel/PopupWindowStack 入栈，PopPanel 出栈；ShowView/HideView 是不入栈的浮层
/// 界面本身由宿主的 Lua 预制体实现，这里记下打开了哪些界面、带了什么参数
/// 提示条和对话框交给 SystemTipsUI
/// </summary>
public class PanelManager : Singleton<PanelManager>
{
    private const string _tag = "PanelManager";
    private const string cDialogPanel = "DialogPanel";

    public class PanelInfo
    {
        public string name;
        public Transform parent;
        public LuaTable param;
    }

    public readonly List<PanelInfo> panelStack = new List<PanelInfo>();
    public readonly List<PanelInfo> viewList = new List<PanelInfo>();

    public void ShowPanel(string name, Transform parent = null, LuaTable param = null)
    {
        CLog.i(_tag, "ShowPanel......" + name);
        panelStack.Add(new PanelInfo { name = name, parent = parent, param = param });
    }

    public void PopupWindowStack(string name, Transform parent, LuaTable param)
    {
        ShowPanel(name, parent, param);
    }

    /// <summary>
    /// 关闭栈顶界面；给了名字则关闭该名字最上面的一个
    /// </summary>
    public void PopPanel(string name = null)
    {
        // FindLastIndex searches from the top down, and a null name matches every entry, so
        // PopPanel() removes the top. Example: for the stack [A, B, A], PopPanel("A") removes
        // index 2 and leaves [A, B].
        int index = panelStack.FindLastIndex(e => name == null || e.name == name);
        if (index < 0)
        {
            CLog.i(_tag, "PopPanel...界面没有打开...." + name);
            return;
        }
        CLog.i(_tag, "PopPanel......" + panelStack[index].name);
        panelStack.RemoveAt(index);
    }

    public void ForceRemovePanel(string name, bool isDestroy)
    {
        panelStack.RemoveAll(e => e.name == name);
        viewList.RemoveAll(e => e.name == name);
    }

    public void ShowView(string name, Transform parent, LuaTable param)
    {
        CLog.i(_tag, "ShowView......" + name);
        // Removing the old entry first keeps one entry per view name and moves a reshown view to
        // the end of the list.
        viewList.RemoveAll(e => e.name == name);
        viewList.Add(new PanelInfo { name = name, parent = parent, param = param });
    }

    public void HideView(string name)
    {
        viewList.RemoveAll(e => e.name == name);
    }

    /// <summary>
    /// type 2 为加载中(HideToast 关闭)，其余为居中提示
    /// </summary>
    public void ShowToast(int type, string msg, GameObject parent = null)
    {
        if (type == 2)
        {
            SystemTipsUI.WaitOpen(msg, EWaitType.Loading);
        }
        else
        {
            SystemTipsUI.Toast(msg);
        }
    }

    public void ShowToast(ETootType type, string msg, GameObject parent = null)
    {
        // Only Loading maps to the waiting overlay (type 2); every other value becomes a plain
        // toast (type 1).
        ShowToast(type == ETootType.Loading ? 2 : 1, msg, parent);
    }

    public void HideToast()
    {
        SystemTipsUI.WaitClose();
    }

    /// <summary>
    /// 确定/取消对话框：确定回调 1，取消回调 0；对话框入栈，回调里 PopPanel() 关闭它
    /// </summary>
    public void ShowDialogPanel(Action<int> onClick, string title, string msg, string okText, string cancelText, GameObject parent)
    {
        ShowPanel(cDialogPanel, parent != null ? parent.transform : null);
        SystemTipsUI.TipsView2(title, msg, okText, cancelText, isOk => onClick(isOk ? 1 : 0));
    }
}
