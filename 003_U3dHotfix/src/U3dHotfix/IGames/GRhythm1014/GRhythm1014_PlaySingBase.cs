/*
 * Lays out the steps every rhythm play mode follows. Each public entry point does any shared work
 * and then calls a protected abstract hook that the concrete mode implements. InitUI must run
 * before the rest, because it stores the owner object and the root RectTransform that SetIsShow
 * and BranchSetIsPlay read. Hiding a mode also stops its play through the same hook that
 * BranchSetIsPlay uses, but without the jump-ball canvas step. Countdown data, event replies and
 * data clearing have empty or null defaults, so a mode provides them only by overriding.
 */
using System.Collections.Generic;
using U3dUtils;
using UnityEngine;

namespace U3dHotfix.IGames.GRhythm1014
{
    public abstract class GRhythm1014_PlaySingBase
    {
        /// <summary>
        /// Set by InitUI. BranchSetIsPlay walks from here to the jump-ball RectTransform in its
        /// canvas step.
        /// </summary>
        internal GRhythm1014_ScoreRhythm employer;
		/// <summary>
		/// SetIsShow toggles this object's GameObject, so it must be assigned through InitUI first.
		/// </summary>
		internal RectTransform rootRt;

		#region Init

		//单个玩法自己的初始化
		protected abstract void _InitUI(string callLog = "");

		//单个玩法可选的的初始化
		protected abstract void _SetIsShow(bool isShow);
		#endregion

		#region Set

		/// <summary>
		/// 显示隐藏init玩法,所有玩法都执行
		/// </summary>
		public void InitUI(GRhythm1014_ScoreRhythm emplayer, RectTransform rootRt, string callLog = "")
		{
			// Both fields are stored before _InitUI runs, so the subclass's own initialization can
			// already use them.
			this.employer = emplayer;
			this.rootRt = rootRt;
			_InitUI();
		}

		/// <summary>
		/// 显示隐藏玩法,所有玩法都执行
		/// </summary>
		public void SetIsShow(bool isShow)
		{
			rootRt.gameObject.SetActive(isShow);
			_SetIsShow(isShow);

			// Hiding passes null play data to the subclass hook. The canvas added by
			// BranchSetIsPlay is not removed on this path.
			if (!isShow)
			{
				_BranchSetIsPlay(false, null);
			}
		}

		/// <summary>
		/// 设置数据,所有玩法都执行
		/// </summary>
		public void BranchSetData(IGInitData _initData, string callLog = "")
        {
            _BranchSetData(_initData, callLog);
        }

        /// <summary>
        /// Null means this mode supplies no 3-2-1 countdown data unless it overrides this.
        /// </summary>
        public virtual Midi321CountDownData Get321Data()
        {
            return null;
        }

        /// <summary>
        /// With this default, every event gets no reply.
        /// </summary>
        protected internal virtual Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            return null;
        }

        //单个玩法自己的数据设置
        protected abstract void _BranchSetData(IGInitData _initData, string callLog = "");

        /// <summary>
        /// 设置是否可以开始,所有玩法都执行
        /// </summary>
        public void BranchSetIsPlay(bool isPlay, IGPlayData para = null, string callLog = "")
        {
            // If any link in this chain is missing, the canvas step is skipped, but the subclass
            // hook below still runs.
            if (employer != null && employer._rhythmPlay != null && employer._rhythmPlay.uiRollComp != null && employer._rhythmPlay.uiRollComp.m_jumpBallRt != null)
            {
                Canvas canvas = employer._rhythmPlay.uiRollComp.m_jumpBallRt.GetComponent<Canvas>();
                if (isPlay)
                {
                    // The canvas is added only if none exists. With overrideSorting and order 2,
                    // the ball sorts on its own, above UI drawn at lower orders.
                    if (canvas == null)
                    {
                        canvas = employer._rhythmPlay.uiRollComp.m_jumpBallRt.gameObject.AddComponent<Canvas>();
                        canvas.overrideSorting = true;
                        canvas.sortingOrder = 2;
                    }
                }
                else
                {
                    if (canvas != null)
                    {
                        // Stopping removes the canvas, so the next start builds a fresh one with
                        // the same settings.
                        PanelExtends.destroy(canvas);
                    }
                }
            }
            // Runs after the canvas change for both start and stop.
            _BranchSetIsPlay(isPlay, para, callLog);
        }

		//单个玩法自己的处理
		protected abstract void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "");

        /// <summary>
        /// 每帧更新,所有玩法都执行
        /// </summary>
        public void BranchUpdate(float deltaTime, float realtimeSinceStartup, string callLog = "")
        {
            _BranchUpdate(deltaTime, realtimeSinceStartup, callLog);
		}

		//单个玩法自己的处理
		protected abstract void _BranchUpdate(float deltaTime, float realtimeSinceStartup, string callLog = "");

		/// <summary>
		/// 返回,所有玩法都执行
		/// </summary>
		public void BranchBack(string callLog = "")
		{
			_BranchBack(callLog);
		}

		//单个玩法自己的处理
		protected abstract void _BranchBack(string callLog = "");

		#endregion

		#region Get

		#region 进度条
		/// <summary>
		/// The owner reads whether to show a drag bar and its current progress. It sends finger
		/// events back with a progress value through DragEvent.
		/// </summary>
		public abstract bool isShowDragBar { get; }
		public abstract float dragCurrProgress { get; }

		public abstract void DragEvent(EFingerEvent eventType, float progress);
		#endregion

		//清理数据
		public virtual void ClearData()
        {

        }

		/// <summary>
		/// 设置是否显示,所有玩法都执行
		/// </summary>
		public void BranchSetIsShow(bool isShow, string callLog = "")
		{
			_BranchSetIsShow(isShow, callLog);
		}

		//单个玩法自己的处理
		protected abstract void _BranchSetIsShow(bool isShow, string callLog = "");
		#endregion
	}
}
