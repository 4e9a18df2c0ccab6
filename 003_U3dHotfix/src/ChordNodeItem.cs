/*
 * Builds a chord diagram out of child UI nodes. configUI lets a caller change the public style
 * fields and sizes the node. setChordData then rebuilds the name label, the board, the fret
 * number, the dots and the O/X marks from a ChordNodeInfor. CalcBaseFret picks the first fret
 * shown, and GetDotPos turns each string and relative fret row into a board position for the
 * chosen direction. The dots it creates are remembered, so the outline, highlight and result
 * colouring can be changed later without redrawing.
 */
using System;
using System.Collections.Generic;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 和弦图节点：和弦名(ChordName)、指板背景(ChordBgNode)、每根弦的按弦点(ChordFingerNode/点)、空弦弃弦标记(ChordOOXXNode)、
/// 起始品号(BaseFret，从 1 品画时隐藏)、外框(OutLine)、高亮(Highlight)
/// 样式字段由 configUI 的回调设置，setChordData 按样式画出和弦
/// </summary>
public class ChordNodeItem : MonoBehaviour
{
    /// <summary>
    /// 和弦图方向：横向(弦横放) 或 竖向(弦竖放)，名字不同但只有这两种画法
    /// </summary>
    public enum ChordDirection
    {
        /// <summary>
        /// Names with equal values are aliases, so a comparison against horizontal also matches
        /// CHORD_HORIZONTAL, and up2down is the same value as VERTICAL.
        /// </summary>
        horizontal = 0,
        CHORD_HORIZONTAL = 0,
        up2down = 1,
        VERTICAL = 1,
    }

    //---------- 样式 ----------
    public ChordDirection CHORD_DIRECTION = ChordDirection.VERTICAL;
    public Vector2 CHORD_SIZE = new Vector2(188f, 230f);
    public bool SHOW_CHORD_NAME = true;
    public bool SHOW_FINGER_NUM = true;
    public bool SHOW_TONE_NAME = true;
    public bool SHOW_CHORD_NAME_ONLY = false;
    public int CHORD_NAME_FONT_SIZE = 34;
    public TextAnchor CHORD_NAME_ANCHOR = TextAnchor.MiddleCenter;
    /// <summary>
    /// The four margins are subtracted from CHORD_SIZE to size the board; with the defaults the
    /// board is 188-32-32 = 124 wide and 230-70-36 = 124 high.
    /// </summary>
    public float BORDER_MARGIN_LEFT = 32;
    public float BORDER_MARGIN_RIGHT = 32;
    public float BORDER_MARGIN_TOP = 70;
    public float BORDER_MARGIN_BOTTOM = 36;
    public float FINGER_DOT_WIDTH = 25;
    public float OOXX_WIDTH = 15;
    public int TONE_NAME_SIZE = 10;
    public Color BORDER_COLOR = Color.black;
    public Color BORDER_BG_COLOR = Color.white;
    public Color CHORD_BG_COLOR = Color.white;
    public Color TEXT_COLOR = Color.black;
    public Color OOXX_COLOR = Color.black;
    public Color FINGER_COLOR = Color.black;
    public Color FINGER_TEXT_COLOR = Color.white;
    public Color OUTLINE_COLOR = Color.green;
    public Vector2 EXTEND_BUTTON_SIZE = new Vector2(30f, 30f);

    /// <summary>
    /// 和弦图一屏显示的品数
    /// </summary>
    const int showFretNum = 4;

    /// <summary>
    /// Stays null until setChordData runs; getFretArr reads it.
    /// </summary>
    private ChordNodeInfor _infor;
    private int _baseFret = 1;
    /// <summary>
    /// Holds the dots made by the last setChordData so ShowChordColorStute can recolour them; open
    /// and muted marks are not in it.
    /// </summary>
    private readonly List<GameObject> _fingerDotList = new List<GameObject>();

    /// <summary>
    /// 设置样式：回调里改本节点的样式字段，之后的 setChordData 按新样式画
    /// </summary>
    public void configUI(Action<ChordNodeItem> onConfig)
    {
        if (onConfig != null)
        {
            onConfig(this);
        }
        // Only here is the node itself resized; setChordData sizes the board from CHORD_SIZE but
        // leaves the node alone, so call configUI first for a new size to show.
        gameObject.setContentSize(CHORD_SIZE);
    }

    /// <summary>
    /// 设置和弦数据并画出：和弦名、按弦点、空弦(O)弃弦(X)标记
    /// </summary>
    public void setChordData(ChordNodeInfor infor)
    {
        _infor = infor;
        // The base fret must be known before any dot is placed, because dot rows are offsets from
        // it.
        _baseFret = CalcBaseFret(infor);

        Text nameText = GetText("ChordName");
        nameText.text = infor.name;
        nameText.fontSize = CHORD_NAME_FONT_SIZE;
        nameText.alignment = CHORD_NAME_ANCHOR;
        nameText.color = TEXT_COLOR;
        nameText.gameObject.SetActive(SHOW_CHORD_NAME);

        GameObject bgNode = PanelExtends.getOrNewChild(gameObject, "ChordBgNode");
        bgNode.SetActive(!SHOW_CHORD_NAME_ONLY);
        bgNode.setContentSize(new Vector2(CHORD_SIZE.x - BORDER_MARGIN_LEFT - BORDER_MARGIN_RIGHT, CHORD_SIZE.y - BORDER_MARGIN_TOP - BORDER_MARGIN_BOTTOM));
        bgNode.setColor(BORDER_BG_COLOR);

        Text baseFretText = GetText("BaseFret");
        baseFretText.text = _baseFret.ToString();
        baseFretText.color = TEXT_COLOR;
        // The fret number label only appears when the diagram does not start at fret 1.
        baseFretText.gameObject.SetActive(_baseFret > 1 && !SHOW_CHORD_NAME_ONLY);

        GameObject fingerNode = PanelExtends.getOrNewChild(gameObject, "ChordFingerNode");
        GameObject ooxxNode = PanelExtends.getOrNewChild(gameObject, "ChordOOXXNode");
        fingerNode.SetActive(!SHOW_CHORD_NAME_ONLY);
        ooxxNode.SetActive(!SHOW_CHORD_NAME_ONLY);
        // Old marks and dots are destroyed on every call; Unity runs Destroy at the end of the
        // frame, so they still count as children until then.
        fingerNode.removeAllChildren();
        ooxxNode.removeAllChildren();
        _fingerDotList.Clear();

        // A null fret array draws no strings. The string count comes from the fret array, and a
        // shorter finger array leaves the remaining strings without a finger number.
        int[] fretArr = infor.fretArr ?? new int[0];
        int stringNum = fretArr.Length;
        Vector2 boardSize = bgNode.getContentSize();
        for (int i = 0; i < stringNum; i++)
        {
            int fret = fretArr[i];
            int finger = (infor.fingerArr != null && i < infor.fingerArr.Length) ? infor.fingerArr[i] : 0;
            // Fret 0 gives an O mark and any negative fret gives an X, both on row 0 outside the
            // board.
            if (fret <= 0)
            {
                //空弦 O，弃弦 X
                GameObject mark = PanelExtends.newChild(ooxxNode, fret == 0 ? "O" : "X");
                mark.setContentSize(new Vector2(OOXX_WIDTH, OOXX_WIDTH));
                mark.setPosition(GetDotPos(i, 0, stringNum, boardSize));
                Text markText = mark.AddComponent<Text>();
                markText.text = mark.name;
                markText.color = OOXX_COLOR;
                continue;
            }
            GameObject dot = PanelExtends.newChild(fingerNode, "finger" + i);
            dot.setContentSize(new Vector2(FINGER_DOT_WIDTH, FINGER_DOT_WIDTH));
            // The row is the fret relative to the base: with base 5, fret 7 lands on row 3.
            dot.setPosition(GetDotPos(i, fret - _baseFret + 1, stringNum, boardSize));
            dot.AddComponent<Image>().color = FINGER_COLOR;
            if (SHOW_FINGER_NUM && finger > 0)
            {
                Text fingerText = PanelExtends.newChild(dot, "Text").AddComponent<Text>();
                fingerText.text = finger.ToString();
                fingerText.fontSize = TONE_NAME_SIZE;
                fingerText.color = FINGER_TEXT_COLOR;
            }
            _fingerDotList.Add(dot);
        }
    }

    /// <summary>
    /// 起始品：和弦要的品都在前 4 品内从 1 品画，否则从按到的最低品画
    /// </summary>
    private static int CalcBaseFret(ChordNodeInfor infor)
    {
        // Example: frets {0,3,2,0,1,0} with no given base give a max of 3, below 1+4, so drawing
        // starts at fret 1. Frets {5,7,7,6,5,5} give a max of 7, which is at least 5, so the base
        // becomes the lowest pressed fret, 5. With no pressed fret, maxFret stays 0 and the start
        // fret is kept.
        int baseFret = infor.baseFret > 0 ? infor.baseFret : 1;
        if (infor.fretArr == null)
        {
            return baseFret;
        }
        int minFret = int.MaxValue;
        int maxFret = 0;
        for (int i = 0; i < infor.fretArr.Length; i++)
        {
            int fret = infor.fretArr[i];
            if (fret > 0)
            {
                minFret = Math.Min(minFret, fret);
                maxFret = Math.Max(maxFret, fret);
            }
        }
        if (maxFret >= baseFret + showFretNum)
        {
            baseFret = minFret;
        }
        return baseFret;
    }

    /// <summary>
    /// 弦 stringIndex(0 是 1 弦)第 fretRow 品(0 是品格上方的标记行)在指板上的位置
    /// </summary>
    private Vector2 GetDotPos(int stringIndex, int fretRow, int stringNum, Vector2 boardSize)
    {
        // Strings are spread evenly. With 6 strings the step is 1/5, so on the default 124-wide
        // vertical board string 0 sits at x 124 and string 5 at x 0; a single string gets step 0.
        float stringStep = stringNum > 1 ? 1f / (stringNum - 1) : 0;
        // Rows sit in the middle of their cell: row 2 of 4 is (2-0.5)/4 = 0.375, which is y -46.5
        // on a 124-high vertical board. Row 0 instead sits a fixed OOXX_WIDTH in pixels outside
        // the board.
        float along = fretRow == 0 ? -OOXX_WIDTH : (fretRow - 0.5f) / showFretNum;
        if (CHORD_DIRECTION == ChordDirection.horizontal)
        {
            //横向：弦从上(1 弦)往下排，品从左往右
            float x = fretRow == 0 ? along : along * boardSize.x;
            return new Vector2(x, boardSize.y * (1 - stringIndex * stringStep));
        }
        //竖向：弦从右(1 弦)往左排，品从上往下
        float y = fretRow == 0 ? -along : -along * boardSize.y;
        return new Vector2(boardSize.x * (1 - stringIndex * stringStep), y);
    }

    public int GetBaseFret()
    {
        return _baseFret;
    }

    /// <summary>
    /// 当前和弦每根弦的品(1 弦在前)，没设置和弦时为空数组
    /// </summary>
    public int[] getFretArr()
    {
        return _infor.fretArr ?? new int[0];
    }

    public void showOutLine(bool isShow)
    {
        GameObject outLine = PanelExtends.getOrNewChild(gameObject, "OutLine");
        outLine.SetActive(isShow);
        if (isShow)
        {
            outLine.setColor(OUTLINE_COLOR);
        }
    }

    public void showHightlight(bool isShow, Color color)
    {
        GameObject highlight = PanelExtends.getOrNewChild(gameObject, "Highlight");
        highlight.SetActive(isShow);
        //高亮是一张按 color 着色的图
        if (highlight.GetComponent<Graphic>() == null)
        {
            highlight.AddComponent<Image>();
        }
        // The colour is applied whether the highlight is shown or hidden, so the next show already
        // uses it.
        highlight.setColor(color);
    }

    /// <summary>
    /// 显示演奏结果：按弦点和外框用调用方先设好的 OUTLINE_COLOR(对绿错红)，isReset 恢复成样式里的颜色
    /// </summary>
    public void ShowChordColorStute(bool isRight, bool isReset)
    {
        // Only dots in _fingerDotList are recoloured, so the O/X marks keep OOXX_COLOR.
        Color color = isReset ? FINGER_COLOR : OUTLINE_COLOR;
        for (int i = 0; i < _fingerDotList.Count; i++)
        {
            _fingerDotList[i].setColor(color);
        }
        showOutLine(!isReset);
    }

    public void SetBaseFretTextAlignment(TextAnchor anchor)
    {
        GetText("BaseFret").alignment = anchor;
    }

    public void SetChordNameTextTop(float top)
    {
        // Goes through setPositionY, so the label's x is kept.
        GetText("ChordName").gameObject.setPositionY(top);
    }

    private Text GetText(string name)
    {
        // The child and its Text are created on first use, so every label exists after the first
        // lookup.
        GameObject go = PanelExtends.getOrNewChild(gameObject, name);
        Text text = go.GetComponent<Text>();
        if (text == null)
        {
            text = go.AddComponent<Text>();
        }
        return text;
    }

}
