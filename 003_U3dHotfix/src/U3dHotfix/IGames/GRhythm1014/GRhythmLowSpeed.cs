/*
 * Runs the low-speed practice popup that appears after rhythm errors. A lazily created singleton
 * loads the prefab. ErrorReturnSelect, CorrectReturnSelect and CheckIsShowLowSpeedView read and
 * update a shared LowSpeedData to decide whether play goes on at once or the popup opens.
 * ErrorReturnSelectPop rebuilds one button per speed, preselects one step from the current index,
 * shows a title and voice clip, and starts a ten-step countdown that confirms by itself. Confirm,
 * close and skip each hide the view, set the speed index, the speed and the static
 * CBeatData0.isLowSpeedMode flag, and report through para.onLowSpeed. lsData and para must be
 * stored by ErrorReturnSelect or CorrectReturnSelect before the popup or its buttons are used.
 */
using CSUtils;
using U3dUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class GRhythmLowSpeed
    {
        const string _tag = "GRhythmLowSpeed";

        #region 数据

        /// <summary>
        /// Created by GetObj and cleared by Destroy.
        /// </summary>
        public static GRhythmLowSpeed _instance;

        RectTransform rootRt;
        RectTransform m_speedSelectBox;
        RectTransform m_selectBtn;

        Text m_title1Text;
        Text m_title2Text;
        Button m_closeBtn;
        Button m_skipMeasureBtn;
        CButton m_comfirmBtn;

        /// <summary>
        /// Rebuilt by SetData. Button i shows low_speed_arr[Length - 1 - i], so index 0 shows the
        /// array's last entry: 1 in the fallback {0.6, 0.8, 1}, and 0.6 at index 2.
        /// </summary>
        CButton[] m_selectBtnArr;

        public LowSpeedData lsData;

        LowSpeedPara para;
        /// <summary>
        /// The button currently highlighted. Its fill and text color are reset when another button
        /// is chosen.
        /// </summary>
        CButton lastBtn;
        float[] m_speedArr;

        #endregion

        #region 静态方法

        /// <summary>
        /// InitUI also runs again when rootRt compares as null, which by Unity's equality includes
        /// a view whose object has been destroyed.
        /// </summary>
        public static GRhythmLowSpeed GetObj()
        {
            if (_instance == null)
            {
                _instance = new GRhythmLowSpeed();
            }
            if (_instance.rootRt == null)
            {
                _instance.InitUI();
            }
            return _instance;
        }

        /// <summary>
        /// Does nothing unless a view exists. Otherwise it drops the data references, removes the
        /// view and clears the instance, so the next GetObj builds everything anew.
        /// </summary>
        public static void Destroy()
        {
            if (_instance != null && _instance.rootRt != null)
            {
                _instance.lsData = null;
                _instance.para = null;
                PanelExtends.removeFromParent(_instance.rootRt.gameObject);
                _instance = null;
            }
        }

        #endregion

        #region 组件



        void InitUI()
        {
            GameObject rootGo = U3dComm.MainAssetsManager.LoadGo("MusicInteract/Games/GRhythm1014_ScoreRhythm/Part/GRhythmLowSpeed.prefab", IGPlayer.Instance.m_rootRt, true);
            rootRt = rootGo.GetComponent<RectTransform>();
            rootRt.localPosition = Vector3.zero;

            m_title1Text = UITools.GetControl<Text>(rootRt, "m_title1Text");
            m_title2Text = UITools.GetControl<Text>(rootRt, "m_title2Text");

            m_speedSelectBox = UITools.GetControl<RectTransform>(rootRt, "m_speedSelectBox");
            m_selectBtn = UITools.GetControl<RectTransform>(rootRt, "m_speedSelectBox/m_selectBtn");

            m_closeBtn = UITools.GetControl<Button>(rootRt, "m_closeBtn");
            m_skipMeasureBtn = UITools.GetControl<Button>(rootRt, "m_skipMeasureBtn");
            m_comfirmBtn = UITools.GetControl<CButton>(rootRt, "m_comfirmBtn");

            // This hidden button is only a template; SetData clones it once per speed.
            m_selectBtn.gameObject.SetActive(false);
            this.rootRt.gameObject.SetActive(false);

            // Skip: resets to index 0 at speed 1, sets the jump measure back to
            // para.originMeasureIndex, clears the error count and turns low-speed mode off.
            // onLowSpeed receives false.
            m_skipMeasureBtn.onClick.AddListener(() =>
            {
                Close();

                lsData.isSkip = true;

                lsData.lowSpeedIndex = 0;
                lsData.lowSpeed = 1;
                if (PartIGameBtn.GetPartIGameBtn() != null)
                {
                    // Moves the speed segment control to segment 2 without raising its change
                    // notification.
                    PartIGameBtn.GetPartIGameBtn().ChangeSpeedSegementTgWioutNoti(2);
                }

                lsData.currJumpMeasureIndex = para.originMeasureIndex;
                lsData.repeatErrorCount = 0;

                CLog.i(_tag, string.Format("低速错误回退.跳过...{0}/{1}.......{2}.", lsData.lowSpeed, lsData.lowSpeedIndex, lsData.currJumpMeasureIndex));

                CBeatData0.isLowSpeedMode = false;
                string[] audioArr = para.initData.data_rhythmPlay.score_skip_voice;
                // A random skip voice is picked. onLowSpeed fires when it finishes playing, or at
                // once when there is no array, the array is empty, or the picked URL is empty.
                if (audioArr != null && audioArr.Length > 0)
                {
                    string url = audioArr[Random.Range(0, audioArr.Length)];
                    if (!string.IsNullOrEmpty(url))
                    {
                        AudioManager.Instance.PlayUrl(url, null, (EAudioEndType type) =>
                        {
                            para.onLowSpeed(false, lsData.lowSpeed);
                        });
                    }
                    else
                    {
                        para.onLowSpeed(false, lsData.lowSpeed);
                    }
                }
                else
                {
                    para.onLowSpeed(false, lsData.lowSpeed);
                }
            });

            // Confirm, also triggered when the countdown ends. Choosing an index different from
            // the one saved when the popup opened restarts the repeat-error count.
            m_comfirmBtn.onClickEvent = () =>
            {
                Close();

                if (lsData.lowSpeedIndex_last != lsData.lowSpeedIndex)
                {
                    lsData.repeatErrorCount = 0;
                }

                lsData.lowSpeedIndex_last = lsData.lowSpeedIndex;

                CLog.i(_tag, string.Format("低速错误回退.确定...{0}/{1}", lsData.lowSpeed, lsData.lowSpeedIndex));

                // Low-speed mode is on for any index other than 0.
                CBeatData0.isLowSpeedMode = (lsData.lowSpeedIndex != 0);
                para.onLowSpeed(true, lsData.lowSpeed);
            };

            // Close discards the popup selection. It restores lowSpeedIndex_last and the speed
            // that index maps to, then continues with onLowSpeed(true).
            m_closeBtn.onClick.AddListener(() =>
            {
                Close();

                lsData.lowSpeedIndex = lsData.lowSpeedIndex_last;
                // Uses the same reversed mapping as SetData. With {0.6, 0.8, 1} and a saved index
                // of 1, it reads entry 3-1-1 = 1, which is 0.8. The segment control gets that same
                // array position.
                float speedItem = m_speedArr[m_speedArr.Length - 1 - lsData.lowSpeedIndex_last];

                if (PartIGameBtn.GetPartIGameBtn() != null)
                {
                    PartIGameBtn.GetPartIGameBtn().ChangeSpeedSegementTgWioutNoti(m_speedArr.Length - 1 - lsData.lowSpeedIndex_last);
                }

                lsData.lowSpeed = speedItem;

                CLog.i(_tag, string.Format("低速错误回退.关闭...{0}/{1}", lsData.lowSpeed, lsData.lowSpeedIndex));
                CBeatData0.isLowSpeedMode = (lsData.lowSpeedIndex != 0);
                para.onLowSpeed(true, lsData.lowSpeed);
            });
        }

        #endregion

        #region 业务逻辑


        /// <summary>
        /// Predicts without changing state. For an error return it is true only when the next count
        /// (repeatErrorCount + 1) is even. From 0 the next count is 1, odd, so false; from 1 it is
        /// 2, so true. A correct return is always true.
        /// </summary>
        public bool CheckIsShowLowSpeedView(LowSpeedData lsData)
        {
            if (!lsData._isCorrectReturn)
            {
                //向上跳转检查
                int currValue = lsData.repeatErrorCount + 1;
                if (currValue % 2 != 0)//1,3,5,7.....单次弹出.
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stores lsData and para, then saves the current index as the baseline for confirm and
        /// close. For an error return it increments repeatErrorCount; on an odd count it continues
        /// at the current speed through onLowSpeed(true) and returns 1. Otherwise, for a correct
        /// return, and on null input it returns 0 without firing the callback.
        /// </summary>
        public int ErrorReturnSelect(LowSpeedData lsData)
        {
            if (this == null || lsData == null || lsData.para == null)
            {
                return 0;
            }
            this.lsData = lsData;
            this.para = lsData.para;

            CLog.i(_tag, string.Format("低速错误回退.弹窗...{0}/{1}/..../{2}/{3}", lsData.lowSpeed, lsData.lowSpeedIndex, para.returnMeasureIndex, para.originMeasureIndex));

            this.lsData.lowSpeedIndex_last = lsData.lowSpeedIndex;

            if (!lsData._isCorrectReturn)
            {
                lsData.repeatErrorCount++;
                if (lsData.repeatErrorCount % 2 != 0)//1,3,5,7.....单次弹出.
                {
                    CBeatData0.isLowSpeedMode = (lsData.lowSpeedIndex != 0);
                    para.onLowSpeed(true, lsData.lowSpeed);
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Depends on lsData and para stored earlier. A correct return preselects one index lower
        /// (offset -1), an error return one higher (offset +1).
        /// </summary>
        public void ErrorReturnSelectPop()
        {
            _instance.lsData.isSkip = false;

            //设置父节点
            _SetParent();

            if (lsData._isCorrectReturn)
            {
                SetData(-1);
            }
            else
            {
                SetData(1);
            }

            // Moves the view to the end of its sibling list so it draws over the other children.
            rootRt.SetAsLastSibling();
            rootRt.gameObject.SetActive(true);

            StartCountDown();
        }

        /// <summary>
        /// Stores lsData and para even when it returns false. It succeeds only on the original
        /// measure while a nonzero speed index is active. It then sets _isCorrectReturn, which
        /// ErrorReturnSelectPop and CheckIsShowLowSpeedView read.
        /// </summary>
        public bool CorrectReturnSelect(int measureIndex, LowSpeedData lsData)
        {
            this.lsData = lsData;
            this.para = lsData.para;

            //小节不相等
            if (para.originMeasureIndex != measureIndex)
            {
                return false;
            }

            if (lsData.lowSpeedIndex == 0)
            {
                return false;
            }

            lsData._isCorrectReturn = true;
            return true;
        }


        void SetData(int offect)
        {
            // Destroys the buttons from the previous popup so repeated pops do not pile up clones.
            if (m_selectBtnArr != null)
            {
                for (int i = 0; i < m_selectBtnArr.Length; i++)
                {
                    CButton btn = m_selectBtnArr[i];
                    if (btn == null || btn.m_btn == null)
                    {
                        continue;
                    }
                    UnityEngine.GameObject.Destroy(btn.m_btn.gameObject);
                }
            }

            float[] low_speed_arr = lsData.data.low_speed_arr;
            // A missing or empty server array is logged and replaced with {0.6, 0.8, 1}.
            if (low_speed_arr == null || low_speed_arr.Length == 0)
            {
                CLog.Ee(_tag, "服务器数据错误.....low_speed_arr==null");
                low_speed_arr = new float[] { 0.6f, 0.8f, 1 };
            }

            m_speedArr = low_speed_arr;
            m_selectBtnArr = new CButton[low_speed_arr.Length];

            for (int i = 0; i < low_speed_arr.Length; i++)
            {
                // Copied so each click lambda captures its own index rather than the loop
                // variable.
                int _i = i;

                RectTransform node = GameObject.Instantiate<RectTransform>(m_selectBtn, m_selectBtn.parent);
                // Each clone is moved to the front of the hierarchy, so the last one created ends
                // up first.
                node.SetAsFirstSibling();
                node.gameObject.SetActive(true);

                CButton btn = CButton.GetObj(node);
                float speedItem = low_speed_arr[low_speed_arr.Length - 1 - i];
                btn.m_text.text = string.Format("{0}X", speedItem);
                // Selecting a button clears the segment-click flag, un-highlights the previous
                // button, syncs the segment control, stores the index and speed, and highlights
                // this button.
                btn.onClickEvent = () =>
                {
                    if (PartIGameBtn.GetPartIGameBtn() != null)
                    {
                        PartIGameBtn.GetPartIGameBtn().isSpeedSegementClick = false;
                    }

                    if (lastBtn != null && lastBtn.m_btnImg != null)
                    {
                        lastBtn.m_btnImg.fillCenter = false;
                        lastBtn.m_text.color = Color.white;
                    }
                    Debug.LogError(string.Format("选择,.....{0}..{1}", _i, speedItem));
                    if (PartIGameBtn.GetPartIGameBtn() != null)
                    {
                        PartIGameBtn.GetPartIGameBtn().ChangeSpeedSegementTgWioutNoti(low_speed_arr.Length - 1 - _i);
                    }

                    lsData.lowSpeedIndex = _i;
                    lsData.lowSpeed = speedItem;


                    btn.m_btnImg.fillCenter = true;
                    btn.m_text.color = Color.black;

                    lastBtn = btn;

                    // ShowPlay starts its clip one frame later. So the simulated click at the end
                    // of SetData stops earlier audio without cutting off that new clip.
                    AudioManager.Instance.StopMp3();
                };

                m_selectBtnArr[i] = btn;
            }

            // Example with three speeds: index 1 + 1 = 2; index 2 + 1 = 3, clamped to 2. On the
            // correct path, index 0 - 1 = -1, clamped to 0.
            int selectIndex = lsData.lowSpeedIndex + offect;
            if (offect > 0)
            {
                if (selectIndex >= low_speed_arr.Length)
                {
                    selectIndex = low_speed_arr.Length - 1;
                }
                // The error path shows the low-speed title and audio for the saved index. The
                // correct path shows the "up" title and audio for the newly selected index.
                ShowPlay(lsData.lowSpeedIndex_last, lsData.data.low_title_arr, lsData.data.low_audio_url_arr, offect);
            }
            else
            {
                if (selectIndex < 0)
                {
                    selectIndex = 0;
                }
                ShowPlay(selectIndex, lsData.data.up_title_arr, lsData.data.up_audio_url_arr, offect);
            }

            //外部点击上屡速模块,第一次进入低速需要选中最高速度打开低速练习.
            if ((PartIGameBtn.GetPartIGameBtn() != null && PartIGameBtn.GetPartIGameBtn().isSpeedSegementClick && offect <= 0) ||
                (PartIGameBtn.GetPartIGameBtn() == null && offect <= 0 && selectIndex < 0))
            {
                selectIndex = 0;
            }

            // Applies the preselection through the normal click handler, exactly as a tap would.
            CButton ui = m_selectBtnArr[selectIndex];
            ui.onClickEvent();
        }

        void ShowPlay(int speedIndex, string[] textArr, string[] audioArr, int offect)
        {
            // A negative index is treated as 0. An index past either array skips that part.
            if (speedIndex < 0)
            {
                speedIndex = 0;
            }

            if (speedIndex < textArr.Length)
            {
                m_title1Text.text = textArr[speedIndex];
                CLog.i(_tag, string.Format("低速练习..{0}/{1}..显示的文字.....{2}", offect,speedIndex, m_title1Text.text));
            }

            if (speedIndex < audioArr.Length)
            {
                CLog.i(_tag, string.Format("低速练习...{0}/{1}....显示的mp3.....{2}", offect,speedIndex, audioArr[speedIndex]));
                CDelay.DelayFrame(1, false, null).onCallback = (CDelay delay) =>
                {
                    AudioManager.Instance.PlayMp3(audioArr[speedIndex]);
                };
            }
        }

        CDelay countDown;

        void StartCountDown()
        {
            // The confirm label starts at 10 and counts down on each tick. When currLoopCount
            // reaches loopTotalCount, confirm is triggered.
            countDown = CDelay.Delay(1, 10, "GRhythmLowSpeedStartCountDown").SetCallGo(rootRt);
            rootRt.gameObject.SetActive(true);
            m_comfirmBtn.m_text.text = string.Format("确认 ({0})", 10);
            countDown.onCallback = (CDelay delay) =>
            {
                if (delay.loopTotalCount == delay.currLoopCount)
                {
                    m_comfirmBtn.onClickEvent();
                }
                else
                {
                    m_comfirmBtn.m_text.text = string.Format("确认 ({0})", delay.loopTotalCount - delay.currLoopCount);
                }
            };

            // An interruption is only logged, and only while the view still exists.
            countDown.onBreakCallback = (CDelay delay) =>
              {
                  if (rootRt != null)
                  {
                      CLog.E(_tag, "倒计时.被中断......");
                  }
              };
        }

        void _SetParent()
        {
        }

        /// <summary>
        /// The next error return starts counting from zero again. Does nothing when no data has
        /// been stored.
        /// </summary>
        public void ResetLowSpeedCorrectReturn()
        {
            if (lsData == null)
            {
                return;
            }
            lsData._isCorrectReturn = false;
            lsData.repeatErrorCount = 0;
        }

        /// <summary>
        /// Stopping the countdown keeps it from confirming after the popup is gone. Clearing
        /// _isCorrectReturn makes the next return count as an error until CorrectReturnSelect sets
        /// the flag again. lsData must already be set.
        /// </summary>
        public void Close()
        {
            lsData._isCorrectReturn = false;
            this.rootRt.gameObject.SetActive(false);

            if (countDown != null)
            {
                countDown.isStopDelay = true;
            }

            AudioManager.Instance.StopMp3();
        }

        #endregion
    }
}
