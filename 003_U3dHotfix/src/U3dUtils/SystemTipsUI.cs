/*
 * Builds a system prompt layer at runtime under one persistent Canvas. It holds a reusable wait
 * mask, a reusable toast bar, and dialogs created fresh for each call, all assembled from named
 * child objects and Text components. Timed closing goes through CDelay under fixed keys, so a new
 * wait cancels the previous wait's timer. Static fields hold one-shot state: the repeat filter is
 * consumed by the next Toast or dialog, and the close-button and background-close options by the
 * next dialog. Button handlers destroy the dialog and then report which button was pressed.
 */
using System;
using CSUtils;
using UnityEngine;
using UnityEngine.UI;

namespace U3dUtils
{
    /// <summary>
    /// 等待遮罩的样式；TimeOut_5s_Tips 5秒后自动关闭并提示超时
    /// </summary>
    public enum EWaitType
    {
        Loading,
        LoadingSpinner,
        DARK,
        LockTime,
        /// <summary>
        /// The only value WaitOpen treats specially. It defaults the delay to 5 seconds and adds a
        /// timeout toast when the delay fires.
        /// </summary>
        TimeOut_5s_Tips,
        e5_huge_swirl,
    }

    /// <summary>
    /// 系统提示层：等待遮罩(Wait)、提示条(Toast)、对话框(TipsView，按钮回调)
    /// 都建在 uiRoot 下：Wait/msg，Toast/msg，TipsView/title、msg、okBtn、cancelBtn(、closeBtn)
    /// SetFilterRepeat()          下一个 Toast/TipsView 和正在显示的内容相同时不再显示(Toast 返回 null)
    /// TipsView_SetShow(a, b, cb) 下一个 TipsView：a 显示关闭按钮(点了关闭并回调 cb)，b 点背景关闭
    /// </summary>
    public static class SystemTipsUI
    {
        private const string _tag = "SystemTipsUI";
        private const string cWaitDelayKey = "SystemTipsUI.Wait";
        private const string cToastDelayKey = "SystemTipsUI.Toast";

        private static RectTransform _uiRoot;
        /// <summary>
        /// Set by SetFilterRepeat and cleared by the first CheckFilterRepeat after it, whatever
        /// that check decides.
        /// </summary>
        private static bool isFilterRepeat;
        private static bool isNextShowCloseBtn;
        private static bool isNextClickBgClose;
        private static Action onNextClose;

        public static RectTransform uiRoot
        {
            get
            {
                // A Canvas brings its own RectTransform, which the lookup below relies on.
                // DontDestroyOnLoad keeps the layer across scene loads, and a destroyed root is
                // rebuilt on next access.
                if (_uiRoot == null)
                {
                    var go = new GameObject(_tag, typeof(Canvas));
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    _uiRoot = go.GetComponent<RectTransform>();
                }
                return _uiRoot;
            }
        }

        //------------------------------等待------------------------------

        /// <summary>
        /// 打开等待遮罩；time 秒后自动关闭(-1 一直等到 WaitClose)，TimeOut_5s_Tips 默认 5 秒并提示超时
        /// </summary>
        public static void WaitOpen(string msg, EWaitType waitType = EWaitType.Loading, string subMsg = "", float time = 0)
        {
            CLog.i(_tag, "WaitOpen......" + msg + "..." + waitType);
            var wait = GetPanel("Wait");
            SetText(wait, "msg", msg);
            SetText(wait, "subMsg", subMsg);
            wait.gameObject.SetActive(true);
            // Cancels any earlier auto-close, so a timer from a previous wait cannot hide this
            // one.
            CDelay.RemoveDelay(cWaitDelayKey);
            // Only an unset time is replaced, so time 3 with TimeOut_5s_Tips still waits 3
            // seconds. With any other type, a time of 0 or below means no auto-close, and only
            // WaitClose hides the mask.
            if (time == 0 && waitType == EWaitType.TimeOut_5s_Tips)
            {
                time = 5;
            }
            if (time > 0)
            {
                // waitType and msg are captured, so the timeout toast uses the message of the wait
                // that expired.
                CDelay.Delay(time, false, cWaitDelayKey).onCallback = delay => {
                    WaitClose();
                    if (waitType == EWaitType.TimeOut_5s_Tips)
                    {
                        Toast(msg + "...超时", EToastType.Warning);
                    }
                };
            }
        }

        public static void WaitClose()
        {
            // Removing the timer stops a pending timeout from firing and toasting after a manual
            // close.
            CDelay.RemoveDelay(cWaitDelayKey);
            // Uses Find rather than GetPanel, so closing before any wait was opened creates
            // nothing.
            var wait = uiRoot.Find("Wait");
            if (wait != null)
            {
                wait.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 等待遮罩上显示进度 (0..1)
        /// </summary>
        public static void LoadProgre(float progress, string msg)
        {
            var wait = GetPanel("Wait");
            // progress 0.456 with msg "Loading" shows "Loading 46%". The panel is not activated
            // here, so the text is visible only while a wait is open.
            SetText(wait, "msg", string.Format("{0} {1}%", msg, Mathf.RoundToInt(progress * 100)));
        }

        //------------------------------提示条------------------------------

        /// <summary>
        /// 显示提示条 time 秒；返回这个提示条(被 SetFilterRepeat 过滤掉时返回 null)
        /// </summary>
        public static ToastCard Toast(string msg, EToastType toastType = EToastType.Normal, float posY = -1, float time = 2)
        {
            var toast = GetPanel("Toast");
            // The filter runs before logging or showing, so a filtered repeat leaves the current
            // toast untouched.
            if (CheckFilterRepeat(toast, msg))
            {
                return null;
            }
            CLog.i(_tag, "Toast......" + msg);
            var text = SetText(toast, "msg", msg);
            // The toast panel and its msg Text are shared across calls. Showing a new toast
            // replaces the text of any toast still visible.
            toast.gameObject.SetActive(true);
            CDelay.Delay(time, false, cToastDelayKey).onCallback = delay => toast.gameObject.SetActive(false);
            // The card wraps that shared Text, so changes made through it also affect later
            // toasts.
            return new ToastCard(text);
        }

        public static ToastCard ToastPoints(string msg, EToastType toastType, float posY, float time)
        {
            return Toast(msg, toastType, posY, time);
        }

        public static ToastCard ToastTest(string msg)
        {
            return Toast(msg, EToastType.Normal);
        }

        public static void SetFilterRepeat()
        {
            isFilterRepeat = true;
        }

        /// <summary>
        /// 设置过 SetFilterRepeat 且 panel 正显示同样的 msg 时返回 true(这一次不显示)；标记只管一次
        /// </summary>
        static bool CheckFilterRepeat(RectTransform panel, string msg)
        {
            if (!isFilterRepeat)
            {
                return false;
            }
            // Cleared before any check, so one SetFilterRepeat covers exactly one later Toast or
            // dialog. For example, SetFilterRepeat then Toast("A") while "A" is visible returns
            // null, but a further Toast("A") shows again.
            isFilterRepeat = false;
            // A missing or hidden panel never counts as a repeat, even if its text matches.
            if (panel == null || !panel.gameObject.activeSelf)
            {
                return false;
            }
            var msgTr = panel.Find("msg");
            var text = msgTr == null ? null : msgTr.GetComponent<Text>();
            if (text != null && text.text == msg)
            {
                CLog.i(_tag, "重复的提示，不再显示......" + msg);
                return true;
            }
            return false;
        }

        //------------------------------对话框------------------------------

        /// <summary>
        /// 下一个对话框：isShowCloseBtn 显示关闭按钮(点了关闭并回调 onClose)，isClickBgClose 点背景关闭
        /// </summary>
        public static void TipsView_SetShow(bool isShowCloseBtn, bool isClickBgClose, Action onClose = null)
        {
            isNextShowCloseBtn = isShowCloseBtn;
            isNextClickBgClose = isClickBgClose;
            onNextClose = onClose;
        }

        public static void TipsView(string msg)
        {
            TipsView("", msg, "确定", null);
        }

        public static void TipsView(string msg, Action onOk)
        {
            TipsView("", msg, "确定", onOk);
        }

        public static void TipsView(string msg, string okText, Action onOk)
        {
            TipsView("", msg, okText, onOk);
        }

        /// <summary>
        /// 只有确定按钮的对话框，点了关闭并回调
        /// </summary>
        public static void TipsView(string title, string msg, string okText, Action onOk)
        {
            // The bool from OpenTips is ignored. With no cancel text, only the ok button is built.
            OpenTips(title, msg, okText, null, isOk => {
                if (onOk != null)
                {
                    onOk();
                }
            });
        }

        /// <summary>
        /// 确定/取消对话框，回调 true=确定 false=取消
        /// </summary>
        public static void TipsView2(string title, string msg, string okText, string cancelText, Action<bool> onClick)
        {
            OpenTips(title, msg, okText, cancelText, onClick);
        }

        static void OpenTips(string title, string msg, string okText, string cancelText, Action<bool> onClick)
        {
            // Options are copied and reset before the filter check, so a dialog dropped as a
            // repeat still consumes them.
            bool isShowCloseBtn = isNextShowCloseBtn;
            bool isClickBgClose = isNextClickBgClose;
            Action onClose = onNextClose;
            isNextShowCloseBtn = false;
            isNextClickBgClose = false;
            onNextClose = null;
            // Find returns the first child named TipsView. Because each call adds a new dialog,
            // several can be open at once, and only that first one is compared.
            if (CheckFilterRepeat(uiRoot.Find("TipsView") as RectTransform, msg))
            {
                return;
            }
            CLog.i(_tag, "TipsView......" + title + "..." + msg);
            var tips = NewChild(uiRoot, "TipsView");
            SetText(tips, "title", title);
            SetText(tips, "msg", msg);
            AddButton(tips, "okBtn", okText, true, onClick);
            if (cancelText != null)
            {
                AddButton(tips, "cancelBtn", cancelText, false, onClick);
            }
            if (isShowCloseBtn)
            {
                // The close button calls onClose only, not onClick, so the caller sees no ok or
                // cancel result.
                AddButton(tips, "closeBtn", "X", false, isOk => {
                    if (onClose != null)
                    {
                        onClose();
                    }
                });
            }
            if (isClickBgClose)
            {
                // This button sits on the dialog object itself and destroys it without any
                // callback.
                tips.gameObject.AddComponent<Button>().onClick.AddListener(() => UnityEngine.Object.Destroy(tips.gameObject));
            }
        }

        static void AddButton(RectTransform tips, string name, string text, bool isOk, Action<bool> onClick)
        {
            var btn = NewChild(tips, name);
            SetText(btn, "Text", text);
            btn.gameObject.AddComponent<Button>().onClick.AddListener(() => {
                // Destroy is deferred to the end of the frame, so the dialog still exists while
                // the callback runs. The callback receives true from okBtn and false from the
                // other buttons.
                UnityEngine.Object.Destroy(tips.gameObject);
                if (onClick != null)
                {
                    onClick(isOk);
                }
            });
        }

        //------------------------------界面------------------------------

        static RectTransform GetPanel(string name)
        {
            var panel = uiRoot.Find(name) as RectTransform;
            if (panel == null)
            {
                panel = NewChild(uiRoot, name);
                // New panels start hidden, leaving callers to decide when they show.
                panel.gameObject.SetActive(false);
            }
            return panel;
        }

        static RectTransform NewChild(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.GetComponent<RectTransform>();
        }

        static Text SetText(RectTransform parent, string name, string text)
        {
            var child = parent.Find(name);
            // An existing child is reused and its text overwritten. Otherwise a child with a new
            // Text is created, so repeated calls never duplicate labels.
            var txt = child == null ? NewChild(parent, name).gameObject.AddComponent<Text>() : child.GetComponent<Text>();
            txt.text = text;
            return txt;
        }
    }

    /// <summary>
    /// 一个显示中的提示条
    /// </summary>
    public class ToastCard
    {
        public readonly Text m_text;

        public ToastCard(Text text)
        {
            m_text = text;
        }

        public void SetFontColor(Color color)
        {
            // The color stays on the shared Text after this toast hides.
            m_text.color = color;
        }
    }
}
