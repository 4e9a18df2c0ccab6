/*
 * Shows three kinds of prompt panels under one root Canvas that is built lazily and survives scene
 * loads. Each Show method stores its callbacks in static fields, reuses or creates the named panel
 * and its text and button children, and rewires the buttons. A button handler reads the stored
 * callbacks at click time, hides its panel and only then invokes them. Because the callbacks live
 * in shared fields, showing the same panel again replaces any pending ones, and calling Clear
 * between show and click leaves the buttons only closing the panel.
 */
using System;
using CSUtils;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 定制课的提示弹窗(静态)：变调夹提示(CapoPanel)、和弦进度提示(ChordProgressPanel)、定级后的跳转选择(JumpPanel)
/// 弹窗建在自己的根节点下，按钮关闭弹窗后才调回调；Hide 只关弹窗不调回调，Clear 丢掉还没调的回调
/// </summary>
public static class CustomizationAlertPanel
{
    const string _tag = "CustomizationAlertPanel";

    private static RectTransform _uiRoot;
    private static Action _onCapoConfirm;
    private static Action _onCapoClose;
    private static Action _onChordProgressNext;
    private static Action<bool> _onJumpSelect;
    private static Action _onJumpRefuse;

    /// <summary>
    /// Built on first use with a Canvas, which brings its own RectTransform; DontDestroyOnLoad
    /// keeps the root and its panels across scene changes.
    /// </summary>
    private static RectTransform uiRoot
    {
        get
        {
            if (_uiRoot == null)
            {
                var go = new GameObject(_tag, typeof(Canvas));
                UnityEngine.Object.DontDestroyOnLoad(go);
                _uiRoot = go.GetComponent<RectTransform>();
            }
            return _uiRoot;
        }
    }

    /// <summary>
    /// 变调夹提示：显示时调 onShow(如暂停指导语)；确定按钮调 onConfirm 再调 onClose，关闭按钮只调 onClose
    /// </summary>
    public static void ShowCapoAlertPanel(int capo, Action onConfirm, Action onShow, Action onClose)
    {
        CLog.i(_tag, "ShowCapoAlertPanel......capo=" + capo);
        _onCapoConfirm = onConfirm;
        _onCapoClose = onClose;
        var panel = ShowPanel("CapoPanel");
        SetText(panel, "capoText", string.Format("请在第{0}品夹上变调夹", capo));
        SetButton(panel, "okBtn", () => {
            // Both callbacks are copied before anything runs, so if confirm shows the capo panel
            // again and overwrites the fields, this click still calls the close it was shown with.
            var confirm = _onCapoConfirm;
            var close = _onCapoClose;
            // Hiding first lets a callback reopen this panel without it being hidden again
            // afterwards.
            HidePanel("CapoPanel");
            if (confirm != null) confirm();
            if (close != null) close();
        });
        SetButton(panel, "closeBtn", () => {
            var close = _onCapoClose;
            HidePanel("CapoPanel");
            if (close != null) close();
        });
        // onShow runs right away and is not stored, so Clear does not affect it.
        if (onShow != null)
        {
            onShow();
        }
    }

    /// <summary>
    /// 和弦进度提示：如 "2/5" 和和弦名，确定按钮后调 onNext
    /// </summary>
    public static void ShowChordProgress(string progress, string name, Action onNext)
    {
        CLog.i(_tag, "ShowChordProgress......" + progress + "..." + name);
        _onChordProgressNext = onNext;
        var panel = ShowPanel("ChordProgressPanel");
        SetText(panel, "progressText", progress);
        SetText(panel, "nameText", name);
        SetButton(panel, "okBtn", () => {
            var next = _onChordProgressNext;
            HidePanel("ChordProgressPanel");
            if (next != null) next();
        });
    }

    /// <summary>
    /// 跳转选择：确定 onSelect(true)，取消 onSelect(false)；onRefuse 不为空时才有拒绝按钮
    /// </summary>
    public static void ShowJumpPanel(int type, Action<bool> onSelect, Action onRefuse)
    {
        CLog.i(_tag, "ShowJumpPanel......type=" + type);
        _onJumpSelect = onSelect;
        _onJumpRefuse = onRefuse;
        var panel = ShowPanel("JumpPanel");
        Action<bool> select = (isOk) => {
            var cb = _onJumpSelect;
            HidePanel("JumpPanel");
            if (cb != null) cb(isOk);
        };
        // Both buttons go through select, so cancel hides the panel just like OK and differs only
        // in the flag.
        SetButton(panel, "okBtn", () => select(true));
        SetButton(panel, "cancelBtn", () => select(false));
        SetButton(panel, "refuseBtn", () => {
            var refuse = _onJumpRefuse;
            HidePanel("JumpPanel");
            if (refuse != null) refuse();
        }).gameObject.SetActive(onRefuse != null);
    }

    /// <summary>
    /// 关闭所有提示弹窗，不调回调
    /// </summary>
    public static void Hide()
    {
        HidePanel("CapoPanel");
        HidePanel("ChordProgressPanel");
        HidePanel("JumpPanel");
    }

    /// <summary>
    /// 丢掉还没调的回调
    /// </summary>
    public static void Clear()
    {
        _onCapoConfirm = null;
        _onCapoClose = null;
        _onChordProgressNext = null;
        _onJumpSelect = null;
        _onJumpRefuse = null;
    }

    private static GameObject ShowPanel(string name)
    {
        var panel = PanelExtends.getOrNewChild(uiRoot.gameObject, name);
        panel.SetActive(true);
        return panel;
    }

    private static void HidePanel(string name)
    {
        // Never builds the root, so hiding before anything was shown does nothing.
        if (_uiRoot == null)
        {
            return;
        }
        var panel = _uiRoot.gameObject.getChildByName(name);
        if (panel != null)
        {
            panel.SetActive(false);
        }
    }

    private static void SetText(GameObject panel, string name, string text)
    {
        var go = PanelExtends.getOrNewChild(panel, name);
        var t = go.GetComponent<Text>();
        if (t == null)
        {
            t = go.AddComponent<Text>();
        }
        t.text = text;
    }

    private static Button SetButton(GameObject panel, string name, Action onClick)
    {
        var go = PanelExtends.getOrNewChild(panel, name);
        var btn = go.GetComponent<Button>();
        if (btn == null)
        {
            btn = go.AddComponent<Button>();
        }
        btn.onClick.RemoveAllListeners();
        // RemoveAllListeners above plus this single wrapper keep one listener per button across
        // repeated shows; the Button is returned so callers can toggle it.
        btn.onClick.AddListener(() => onClick());
        return btn;
    }
}
