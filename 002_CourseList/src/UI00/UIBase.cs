/*
 * Base for code-driven panels. On first open, the prefab is loaded under a parent and initialized
 * once; on every open, the panel is shown and opened with fresh parameters. A hidden runner calls
 * each open panel's update every frame, throttled by an optional interval. Closing hides the root
 * and fires the close callback stored at open. Destroying also drops the root, so the next open
 * loads and initializes again. Exceptions from the init, open, close, update and destroy hooks are
 * logged, so the remaining steps still run. Two static layers under a persistent full-screen
 * canvas are created lazily for panels to use as parents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSUtils;
using U3dComm;
using UnityEngine;

namespace UI00
{
    /// <summary>
    /// 界面基类：第一次打开时加载预制体(_GetUIPrefabPath，没扩展名的加 .prefab)到父物体下并 _Init 一次，
    /// 每次打开都显示并 _Open(paraDic)；打开期间每帧(或每 __updataInternalTime 秒) _Update；
    /// 关闭时 _Close、隐藏、再调打开参数里的 onCloseEvent
    /// 打开参数 key 不分大小写；框架自己认 "parent"(Transform/RectTransform/GameObject，代替 _GetUIParent) 和 "onCloseEvent"(Action)
    /// 经 UIManage 按名字打开，或 new 出来直接 OpenObj
    /// </summary>
    public abstract class UIBase
    {
        private const string _tag = "UIBase";

        /// <summary>
        /// 预制体实例的根
        /// </summary>
        public RectTransform m_rootRt;

        /// <summary>
        /// 本次打开的参数(key 不分大小写)
        /// </summary>
        public Dictionary<string, object> paraDic = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public bool isOpen { get; private set; }

        /// <summary>
        /// Taken from the open parameters on every open and cleared before it is invoked, so each
        /// open fires it at most once.
        /// </summary>
        private Action onCloseEvent;
        /// <summary>
        /// Time accumulated since the last _Update when an interval is set; it is reset on each
        /// open.
        /// </summary>
        private float updateTime;

        protected abstract string _GetUIPrefabPath();

        protected abstract Transform _GetUIParent();

        protected abstract void _Init();

        protected abstract void _Open(Dictionary<string, object> paraDic);

        protected virtual void _Close()
        {
        }

        protected virtual void _Update(float deltaTime)
        {
        }

        /// <summary>
        /// _Update 的间隔(秒)，0 为每帧
        /// </summary>
        protected virtual float __updataInternalTime
        {
            get { return 0; }
        }

        protected virtual void _SetDestroy()
        {
        }

        #region 界面层
        private static GameObject s_uiRoot;
        private static Transform s_uiLayer3_ui;
        private static Transform s_uiLayer4_uiFront;

        /// <summary>
        /// 普通界面层
        /// </summary>
        public static Transform uiLayer3_ui
        {
            get
            {
                CheckUILayer();
                return s_uiLayer3_ui;
            }
        }

        /// <summary>
        /// 前置层(在 uiLayer3_ui 之上)
        /// </summary>
        public static Transform uiLayer4_uiFront
        {
            get
            {
                CheckUILayer();
                return s_uiLayer4_uiFront;
            }
        }

        /// <summary>
        /// 第一次用到(或已被销毁)时建：UIRoot(全屏，切场景不销毁)/uiLayer3_ui、uiLayer4_uiFront(铺满)；
        /// 主界面场景 MainUIScene 是另一个根物体(播放器打开时隐藏它，界面层不受影响)
        /// </summary>
        private static void CheckUILayer()
        {
            // The root and the separate main scene object are created only while no root exists;
            // the layers are rebuilt on their own if they were destroyed. Both layer getters call
            // this, so the front layer is moved to the last sibling each time and draws above the
            // normal layer.
            if (s_uiRoot == null)
            {
                s_uiRoot = new GameObject("UIRoot");
                UnityEngine.Object.DontDestroyOnLoad(s_uiRoot);
                s_uiRoot.AddComponent<Canvas>();
                SetFullScreen((RectTransform)s_uiRoot.transform);
                // The main scene object is created only when no MainUIScene instance exists yet;
                // its Awake then sets uiRoot to that object.
                if (U3dNoSingleton<MainUIScene>.Instance == null)
                {
                    var mainScene = new GameObject("MainUIScene");
                    UnityEngine.Object.DontDestroyOnLoad(mainScene);
                    mainScene.AddComponent<Canvas>();
                    SetFullScreen((RectTransform)mainScene.transform);
                    mainScene.AddComponent<MainUIScene>();
                }
            }
            if (s_uiLayer3_ui == null)
            {
                s_uiLayer3_ui = NewLayer("uiLayer3_ui");
            }
            if (s_uiLayer4_uiFront == null)
            {
                s_uiLayer4_uiFront = NewLayer("uiLayer4_uiFront");
            }
            s_uiLayer4_uiFront.SetAsLastSibling();
        }

        private static Transform NewLayer(string name)
        {
            var layer = new GameObject(name);
            layer.transform.SetParent(s_uiRoot.transform, false);
            SetFullScreen((RectTransform)layer.transform);
            return layer.transform;
        }

        private static void SetFullScreen(RectTransform rt)
        {
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.sizeDelta = Vector2.zero;
            rt.anchoredPosition = Vector2.zero;
        }
        #endregion

        /// <summary>
        /// 打开：参数 key, value, key, value...
        /// </summary>
        public void OpenObj(params object[] keyValues)
        {
            Open(keyValues.ToDicSO());
        }

        internal void Open(Dictionary<string, object> _paraDic)
        {
            // A fresh case-insensitive dictionary is made on each open, so keys from an earlier
            // open are not carried over.
            paraDic = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            paraDic.SetAddDic(_paraDic);
            // An explicit parent parameter wins. Any value that is neither a GameObject nor a
            // Component resolves to null and falls back to _GetUIParent.
            Transform parent = GetParent(paraDic.GetObj("parent"));
            if (parent == null)
            {
                parent = _GetUIParent();
            }
            if (m_rootRt == null)
            {
                string path = _GetUIPrefabPath();
                // Only paths without an extension get .prefab added. For example, "UI/Login"
                // becomes "UI/Login.prefab", while "UI/Login.asset" stays as it is.
                if (Path.GetExtension(path) == "")
                {
                    path += ".prefab";
                }
                GameObject go = MainAssetsManager.LoadGo(path, parent);
                if (go == null)
                {
                    CLog.E(_tag, "打开界面失败，预制体加载不到......" + GetType().Name + "......" + path);
                    // Returning here leaves isOpen false and the panel out of the update list, so
                    // a later open tries the load again.
                    return;
                }
                m_rootRt = (RectTransform)go.transform;
                try
                {
                    _Init();
                }
                catch (Exception ex)
                {
                    CLog.Ex(_tag, "初始化界面出错......" + GetType().Name, ex);
                }
            }
            else if (m_rootRt.parent != parent)
            {
                // An already loaded panel is moved when it is opened with a different parent,
                // keeping its local layout (worldPositionStays false).
                m_rootRt.SetParent(parent, false);
            }
            m_rootRt.gameObject.SetActive(true);
            // The last sibling draws on top of other panels under the same parent.
            m_rootRt.SetAsLastSibling();
            onCloseEvent = paraDic.GetObj<Action>("onCloseEvent");
            isOpen = true;
            updateTime = 0;
            // Removing before adding keeps one entry per panel and moves a reopened panel to the
            // end of the update order.
            UIUpdateRunner.Instance.openUIList.Remove(this);
            UIUpdateRunner.Instance.openUIList.Add(this);
            try
            {
                _Open(paraDic);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "打开界面出错......" + GetType().Name, ex);
            }
        }

        private static Transform GetParent(object parent)
        {
            var go = parent as GameObject;
            if (go != null)
            {
                return go.transform;
            }
            var component = parent as Component;
            return component != null ? component.transform : null;
        }

        /// <summary>
        /// 关闭：_Close、隐藏、调 onCloseEvent；isDestroy 时再销毁；最后调 onCloseEnd
        /// </summary>
        public void Close(bool isDestroy = false, Action onCloseEnd = null)
        {
            // Closing a panel that is already closed skips the hooks and the close callback, but
            // isDestroy and onCloseEnd still run.
            if (!isOpen)
            {
                CLog.i(_tag, "界面没有打开，不用关闭......" + GetType().Name);
            }
            else
            {
                isOpen = false;
                UIUpdateRunner.Instance.openUIList.Remove(this);
                try
                {
                    _Close();
                }
                catch (Exception ex)
                {
                    CLog.Ex(_tag, "关闭界面出错......" + GetType().Name, ex);
                }
                if (m_rootRt != null)
                {
                    m_rootRt.gameObject.SetActive(false);
                }
                // The field is cleared before the callback runs, so a callback that reopens the
                // panel keeps the new callback set by Open.
                var closeEvent = onCloseEvent;
                onCloseEvent = null;
                if (closeEvent != null)
                {
                    closeEvent();
                }
            }
            if (isDestroy)
            {
                SetDestroy();
            }
            if (onCloseEnd != null)
            {
                onCloseEnd();
            }
        }

        /// <summary>
        /// 销毁：打开着就先关闭，再 _SetDestroy、销毁根物体；之后再打开会重新加载和 _Init
        /// </summary>
        public void SetDestroy()
        {
            // Close runs first so that _Close and the close callback happen before _SetDestroy and
            // before the root is destroyed.
            if (isOpen)
            {
                Close();
            }
            try
            {
                _SetDestroy();
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "销毁界面出错......" + GetType().Name, ex);
            }
            if (m_rootRt != null)
            {
                UnityEngine.Object.Destroy(m_rootRt.gameObject);
            }
            m_rootRt = null;
        }

        /// <summary>
        /// 每帧：到了间隔就 _Update(距上次的时间)
        /// </summary>
        private void UpdateFrame(float deltaTime)
        {
            // With an interval, the deltas are summed and _Update gets the total. Example: with
            // interval 0.5 and 0.2 s frames, two frames are skipped, then _Update gets 0.6 and the
            // sum resets to 0.
            float internalTime = __updataInternalTime;
            if (internalTime > 0)
            {
                updateTime += deltaTime;
                if (updateTime < internalTime)
                {
                    return;
                }
                deltaTime = updateTime;
                updateTime = 0;
            }
            try
            {
                _Update(deltaTime);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "界面Update出错......" + GetType().Name, ex);
            }
        }

        /// <summary>
        /// 每帧驱动打开着的界面；根物体没了(被销毁)的不再驱动
        /// </summary>
        private class UIUpdateRunner : U3dSingleton<UIUpdateRunner>
        {
            internal List<UIBase> openUIList = new List<UIBase>();

            void Update()
            {
                // Iterates over a copy because an update may open or close panels; Contains skips
                // any panel closed earlier in the same frame.
                var arr = openUIList.ToArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    var ui = arr[i];
                    // A destroyed root (Unity null) removes the panel from the list without
                    // calling its update.
                    if (ui.m_rootRt == null)
                    {
                        openUIList.Remove(ui);
                    }
                    else if (openUIList.Contains(ui))
                    {
                        ui.UpdateFrame(Time.deltaTime);
                    }
                }
            }
        }
    }
}
