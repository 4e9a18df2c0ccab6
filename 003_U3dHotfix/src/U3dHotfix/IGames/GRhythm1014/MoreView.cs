/*
 * Shows a settings panel as a lazily created singleton. The first GetObj loads the prefab and
 * wires a close button, a PDF download button and three toggles. Show sets each toggle from a
 * GRhythmMoreViewData, where -1 hides it, 1 turns it on and other values turn it off. It shows the
 * download row only when a PDF URL is present, and stores the callback. Each later toggle change
 * or download click reports its ClickType to that callback. Toggles pass their new on state, and
 * the download passes null. Show must run before user input can reach the callback.
 */
using CSUtils;
using System;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class GRhythmMoreView
    {
        #region 数据

        const string _tag = "GRhythmMoreView";

        public static GRhythmMoreView _instance;

        RectTransform rootRt;

        Button m_closeBtn;

        Toggle m_toggle_errorReturn;
        Toggle m_toggle_metronome;
        Toggle m_toggle_waitMode;
        Button m_downloadBtn;

        #endregion

        #region 静态方法

        /// <summary>
        /// Creates the instance if needed, and runs InitUI again whenever the loaded view compares
        /// as null.
        /// </summary>
        public static GRhythmMoreView GetObj()
        {
            if (_instance == null)
            {
                _instance = new GRhythmMoreView();
            }
            if (_instance.rootRt == null)
            {
                _instance.InitUI();
            }
            return _instance;
        }

        /// <summary>
        /// Only acts when a view exists. The next GetObj then reloads the prefab.
        /// </summary>
        public static void Destroy()
        {
            if (_instance != null && _instance.rootRt != null)
            {
                PanelExtends.removeFromParent(_instance.rootRt.gameObject);
                _instance = null;
            }
        }

        #endregion

        #region 组件



        void InitUI()
        {
            GameObject rootGo = U3dComm.MainAssetsManager.LoadGo("MusicInteract/Games/GRhythm1014_ScoreRhythm/Part/GRhythmMoreView.prefab", IGPlayer.Instance.m_rootRt, true);
            rootRt = rootGo.GetComponent<RectTransform>();
            rootRt.localPosition = Vector3.zero;

            m_closeBtn = UITools.GetControl<Button>(rootRt, "content/m_closeBtn");
            m_closeBtn.onClick.AddListener(() =>
            {
                Close();
            });

            m_downloadBtn = UITools.GetControl<Button>(rootRt, "content/downloadText/Button");
            m_downloadBtn.onClick.AddListener(() =>
            {
                // Clicks before the first Show have no callback and are ignored.
                if (_onClickAction != null)
                {
                    _onClickAction(ClickType.DownloadPDF, null);
                }
            });

            m_toggle_errorReturn = UITools.GetControl<Toggle>(rootRt, "content/item_errorReturn");
            m_toggle_metronome = UITools.GetControl<Toggle>(rootRt, "content/item_metronome");
            m_toggle_waitMode = UITools.GetControl<Toggle>(rootRt, "content/item_waitMode");


            m_toggle_errorReturn.onValueChanged.AddListener((bool isOn) =>
            {
                // The Background image is visible only while the toggle is off, matching the rule
                // Show uses.
                PanelExtends.getChildByName(m_toggle_errorReturn.gameObject, "Background").GetComponent<Image>().enabled = !isOn;

                if (_onClickAction != null)
                {
                    _onClickAction(ClickType.ErrorReturn, isOn);
                }
            });
            m_toggle_metronome.onValueChanged.AddListener((bool isOn) =>
            {
                PanelExtends.getChildByName(m_toggle_metronome.gameObject, "Background").GetComponent<Image>().enabled = !isOn;
                if (_onClickAction != null)
                {
                    _onClickAction(ClickType.Metronome, isOn);
                }
            });
            m_toggle_waitMode.onValueChanged.AddListener((bool isOn) =>
            {
                PanelExtends.getChildByName(m_toggle_waitMode.gameObject, "Background").GetComponent<Image>().enabled = !isOn;
                if (_onClickAction != null)
                {
                    _onClickAction(ClickType.WaitMode, isOn);
                }
            });
        }

        #endregion

        #region 业务逻辑
        /// <summary>
        /// Replaced by each Show call. Before the first Show it is null.
        /// </summary>
        Action<ClickType, object> _onClickAction;

        public enum ClickType
        {
            ErrorReturn,
            Metronome,
            WaitMode,
            DownloadPDF,
        }

        public void Show(GRhythmMoreViewData data, Action<ClickType, object> callBack)
        {
            rootRt.gameObject.SetActive(true);

            // A negative value hides the row. Only 1 turns the toggle on, and only 0 shows the
            // Background. A value such as 2 leaves it off with no Background.
            if (data.errorReturn >= 0)
            {
                m_toggle_errorReturn.gameObject.SetActive(true);
                // Setting the state without notification keeps onValueChanged, and so the
                // callback, from firing while the panel is filled.
                m_toggle_errorReturn.SetIsOnWithoutNotify(data.errorReturn == 1);
                PanelExtends.getChildByName(m_toggle_errorReturn.gameObject, "Background").GetComponent<Image>().enabled = (data.errorReturn == 0);
            }
            else
            {
                m_toggle_errorReturn.gameObject.SetActive(false);
            }

            if (data.isMetronome >= 0)
            {
                m_toggle_metronome.gameObject.SetActive(true);
                m_toggle_metronome.SetIsOnWithoutNotify(data.isMetronome == 1);
                PanelExtends.getChildByName(m_toggle_metronome.gameObject, "Background").GetComponent<Image>().enabled = (data.isMetronome == 0);
            }
            else
            {
                m_toggle_metronome.gameObject.SetActive(false);
            }

            if (data.isWaitMode >= 0)
            {
                m_toggle_waitMode.gameObject.SetActive(true);
                m_toggle_waitMode.SetIsOnWithoutNotify(data.isWaitMode == 1);
                PanelExtends.getChildByName(m_toggle_waitMode.gameObject, "Background").GetComponent<Image>().enabled = (data.isWaitMode == 0);
            }
            else
            {
                m_toggle_waitMode.gameObject.SetActive(false);
            }

            // Hides the whole download row, the button's parent, when pdf_url is null or empty.
            PanelExtends.getParent(m_downloadBtn.gameObject).SetActive(!string.IsNullOrEmpty(data.pdf_url));
            _onClickAction = callBack;
        }

        public void Close()
        {
            rootRt.gameObject.SetActive(false);
            AudioManager.Instance.StopMp3();
        }

        #endregion
    }

    /// <summary>
    /// Input for GRhythmMoreView.Show. Each int defaults to -1, which hides its toggle. 1 means on
    /// and 0 means off.
    /// </summary>
    public class GRhythmMoreViewData
    {
        public int errorReturn = -1;

        public int isMetronome = -1;

        public int isWaitMode = -1;

        public string pdf_url;
    }
}
