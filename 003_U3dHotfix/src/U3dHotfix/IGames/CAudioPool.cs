/*
 * Plays audio clips through a pool of reusable AudioSource objects, one playback per string key
 * that defaults to the clip name. Init must run before playAudio, because it creates the parent
 * container and installs the pool callbacks that build, hide and destroy the source objects.
 * playAudio either starts a clip at once or schedules the start with a CDelay, and each start
 * schedules an end timer that returns the source to the pool after the clip length. currAc_asDic
 * and endDelayDic are shared between these callbacks so that a replay, a cancelled repeat or an
 * outdated end timer never releases a source that a newer playback still uses.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;
using U3dUtils;

namespace U3dHotfix.IGames
{
    public class CAudioPool
    {
        private const string _tag = "CAudioPool";
        /// <summary>
        /// Every source is pooled under this one key, so any pooled AudioSource can be reused for
        /// any clip.
        /// </summary>
        private const string audioSourceKey = "audioSource";

        public U3dObjectPool<string, AudioSource> m_audioPool = new U3dObjectPool<string, AudioSource>();
        private Transform auParent;

        /// <summary>
        /// A key maps to a CDelay while a delayed start is pending and to an AudioSource once
        /// playing; playAudio tells them apart with type tests.
        /// </summary>
        private Dictionary<string, System.Object> currAc_asDic = new Dictionary<string, System.Object>(); //当前播放中音源
        /// <summary>
        /// Only the newest end timer of a source counts; an older timer whose entry was overwritten
        /// leaves the pool and the key map alone.
        /// </summary>
        private Dictionary<AudioSource, CDelay> endDelayDic = new Dictionary<AudioSource, CDelay>(); //音源当前的结束计时

        public void Init(Transform _parent)
        {
            //创建父容器 保存音频
            auParent = new GameObject("m_audioPool").transform;
            auParent.SetParent(_parent);

            //初始化音频
            m_audioPool.onObjCreateEvent = delegate(string name)
            {
                //创建一个游戏对象
                GameObject tempObj = new GameObject(name);
                //先隐藏这个游戏对象
                tempObj.SetActive(false);
                tempObj.transform.SetParent(auParent);
                //为这个游戏对象添加AudioSource组件
                AudioSource obj = tempObj.AddComponent<AudioSource>();
                //返回这个组件对象
                return obj;
            };


            //获取对象从死亡池到缓存池
            m_audioPool.onObjDeathEvent = delegate(string s, AudioSource source) { source.gameObject.SetActive(false); };
            //对象池 销毁
            m_audioPool.onObjDestroyEvent = delegate(string s, AudioSource source)
            {
                // Unity's null check is false for an already destroyed object, so a source removed
                // elsewhere is skipped here.
                if (source != null) UnityEngine.Object.Destroy(source.gameObject);
            };
        }

        /// <summary>
        /// 播放指定音频
        /// </summary>
        /// <param name="ac"></param>
        /// <param name="_acKey">播放音频的唯一key</param>
        /// <param name="delayTime">延迟时间</param>
        /// <param name="callback">播放结束回调</param>
        /// <param name="isCanRepeat">相同音频是否可以重复播放</param>
        /// <param name="endTimeDelay">播放完毕音频的延迟时间</param>
        public void playAudio(AudioClip ac, string _acKey, float delayTime = -1, Action callback = null, bool isCanRepeat = true,
            float endTimeDelay = -1)
        {
            if (ac == null)
            {
                CLog.i(_tag, "无法播放音频.....");
                return;
            }

            string acKey = _acKey;
            // A null or empty key falls back to the clip name, so two keyless plays of the same
            // clip share one entry.
            if (string.IsNullOrEmpty(acKey))
            {
                acKey = ac.name;
            }

            CLog.i(_tag, string.Format(
                "准备.播放音频.......{0}/{1}.....{2}",
                ac.name,
                acKey,
                ac.length
            ));

            // Runs at once with a null argument or later as the start delay's callback; if the key
            // already maps to a playing source, that source is stopped and reused, otherwise a
            // source comes from the pool.
            Action<CDelay> acDelayCallback = delegate(CDelay a)
            {
                AudioSource audioSource = null;
                if (currAc_asDic.ContainsKey(acKey))
                {
                    // If the entry is still the pending CDelay, this cast gives null and a fresh
                    // pooled source is taken instead.
                    audioSource = currAc_asDic[acKey] as AudioSource;
                }

                if (audioSource == null)
                {
                    audioSource = m_audioPool.GetObj(audioSourceKey);
                }
                else
                {
                    audioSource.Stop();
                }

                // Overwrites any pending CDelay entry, so from here on the key refers to the
                // playing source.
                currAc_asDic[acKey] = audioSource;
                audioSource.gameObject.SetActive(true);
                audioSource.name = acKey;
                audioSource.PlayOneShot(ac, 1f);

                CLog.i(_tag, string.Format(
                    "开始.播放音频.......{0}.....{1}",
                    ac.name,
                    ac.length
                ));
                // A negative extra delay counts as zero: a 3.2 s clip with -1 ends after 3.2 s,
                // and with 0.5 after 3.7 s.
                endTimeDelay = endTimeDelay < 0 ? 0 : endTimeDelay;
                CDelay endDelay = CDelay.Delay(ac.length + endTimeDelay).SetCallGo(auParent);
                // Replaying on the same source replaces its timer here, which makes the earlier
                // timer outdated.
                endDelayDic[audioSource] = endDelay;
                endDelay.onCallback = delegate(CDelay delay)
                {
                    CLog.i(_tag, string.Format(
                        "结束.播放音频.......{0}.....{1}",
                        ac.name,
                        ac.length
                    ));
                    // An outdated timer skips all cleanup, so a source already replaying another
                    // clip is not returned to the pool early.
                    if (endDelayDic.TryGetValue(audioSource, out CDelay currEnd) && currEnd == endDelay)
                    {
                        endDelayDic.Remove(audioSource);
                        // The key is removed only if it still points at this source, because a
                        // later call may have moved the key elsewhere.
                        if (currAc_asDic.TryGetValue(acKey, out object currObj) && currObj == (object)audioSource)
                        {
                            currAc_asDic.Remove(acKey);
                        }
                        m_audioPool.SetToDeathList(audioSourceKey, audioSource);
                    }
                    // The caller's callback runs whether or not this timer was the current one.
                    callback?.Invoke();
                };
            };

            // With repeats disallowed, a pending start for the same key is cancelled, or the
            // playing source is sent back to the pool, before the new clip starts.
            if (!isCanRepeat)
            {
                if (currAc_asDic.ContainsKey(acKey))
                {
                    object obj = currAc_asDic[acKey];
                    currAc_asDic.Remove(acKey);
                    if (obj is CDelay delay)
                    {
                        delay.isStopDelay = true;
                    }
                    else if (obj is AudioSource audioSource)
                    {
                        m_audioPool.SetToDeathList(audioSourceKey, audioSource); //死亡掉
                    }

                    CLog.i(_tag, string.Format("终止.播放音频..... "));
                }
            }


            // Zero or the default -1 means no start delay.
            if (delayTime > 0)
            {
                CDelay delay = CDelay.Delay(delayTime).SetCallGo(auParent);
                delay.onCallback = acDelayCallback;
                // The pending delay is stored under the key so that a later non-repeat call can
                // cancel it through isStopDelay.
                currAc_asDic[acKey] = delay;
            }
            else
            {
                acDelayCallback(null);
            }
        }
    }
}
