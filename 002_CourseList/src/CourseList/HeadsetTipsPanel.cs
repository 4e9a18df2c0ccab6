/*
 * Shows a reminder to wear headphones. Both buttons only close the panel by its tag, and the
 * caller's continuation runs from _Close. _Close also stops any playing mp3, and then invokes the
 * "callback" open parameter, so the callback runs however the panel is closed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Diagnostics;//不可删除

using DJ;

using CSUtils;
using U3dUtils;
using CommUtils;
using CSimpleJSON;
using AppUtils;
using System;

using UI00;


namespace CourseList
{
    /// <summary>
    /// 佩戴耳机提示
    /// </summary>
    public class HeadsetTipsPanel : UIBase
    {
        private const string _tag = "HeadsetTipsPanel";

        public static string prefabPath;
        public static Transform parent;

        public Button closeBtn, continueBtn, waitBtn;
        /// <summary>
        /// Set in _Open and invoked in _Close.
        /// </summary>
        private System.Action callback;

        protected override string _GetUIPrefabPath()
        {
            if (prefabPath != null)
            {
                return prefabPath;
            }
            return "Prefabs/Course/HeadsetTipsPanel";
        }

        protected override Transform _GetUIParent()
        {
            if (parent != null)
            {
                return parent;
            }
            return UIBase.uiLayer3_ui;
        }

        protected override void _Init()
        {
            closeBtn = m_rootRt.GetControl<Button>("bg/close");
            continueBtn = m_rootRt.GetControl<Button>("bg/continue");


            InitBtnEvent();
        }

        private void InitBtnEvent()
        {            
            closeBtn.onClick.AddListener(() =>
            {
                UIManage.Close(_tag);                
            });
            continueBtn.onClick.AddListener(() =>
            {                                
                UIManage.Close(_tag);                
            });
        }

        protected override void _Update(float deltaTime)
        {

        }

        protected override void _Open(Dictionary<string, object> paraDic)
        {
            callback = paraDic.GetObj<System.Action>("callback");

            // A null callback is only logged, and the panel still opens. The null-conditional call
            // in _Close then invokes nothing.
            if (callback == null)
            {
                CLog.Ex(_tag, "回调事件不能为null......callback==null");
            }
        }

        

        protected override void _Close()
        {
            U3dSingleton<AudioManager>.Instance.StopMp3();
            callback?.Invoke();
        }
    }
}
