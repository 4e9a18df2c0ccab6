/*
 * Shows a numeric count-in on a UI text and plays one MIDI note per beat, then hides itself and
 * calls a completion callback. Begin works out the beat count and beat length from the time
 * signature and tempo, then starts a coroutine that counts down to 1. Pause and Cancel stop that
 * coroutine. Resume starts it again from the full count, because the loop position is a local and
 * is not kept.
 */
using AppScripts;
using CSUtils;
using com.jaltavex.Midi;
using System.Collections;
using U3dUtils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AICountDownUtil : U3dNoSingleton<AICountDownUtil>
{
    //节拍器速度
    private float _perTempoTime;

    private UnityAction _doneCallback;
    private CountDownDelegate _updateCallback;

    int _countDownTimes = 6;
    bool _isSpeak = true;
    bool _isMidi = true;
    bool _isCounting = false;

    public Text countDownText;

    public delegate void CountDownDelegate(int count, float tempoTime);
    public bool IsCounting
    {
        get { return _isCounting; }
    }

    void Awake()
    {
        AICountDownUtil a = U3dNoSingleton<AICountDownUtil>.Instance;
    }

    /// <summary>
    /// 参数化 需要倒计时x次
    /// </summary>
    public void Begin(int tempo, int numerator, int denominator, UnityAction doneCallback, CountDownDelegate updateCallback = null, bool isSpeak = true, bool isMidi = true)
    {
        gameObject.SetActive(true);
        gameObject.transform.SetAsLastSibling();
        // A numerator of twelve counts six and anything under four counts four, so 3/4 still
        // counts 4 and 12/8 counts 6.
        if (numerator == 12)
            numerator = 6;
        else if (numerator < 4)
            numerator = 4;
        _countDownTimes = numerator;

        // Seconds per beat of the denominator's note value: tempo 120 with denominator 4 gives
        // 60/120*4/4 = 0.5 s, and with denominator 8 gives 0.25 s.
        _perTempoTime = 60f / tempo * (1f) * 4f / denominator;
        _doneCallback = doneCallback;

        _updateCallback = updateCallback;
        _isSpeak = isSpeak;
        _isMidi = isMidi;
        _isCounting = true;

        Debug.LogWarning($"Countdown with tempo = {tempo} _perTempoTime={_perTempoTime} ");
        StartCoroutine(beginCountDown());
    }

    public void Cancel()
    {
        StopAllCoroutines();
        _isCounting = false;
        gameObject.SetActive(false);
    }

    public void Pause()
    {
        _isCounting = false;
		StopAllCoroutines();
    }

    public void Resume()
    {
        _isCounting = true;
        StartCoroutine(beginCountDown());
    }

    private IEnumerator beginCountDown()
    {
        for (int i = _countDownTimes; i > 0; i--)
        {
            string speekText = i.ToString();
            countDownText.text = speekText;
            if (_updateCallback != null)
            {
                _updateCallback(i, _perTempoTime);
            }

            // The first beat of the count sounds a higher note than the rest.
            int pitch = i == _countDownTimes ? 76 : 73;

            // Setting either flag plays the same full-velocity note; with both false the count is
            // silent.
            if (_isSpeak)
            {
                MidiToolbox.midiToolbox_playNode(new int[] { pitch }, new int[] { 127 }, 1, -1);


            }
            else if (_isMidi)
            {
                MidiToolbox.midiToolbox_playNode(new int[] { pitch }, new int[] { 127 }, 1, -1);

            }

            yield return new WaitForSeconds(_perTempoTime);
        }

        _isCounting = false;

        if (_doneCallback != null)
        {
            // The object is hidden here only when a done callback was given.
            gameObject.SetActive(false);
            _doneCallback();
        }
    }
}
