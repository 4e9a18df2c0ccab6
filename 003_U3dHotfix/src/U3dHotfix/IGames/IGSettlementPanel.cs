/*
 * Shows an end-of-game result panel. A score becomes up to three half-fillable stars that pop in
 * one after another, four bars fill to the share of study items scored 60, 50, 40 and 0, and a
 * closing audio clip plays. _Init looks up the UI elements once, while _Open runs with a parameter
 * dictionary on each showing: it resets the stars and bars and starts the timed animations. A
 * countdown on the continue button closes the panel and invokes the continue callback unless
 * restart or continue is tapped first, and either button cancels the countdown's named delays.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using BestHTTP;
using CSimpleJSON;
using U3dUtils;

namespace U3dHotfix.IGames
{
    public class IGSettlementPanel : UI00.UIBase
    {

        CSVideoPlayer csVideoPlayer;
        protected override string _GetUIPrefabPath() { return "MusicInteract/Games/GSimple1001_InteractGameManage/Part/IGSettlementPanel.prefab"; }
        protected override Transform _GetUIParent() { return UI00.UIBase.uiLayer3_ui; }

        /// <summary>
        /// Four bar images, in the order of the 60, 50, 40 and 0 score buckets that _Open fills
        /// them with.
        /// </summary>
        UnityEngine.UI.Image[] progressStateArr;
        UnityEngine.UI.Button m_restartBtn;
        CButton m_continueBtn;
        /// <summary>
        /// Three star images; each one's fill amount shows an empty, half or whole star.
        /// </summary>
        UnityEngine.UI.Image[] starArr;

        /// <summary>
        /// Supplied on each opening through the parameter dictionary; either may be null, so both
        /// are invoked with ?.
        /// </summary>
        System.Action onRestartEvent;
        System.Action onContinueEvent;

        protected override void _Init()
        {
            csVideoPlayer = CSVideoPlayer.GetObj(UITools.GetControl<RectTransform>(m_rootRt, "bg"));

            progressStateArr = new UnityEngine.UI.Image[]{
                UITools.GetControl<UnityEngine.UI.Image>(m_rootRt, "progressState/state0"),
                UITools.GetControl<UnityEngine.UI.Image>(m_rootRt,"progressState/state1"),
                UITools.GetControl<UnityEngine.UI.Image>(m_rootRt,"progressState/state2"),
                UITools.GetControl<UnityEngine.UI.Image>(m_rootRt,"progressState/state3")
            };

            m_restartBtn = UITools.GetControl<UnityEngine.UI.Button>(m_rootRt, "btnArr/m_restartBtn");
            m_continueBtn = UITools.GetControl<CButton>(m_rootRt,"btnArr/m_continueBtn");

            starArr = new UnityEngine.UI.Image[3];
            for (int i = 0; i < starArr.Length; i++)
            {
                // Stars are found by index under starArr/starBg{i}/m_star and start empty before
                // the first opening.
                starArr[i] = UITools.GetControl<UnityEngine.UI.Image>(m_rootRt, string.Format("starArr/starBg{0}/m_star", i));

                //设置状态
                starArr[i].fillAmount = 0f;
            }
        }

        protected override void _Open(Dictionary<string,object> paraDic)
        {
            onRestartEvent = paraDic.GetObj<System.Action>("onRestartEvent", null);
            onContinueEvent = paraDic.GetObj<System.Action>("onContinueEvent", null);

            string videoPath = paraDic.GetStr("studyData", "");
            string module_final_audio_url = paraDic.GetStr("module_final_audio_url", "");
            int score = paraDic.GetInt("score", 0);

            // Maps the score to half-star units from 1 to 6. For example, 70 falls in the 61 to 80
            // band and gives 5, and any score of 20 or below, negative included, gives 1.
            int star = 0;
            if (score >= 81)
                star = 6;
            else if (score >= 61)
                star = 5;
            else if (score >= 51)
                star = 4;
            else if (score >= 36)
                star = 3;
            else  if (score >= 21)
                star = 2;
            else
                star = 1;

            {
                //清空状态
                {
                    for (int i = 0; i < starArr.Length; i++)
                    {
                        var starImage = starArr[i];
                        // Each star's parent is hidden and shrunk so the later scale tween pops it
                        // in from near zero.
                        starImage.transform.parent.gameObject.SetActive(false);

                        //设置状态
                        starImage.transform.parent.transform.localScale = Vector3.one * 0.01f;
                        starImage.fillAmount = 0f;
                    }

                    // Half-star units become star units, so 5 gives 2.5.
                    float _star = star * (1 * (0.5f));

                    CDelay.Delay(0.99f).onCallback = (delay) => {

                        if (starArr == null)
                            return;
                        for (int i = 0; i < starArr.Length; i++)
                        {
                            var starImage = starArr[i];

                            //设置状态
                            float fillAmount = (float)(_star - (i * 1));
                            fillAmount = Mathf.Clamp01(fillAmount);

                            Image _image = starImage;

                            if (_image == null)
                                return;

                            // Stars start 0.4 s apart. Each scales its parent up with an
                            // overshooting ease over 0.4 s, then fills from 0 to its amount over
                            // 0.5 s. The null checks rely on Unity's destroyed-object equality, so
                            // pending steps stop if the image is destroyed.
                            CDelay.Delay(i * 0.4f).onCallback = (a) => {

                                if (_image == null)
                                    return;

                                _image.transform.parent.gameObject.SetActive(true);
                                _image.transform.parent.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).onComplete = () =>
                                {
                                    if (_image == null)
                                        return;
                                    CDelay.FloatGradual_fixedTime(0, fillAmount,0.5f,(value,f1)=> {
                                        if (_image == null)
                                            return;
                                        _image.fillAmount = value;
                                    });
                                };
                            };
                        }
                    };
                }

                int second = 5;
                m_continueBtn.m_text.text = string.Format("继续学习  ({0})",second);
                // After one second a repeating delay sets the label to 5 minus its loop count.
                // Once the count reaches 6, it closes the panel and continues. Both delays are
                // named so the buttons can cancel them.
                CDelay.Delay(1f, "m_restartAndContinueBox1").SetCallGo(m_rootRt).onCallback = (delay) =>
                {
                    CDelay.Delay(1, 6, "m_restartAndContinueBox2").SetCallGo(m_rootRt).onCallback = (a)=> 
                    {
                        m_continueBtn.m_text.text = string.Format("继续学习  ({0})",(5-a.currLoopCount));
                        if (a.currLoopCount >= 6)
                        {
                            Close();
                            onContinueEvent?.Invoke();
                        }
                    };
                };
                // Listeners are cleared first because _Open runs on every opening; without this,
                // handlers would stack and invoke the callback several times.
                m_restartBtn.onClick.RemoveAllListeners();
                m_restartBtn.onClick.AddListener(() => 
                {
                    // Cancelling both named delays keeps the countdown from also firing continue
                    // after the player has chosen.
                    CDelay.RemoveDelay("m_restartAndContinueBox1");
                    CDelay.RemoveDelay("m_restartAndContinueBox2");
                    Close();
                    onRestartEvent?.Invoke();
                });
                m_continueBtn.m_btn.onClick.RemoveAllListeners();
                m_continueBtn.m_btn.onClick.AddListener(()=> 
                {
                    CDelay.RemoveDelay("m_restartAndContinueBox1");
                    CDelay.RemoveDelay("m_restartAndContinueBox2");
                    Close();
                    onContinueEvent?.Invoke();
                });
            }

            for (int i = 0; i < progressStateArr.Length; i++)
            {
                // Bars are reset to empty before their new shares are worked out and animated.
                progressStateArr[i].fillAmount = 0;
            }

            // Fallback shares, used when no study data is given.
            float[] valueArr = new float[] { 0.6f,0.1f,0.2f,0.1f};
            if (!string.IsNullOrEmpty(videoPath))
            {
                JSONNode jsonNode = JSON.Parse(videoPath);
                JSONArray jsonArray = jsonNode.AsArray;
                int count = jsonArray.Count;

                int tongij = 0;
                int tongij_60 = 0;
                int tongij_50 = 0;
                int tongij_40 = 0;
                int tongij_0 = 0;
                // An empty element counts as one item scored 60. An element whose "score" lookup
                // equals null is a group whose children each carry a score. Any other element is
                // one item with its own score. Scores other than 60, 50, 40 and 0 add only to the
                // total, so the shares can sum to less than 1.
                for (int i = 0; i < count; i++)
                {
                    if (jsonArray[i].Count > 0)
                    {
                        int score_1 = 0;
                        if (jsonArray[i]["score"] == null)
                        {
                            for (int j = 0; j < jsonArray[i].Count; j++)
                            {
                                tongij++;
                                score_1 = jsonArray[i][j]["score"].AsInt;
                                switch (score_1)
                                {
                                    case 60: tongij_60++; break;
                                    case 50: tongij_50++; break;
                                    case 40: tongij_40++; break;
                                    case 0: tongij_0++; break;
                                }
                            }
                        }
                        else
                        {
                            score_1 = jsonArray[i]["score"].AsInt;
                            tongij++;
                            switch (score_1)
                            {
                                case 60: tongij_60++; break;
                                case 50: tongij_50++; break;
                                case 40: tongij_40++; break;
                                case 0: tongij_0++; break;
                            }
                        }
                    }
                    else
                    {
                        tongij_60++;
                        tongij++;
                    }
                }

                // For example, the elements {score:60}, [{score:50},{score:0}] and [] give a total
                // of 4, with two 60s, one 50 and one 0, so the shares are 0.5, 0.25, 0 and 0.25.
                valueArr = new float[] { tongij_60 * 1f / tongij, tongij_50 * 1f / tongij, tongij_40 * 1f / tongij, tongij_0 * 1f / tongij };
            }
            // Bar fills start after a short delay, each animating from 0 to its share.
            CDelay.Delay(0.01f).onCallback = (delay) => 
            {
                for(int i=0;i< progressStateArr.Length;i++)
                {
                    // A for-loop variable is shared across iterations, so the index is copied for
                    // the callback that runs later.
                    int index = i;
                    CDelay.FloatGradual_fixedSpeed(0, valueArr[i], 1, (value, ratio)=> {
                        progressStateArr[index].fillAmount = value;
                    });
                }
            };

            // The closing audio starts at once, alongside the delayed star and bar animations.
            U3dSingleton<AudioManager>.Instance.PlayMp3(module_final_audio_url, null, null, 1f);

        }
    }
}
