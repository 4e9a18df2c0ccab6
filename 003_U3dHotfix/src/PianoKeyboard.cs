/*
 * Builds 88 Image keys under a "keys" child on first use and scrolls that strip so a chosen pitch
 * range is in view. Every key colour comes from one lookup, GetKeyColor, which ranks error keys
 * over per-track hint keys over the plain black or white colour. The public hint and error methods
 * change that state first and then repaint only the keys involved. Presses go through the nested
 * PianoKey component to the keyboard's Action fields, so the keyboard draws keys but does not
 * judge input.
 */
using System;
using System.Collections.Generic;
using U3dUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 屏幕钢琴键盘：88 个键(MIDI 21~108)建在子节点 keys 下，一屏显示 visibleKeyNum 个半音
/// 按下/抬起键调 OnInputKeyDownAction/OnInputKeyUpAction(音高)，显示隐藏调 OnShowKeyboardAction
/// 提示键按声部(0 右手 1 左手)记录，RecyleKeys 收回该声部的提示；错键单独标红
/// </summary>
public class PianoKeyboard : MonoBehaviour
{
    const int minKey = 21;
    const int maxKey = 108;
    /// <summary>
    /// 一屏显示的半音数(两个八度加一个键)
    /// </summary>
    const int visibleKeyNum = 25;
    const float whiteKeyWidth = 60;

    static readonly Color whiteKeyColor = Color.white;
    static readonly Color blackKeyColor = Color.black;
    static readonly Color errorKeyColor = Color.red;
    /// <summary>
    /// Indexed by track number in GetKeyColor with clamping: track 0 takes the first colour, and
    /// track 1 or any higher number takes the second.
    /// </summary>
    static readonly Color[] trackColorArr = { new Color(0.2f, 0.6f, 1f, 1f), new Color(0.2f, 0.8f, 0.4f, 1f) };

    public Action<int> OnInputKeyDownAction;
    public Action<int> OnInputKeyUpAction;
    public Action<bool> OnShowKeyboardAction;

    private bool _isShow;
    private int _firstKey = 48;
    private readonly Dictionary<int, Image> _key_imageDic = new Dictionary<int, Image>();
    /// <summary>
    /// Track number → pitches hinted for that track; a pitch listed under several tracks takes the
    /// colour of whichever entry the dictionary enumerates first.
    /// </summary>
    private readonly Dictionary<int, int[]> _track_keyDic = new Dictionary<int, int[]>();
    private readonly HashSet<int> _errorKeySet = new HashSet<int>();

    /// <summary>
    /// 键盘是否显示中
    /// </summary>
    public bool isKeyboardShowing
    {
        // Needs both the flag from setShow and the object active in the hierarchy, so deactivating
        // a parent also reads as hidden.
        get { return _isShow && gameObject.activeInHierarchy; }
    }

    public void setShow(bool isShow)
    {
        if (isShow)
        {
            // Keys are built only when showing, so hiding before any show builds nothing; the
            // callback fires on every call, even when the state is unchanged.
            CreateKeys();
        }
        _isShow = isShow;
        PanelExtends.getOrNewChild(gameObject, "keys").SetActive(isShow);
        if (OnShowKeyboardAction != null)
        {
            OnShowKeyboardAction(isShow);
        }
    }

    public void showCloseBtn(bool isShow)
    {
        PanelExtends.getOrNewChild(gameObject, "closeBtn").SetActive(isShow);
    }

    /// <summary>
    /// 把 pitchMin~pitchMax 移到屏幕中间，一屏放得下返回 true；放不下时从 pitchMin 开始显示并返回 false
    /// </summary>
    public bool reCenterKeyboard(int pitchMin, int pitchMax)
    {
        CreateKeys();
        int count = pitchMax - pitchMin + 1;
        bool isShowAll = count <= visibleKeyNum;
        // Example: 60..67 gives count 8 and first = 60 - (25 - 8) / 2 = 52 with integer division,
        // so 60 sits 8 semitones in. The clamp keeps the window inside 21..108, so the highest
        // possible start is 108 - 25 + 1 = 84.
        int first = isShowAll ? pitchMin - (visibleKeyNum - count) / 2 : pitchMin;
        _firstKey = Mathf.Clamp(first, minKey, maxKey - visibleKeyNum + 1);
        GameObject keys = PanelExtends.getOrNewChild(gameObject, "keys");
        // Shifts by whole white keys: for a first key of 48, WhiteIndex is 16, so keys moves to x
        // = -960.
        keys.setPositionX(-WhiteIndex(_firstKey) * whiteKeyWidth);
        return isShowAll;
    }

    /// <summary>
    /// 提示声部 trackIndex 要弹的键，替换这个声部之前的提示
    /// </summary>
    public void showHightlightKey(int[] pitchArr, int trackIndex)
    {
        CreateKeys();
        // The track's old hints are removed and repainted first, so keys missing from the new list
        // fall back to their base colour. The clone keeps later changes to the caller's array from
        // altering the stored hints.
        RecyleKeys(trackIndex);
        _track_keyDic[trackIndex] = pitchArr == null ? new int[0] : (int[])pitchArr.Clone();
        RefreshKeys(_track_keyDic[trackIndex]);
    }

    /// <summary>
    /// 收回声部 trackIndex 的提示
    /// </summary>
    public void RecyleKeys(int trackIndex)
    {
        int[] keyArr;
        if (_track_keyDic.TryGetValue(trackIndex, out keyArr))
        {
            // Removing before repainting matters, because GetKeyColor must no longer find these
            // keys under the track.
            _track_keyDic.Remove(trackIndex);
            RefreshKeys(keyArr);
        }
    }

    /// <summary>
    /// 按错的键标红，抬起时 setKeyNoteOffError 恢复
    /// </summary>
    public void setKeyNoteOnError(int key)
    {
        CreateKeys();
        _errorKeySet.Add(key);
        RefreshKeys(new int[] { key });
    }

    public void setKeyNoteOffError(int key)
    {
        _errorKeySet.Remove(key);
        RefreshKeys(new int[] { key });
    }

    private void RefreshKeys(int[] keyArr)
    {
        for (int i = 0; i < keyArr.Length; i++)
        {
            Image image;
            if (_key_imageDic.TryGetValue(keyArr[i], out image))
            {
                image.color = GetKeyColor(keyArr[i]);
            }
        }
    }

    private Color GetKeyColor(int key)
    {
        if (_errorKeySet.Contains(key))
        {
            return errorKeyColor;
        }
        foreach (var item in _track_keyDic)
        {
            if (Array.IndexOf(item.Value, key) >= 0)
            {
                return trackColorArr[Mathf.Clamp(item.Key, 0, trackColorArr.Length - 1)];
            }
        }
        return IsBlackKey(key) ? blackKeyColor : whiteKeyColor;
    }

    private static bool IsBlackKey(int key)
    {
        // With C as 0 (MIDI numbering), remainders 1, 3, 6, 8 and 10 are the five sharps; for
        // example, 61 % 12 = 1, so 61 is black.
        int n = key % 12;
        return n == 1 || n == 3 || n == 6 || n == 8 || n == 10;
    }

    /// <summary>
    /// key 之前的白键个数
    /// </summary>
    private static int WhiteIndex(int key)
    {
        // Counts one key at a time from 21, so WhiteIndex(21) is 0 and WhiteIndex(48) is 16 (two
        // whites below 24, then seven per octave).
        int count = 0;
        for (int k = minKey; k < key; k++)
        {
            if (!IsBlackKey(k))
            {
                count++;
            }
        }
        return count;
    }

    private void CreateKeys()
    {
        if (_key_imageDic.Count > 0)
        {
            return;
        }
        GameObject keys = PanelExtends.getOrNewChild(gameObject, "keys");
        for (int key = minKey; key <= maxKey; key++)
        {
            GameObject keyObj = new GameObject("key" + key, typeof(RectTransform));
            keyObj.transform.SetParent(keys.transform, false);
            // Black keys are half width and shifted back by a quarter of a white key; key 22 gets
            // x = 1 * 60 - 15 = 45.
            float x = WhiteIndex(key) * whiteKeyWidth - (IsBlackKey(key) ? whiteKeyWidth / 4 : 0);
            keyObj.setPosition(x, 0);
            keyObj.setContentSize(new Vector2(IsBlackKey(key) ? whiteKeyWidth / 2 : whiteKeyWidth, IsBlackKey(key) ? 120 : 200));
            Image image = keyObj.AddComponent<Image>();
            image.color = GetKeyColor(key);
            _key_imageDic[key] = image;
            PianoKey pianoKey = keyObj.AddComponent<PianoKey>();
            pianoKey.keyboard = this;
            pianoKey.key = key;
        }
    }


    /// <summary>
    /// 一个键：按下抬起转给键盘的回调
    /// </summary>
    public class PianoKey : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public PianoKeyboard keyboard;
        public int key;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (keyboard.OnInputKeyDownAction != null)
            {
                keyboard.OnInputKeyDownAction(key);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (keyboard.OnInputKeyUpAction != null)
            {
                keyboard.OnInputKeyUpAction(key);
            }
        }
    }
}
