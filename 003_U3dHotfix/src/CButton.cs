/*
 * Wraps a uGUI button. Init caches the RectTransform, Button, Image and Text once, preferring a
 * child named Text, and routes the Button's clicks to the replaceable onClickEvent. Every property
 * and GetObj call Init, so the cache is filled on first use, even on an inactive object whose
 * Awake has not run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按钮封装：m_btn 按钮、m_btnImg 按钮底图、m_text 按钮文字(子物体 Text)、rootRt 根节点
/// 点击按钮调用 onClickEvent；CButton.GetObj(rt) 取(没有就挂上)这个组件
/// </summary>
public class CButton : MonoBehaviour
{
    public Action onClickEvent;

    bool isInit;
    RectTransform _rootRt;
    Button _btn;
    Image _btnImg;
    Text _text;

    public RectTransform rootRt
    {
        get
        {
            Init();
            return _rootRt;
        }
    }

    public Button m_btn
    {
        get
        {
            Init();
            return _btn;
        }
    }

    public Image m_btnImg
    {
        get
        {
            Init();
            return _btnImg;
        }
    }

    public Text m_text
    {
        get
        {
            Init();
            return _text;
        }
    }

    public static CButton GetObj(Transform tr)
    {
        var cButton = tr.GetComponent<CButton>();
        if (cButton == null)
        {
            cButton = tr.gameObject.AddComponent<CButton>();
        }
        cButton.Init();
        return cButton;
    }

    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (isInit)
        {
            return;
        }
        // The flag is set first, so the click listener is added only once, however many times Init
        // is reached.
        isInit = true;
        _rootRt = transform as RectTransform;
        _btn = GetComponent<Button>();
        _btnImg = GetComponent<Image>();
        var textTr = transform.Find("Text");
        // Falls back to the first Text anywhere below, including inactive children.
        _text = textTr != null ? textTr.GetComponent<Text>() : GetComponentInChildren<Text>(true);
        if (_btn != null)
        {
            // onClickEvent is read at click time, so assigning it later or nulling it takes effect
            // without adding listeners again.
            _btn.onClick.AddListener(() => {
                if (onClickEvent != null)
                {
                    onClickEvent();
                }
            });
        }
    }
}
