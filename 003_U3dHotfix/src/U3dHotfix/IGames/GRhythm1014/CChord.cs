/*
 * Builds one chord diagram under a given root node from a ChordRender. It draws either the chord
 * name alone, or a fret grid with finger dots, open and muted marks, an optional string-number
 * row, the starting fret number and the name above. initChordNode must run first, because it
 * caches isNullChord and the display mode that drawChordNode and its helpers read. Every visual
 * piece is cloned from spriteNode under a pool name such as "dottedNode" or "noteNumNode-3" and
 * added as a child of gameObject. Positions come from spaceHeight, insideOffect and the shared
 * chordTableWidth. Colours come from the shared static fingerColor, except for finger-tinted dots.
 */
using com.jaltavex.BGT.structs;
using UnityEngine;
using UnityEngine.UI;
using CSUtils;
using com.jaltavex.common;
using U3dUtils;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class CChord
    {
        /// <summary>
        /// 和弦图总节点
        /// </summary>
        public GameObject gameObject;
        
        /// <summary>
        /// 和弦
        /// </summary>
        public ChordRender chordRender;


        /// <summary>
        /// 当前和弦索引
        /// </summary>
        public int chordRenderIndex;
        public int beatRenderIndex;


        /// <summary>
        /// 当前弦数量
        /// </summary>
        public int curStringNum;

        /// <summary>
        /// 空白区域高度
        /// </summary>
        public float spaceHeight;


        /// <summary>
        /// 和弦桌面宽度
        /// </summary>
        public static float chordTableWidth = 80;

        /// <summary>
        /// True 是否为空和弦   空为No chord
        /// </summary>
        public bool isNullChord { get; private set; }

        /// <summary>
        /// 和弦图中间偏移
        /// </summary>
        public Vector2 insideOffect = new Vector2(0, 40);

        /// <summary>
        /// When true, the row of string numbers under the grid is skipped; createChordNode always
        /// sets it to true.
        /// </summary>
        public bool scaleSizeFlag;
        /// <summary>
        /// Source of grid sprites looked up by name, such as "6x5", when a grid size has no pool of
        /// its own.
        /// </summary>
        public CCStaveSpriteSet spriteSet;
        /// <summary>
        /// Template whose clone calls supply every node this class adds.
        /// </summary>
        public GameObject spriteNode;

        /// <summary>
        /// 弦名称颜色(和弦, 和弦文字，弃弦，table四线和五线表）
        /// </summary>
        public static Color fingerColor = Color.white;

        //指法颜色
        Color32[] fingerColorArr = new Color32[] {
                new Color32(78,87,145,255),//4 食指
                new Color32(154,42,186,255),//3 中指
                new Color32(0,198,255,255),//2 无名指
                new Color32(206,116,36,255),//1 小指
                new Color32(217,73,144,255)//1 小指
            };

        /// <summary>
        /// Cached by initChordNode. Name shows only the label, Direction picks numbered dot
        /// sprites, and eShowFinger uses the plain dot tinted by finger.
        /// </summary>
        private EChordShowType showChordType;

        public void initChordNode(Transform rootRt, float cursorOffsetX, EChordShowType showChordType)
        {
            this.gameObject = rootRt.gameObject;         //挂载和弦的根节点
            //posX保证了每个和弦间相对位置
            float posX = cursorOffsetX + chordRender.chordOffsetWidth;      //和弦偏移
            float posY = 0;
            this.gameObject.name = "ccNode-" + chordRenderIndex;
            // Computed once here because drawChordName reads it later to replace the label text.
            isNullChord = IsNullChord(chordRender);
            this.showChordType = showChordType;
            this.gameObject.setPivot(Vector2.zero);
        }


        /// <summary>
        /// 绘画和弦图
        /// </summary>
        /// <param name="vMode">是否为垂直模式重新绘制</param>
        public void drawChordNode(bool vMode = false)
        {
            /**
                * 显示和弦图名字，
                * 1、和弦图名，比将叠加画和弦图
                * 2、和弦拍保存在音符，和弦图为空还有有图
                * 3、chordmarkettext为null不显示
                */
            if(chordRender.markName != null)
            {
                // A null markName draws nothing at all, not even the grid. The Name mode draws
                // only the label at its larger size, and every other mode draws the grid first and
                // then a smaller label above it.
                if(showChordType == EChordShowType.Name)
                    drawChordName(chordRender.markName,true); //和弦名
                else
                {
                    layoutChordTable();     //摆放和弦图
                    drawChordName(chordRender.markName, false); //和弦名
                }
            }

            
        }


        /// <summary>
        /// 和弦弦弦数据中，判断是否为空弦
        /// </summary>
        public static bool IsNullChord(ChordRender chordRender)
        {
            // Returns true only when every entry of fretArr is 0 (open). Counting stops at the
            // first non-zero entry, so a -1 (muted) or any fretted string gives false. Example:
            // {0,0,0,0,0,0} gives true, while {0,0,2,0,0,0} stops at index 2 and gives false. A
            // null fretArr gives false, and an empty array gives true because the count 0 equals
            // the length 0.
            if(chordRender.fretArr != null)
            {
                // note 和弦都空的情况要判断，SPRING TIME 这首歌开头
                int isEmptyNum = 0;         //判断弦为0，即为空白和弦
                for(int i = 0; i < chordRender.fretArr.Length; i++)
                {
                    if(chordRender.fretArr[i] == 0)
                    {
                        isEmptyNum++;
                    }
                    else
                    {
                        break;
                    }
                }
                if(isEmptyNum == chordRender.fretArr.Length)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 摆放绘画和弦名
        /// </summary>
        private void drawChordName(string chordName, bool isOnlyName = false)
        {
            // A null name draws nothing. For a chord whose frets are all open, the label text is
            // replaced.
            if(chordName != null)
            {
                if(isNullChord == true)
                {
                    chordName = "空弦";
                }

                // The label is a TextMesh node cloned under the name of the text pool that
                // ChordCardTool._createChordNameNodePool registers.
                GameObject go = spriteNode.clone(true, "chordNameNodeMesh");
                TextMesh textMesh = go.GetComponent<TextMesh>();
                if (textMesh != null)
                {
                    textMesh.text = chordName;
                }
                textMesh.anchor = TextAnchor.LowerCenter;
                go.transform.localScale = new Vector3(10, 10, 0);
                gameObject.addChild(go);
                if (isOnlyName == true)
                {
                    // Name-only mode puts the label's lower centre at the middle of the table
                    // width, at height spaceHeight + insideOffect.y. With insideOffect (0,40) and
                    // width 80 that is x = 40, y = spaceHeight + 40. The font is smaller when
                    // BgAudio.videoIsExists.
                    Vector2 pos = new Vector2(insideOffect.x + chordTableWidth / 2, spaceHeight + insideOffect.y);
                    go.setPosition(pos);
                    textMesh.fontSize = BgAudio.videoIsExists ? 40 : 52;
                }
                else
                {
                    // With a grid, the label goes chordTableWidth + 10 higher, for example
                    // spaceHeight + 130 with insideOffect.y 40 and width 80, and uses the smaller
                    // 20/30 font.
                    Vector2 pos = new Vector2(insideOffect.x + chordTableWidth / 2, spaceHeight  + insideOffect.y + chordTableWidth + 10);
                    go.setPosition(pos);
                    textMesh.fontSize = BgAudio.videoIsExists ? 20 : 30;
                }

                // The colour is set on every use, so a pooled node's earlier colour does not carry
                // over.
                textMesh.color = fingerColor;//和弦文字颜色
            }
        }

        /// <summary>
        /// 绘画和弦图
        /// </summary>
        private void layoutChordTable()
        {

            // A null fretArr draws nothing here, not even the grid.
            if(chordRender.fretArr != null)
            {
                // posX and posY are the grid image's position relative to this chord's origin.
                // With insideOffect (0,40) and width 80, posX = 40 and posY = spaceHeight + 80.
                float posX = insideOffect.x + chordTableWidth / 2;           //和弦桌面x，和弦图横坐标相对父节点0坐标
                float posY = spaceHeight + insideOffect.y + chordTableWidth / 2;   //和弦桌面y，和弦图纵坐标相对父节点0坐标

                int minFret = 0;
                int maxFret = 0;
                int length = 0;
                int baseFret = -1;

                int stringNum = curStringNum;
                
                sbyte[] fretArr = chordRender.fretArr;          //弦对应没行格子
                sbyte[] fingerArr = chordRender.fingerArr;      //食指为4，中指3，小知2，大知1

                //0.计算最小、最大品位
                minFret = -1;
                maxFret = 0;

                // minFret becomes the lowest positive entry, or stays -1 if there is none; maxFret
                // is the highest entry overall. fretArr must have at least curStringNum entries.
                // Example: {-1,3,2,0,1,0} gives minFret 1 and maxFret 3.
                for(int i = 0; i < curStringNum; i++)
                {
                    if(minFret == -1 && fretArr[i] > 0)
                    {
                        minFret = fretArr[i];
                    }
                    if(fretArr[i] > 0)
                    {
                        minFret = fretArr[i] < minFret ? fretArr[i] : minFret;
                    }
                    maxFret = fretArr[i] > maxFret ? fretArr[i] : maxFret;
                }

                // The grid shows at least 3 fret rows, otherwise the span plus one. Span 3-1 = 2
                // gives 3 rows, frets 1 to 5 give 5 rows, and an all-open chord gives 0-(-1) = 1
                // and so 3 rows.
                length = maxFret - minFret;
                length = length < 3 ? 3 : length + 1;

                {
                    string ZA = curStringNum.ToString();
                    // The sprite name is strings x (rows + 1), the number of fret lines. A 3-row
                    // grid is "6x4" or "4x4" and comes from its own pool; any other size is looked
                    // up in chordTableSpriteMap, for example "6x6" for 5 rows.
                    string ZB = (length + 1).ToString();
                    string ZC = ZA + "x" + ZB;
                    GameObject imageNode;
                    if(ZB == "4")
                    {
                        imageNode = spriteNode.clone(true, "chordTable{0}x{1}"._Format(ZA, ZB));
                    }
                    else
                    {
                        imageNode = spriteNode.clone(true, "spriteNode");
                        imageNode.name = "chordTable";
                        imageNode.setSprite(spriteSet.chordTableSpriteMap[ZC]);
                    }

                    imageNode.setColor(CChord.fingerColor);

                    imageNode.setPivot(Vector2.zero);
                    imageNode.setPosition(new Vector2(posX, posY));
                    imageNode.setScaleWithSize(new Vector2(chordTableWidth, chordTableWidth));
                    gameObject.addChild(imageNode);
                }


                // Row height and half-row offset: width 80 over 3 rows gives about 26.67 and
                // 13.33.
                float tableAspectRatio = chordTableWidth / length;      //行间距
                float onePointOffect = tableAspectRatio / 2;                //根据行间距，弦居中位置偏移量
                // Column spacing between strings is 15 for six strings and 25 otherwise, scaled by
                // chordTableWidth / 72 * 0.9. That factor is exactly 1 at width 80, so the spacing
                // stays 15 or 25 units.
                float width = curStringNum == 6 ? 15 : 25;                  //实心点与horizontal列之间间距
                width = width * (chordTableWidth / 72f) * 0.9f;             //时芯点与列的间距 * 和弦图size偏移比
                float cw = (chordTableWidth / 72f);
                float yTopOffect = 1.5f;                                    //弦在和弦表上偏移，看着好一点


                // baseFret is the fret shown in the top row: the chord's own baseFret, or 1 when
                // that is 0. If the highest fret would fall past the last row, baseFret becomes
                // minFret. Example: baseFret 1 with 3 rows and maxFret 5 > 3, so the grid starts
                // at minFret.
                baseFret = chordRender.baseFret != 0 ? chordRender.baseFret : 1;               //相对弦基本位置，显示除数字
                if (maxFret > baseFret + length - 1)
                {
                    baseFret = minFret;
                }

                //1.绘制和弦指法，1-弦
                for(int i = 0; i < curStringNum; i++)
                {
                    sbyte point = fretArr[i];
                    GameObject chordPointDotImageNode = null;
                    if(point > 0)           //绘制实心点的点
                    {
                        // Counts rows down from the top; a fret equal to baseFret sits in row 0.
                        int fretMargin = point - baseFret;

                        if(showChordType == EChordShowType.Direction)
                        {
                            // Direction mode picks the sprite by finger value, relying on the
                            // pools "dottedNode1" to "dottedNode4" created by ChordCardTool.
                            chordPointDotImageNode = spriteNode.clone(true, "dottedNode" + fingerArr[i]);
                        }else if(showChordType == EChordShowType.eShowFinger)
                        {
                            chordPointDotImageNode = spriteNode.clone(true, "dottedNode");
                        }

                        // Outside Direction mode, a dot whose finger value is not -1 is tinted
                        // from fingerColorArr, indexed directly by that value. A null fingerArr or
                        // -1 falls back to fingerColor.
                        if (showChordType != EChordShowType.Direction && fingerArr != null && fingerArr[i] != -1)     //呈现模式，指法颜色
                        {
                            chordPointDotImageNode.setColor(fingerColorArr[fingerArr[i]]);
                        }
                        else                    //创作模式，白色
                        {
                            chordPointDotImageNode.setColor(CChord.fingerColor);
                        }


                        // String i sits i * width left of the grid's right edge, minus yTopOffect
                        // and one more unit for i > 0; y is the centre of row fretMargin. Example
                        // with width 80, posX 40 and posY spaceHeight + 80: string 0 at baseFret
                        // lands at x = 78.5 and y = spaceHeight + 120 - 13.33.
                        float posX1 = chordTableWidth / 2 + posX - i * width - yTopOffect;
                        if(i > 0) posX1 -= 1; else posX1 -= 0;
                        float posY1 = chordTableWidth / 2 + posY - fretMargin * tableAspectRatio - onePointOffect;
                        chordPointDotImageNode.setPivot(new Vector2(0.5f, 0.5f));
                        chordPointDotImageNode.transform.localPosition = new Vector3(posX1, posY1, -5);//显示渲染因子，层级排序

                        // Dots are scaled down further when BgAudio.videoIsExists.
                        if (BgAudio.videoIsExists)
                            chordPointDotImageNode.setScale(0.6f);
                        else
                            chordPointDotImageNode.setScale(0.8f);
                        gameObject.addChild(chordPointDotImageNode);
                    }


                    //弃弦×，空弦O
                    GameObject emptyChordLetter = null;
                    if (point <= 0) //空弦
                    {
                        // -1 draws the muted mark "chord_x". 0 or any other non-positive value
                        // draws the open mark "chord_o". Both go 7 units above the y where row 0
                        // begins, in the string's dot column.
                        emptyChordLetter = (point == -1) ? spriteNode.clone(true, "chord_x")
                        : spriteNode.clone(true, "chord_o");
                        emptyChordLetter.setColor(CChord.fingerColor);
                        float posX2 = chordTableWidth / 2 + posX - i * width - yTopOffect;
                        float posY2 = chordTableWidth / 2 + posY + 7f;      //无内容为空弦
                        emptyChordLetter.setPivot(new Vector2(0.5f, 0.5f));
                        emptyChordLetter.setPosition(new Vector2(posX2, posY2));
                        emptyChordLetter.setScale(1);
                        gameObject.addChild(emptyChordLetter);
                    }
                }

                //2.弦序号
                int[] stringArr = new int[] { 0, 1, 2, 3, 4, 5 };

                // stringArr has an entry for each of up to six strings. Entry 0 draws a dash; the
                // others draw a digit.
                if (stringArr != null && !scaleSizeFlag) //hardcode
                {
                    // Skipped whenever scaleSizeFlag is true, and createChordNode always sets it,
                    // so chords built there never show this row.
                    float ScaleT = 0.5f;
                    for(int i = 0; i < stringNum; i++)
                    {
                        int stringNumLetter = stringArr[i];
                        GameObject numberStringNode = null;
                        if(stringNumLetter > 0)
                        {
                            numberStringNode = spriteNode.clone(true, "noteNumNode-" + stringNumLetter);
                        }
                        else
                        {
                            numberStringNode = spriteNode.clone(true, "chord_-");
                        }

                        float posX3 = chordTableWidth / 2 + posX - yTopOffect - i * width;
                        // Each number sits in its string's column, one chordTableWidth below the
                        // row-0 line minus half a row, which places it under the grid.
                        float posY3 = chordTableWidth / 2 + posY - onePointOffect - chordTableWidth;
                        numberStringNode.setScale(ScaleT, ScaleT);
                        numberStringNode.setPosition(new Vector2(posX3, posY3));

                        numberStringNode.setColor(CChord.fingerColor);
                        gameObject.addChild(numberStringNode);
                    }
                }

                //3.绘画数字
                string num = baseFret.ToString();
                float Scale = 0.6f;
                // The base fret is drawn left of the grid only when it is above 1. A single digit
                // uses one sprite, and two digits use one sprite each.
                if(num.Length == 1)
                {
                    if(baseFret > 1 && num != "1")
                    {
                        GameObject g = spriteNode.clone(true, "noteNumNode-" + num);
                        Vector2 v2 = g.getSprite().rect.size;
                        g.setScale(Scale);
                        g.setColor(CChord.fingerColor);
                        // x is minus the digit's scaled sprite width, so the digit ends at the
                        // chord's origin.
                        g.setPosition(new Vector2(-v2.x * Scale, chordTableWidth / 2 + posY - 12f * Scale - 2));
                        gameObject.addChild(g);
                    }
                }
                else
                {
                    // num[1], the ones digit, is placed at minus its own scaled width, and num[0]
                    // one more scaled width further left. Example: baseFret 12 draws
                    // "noteNumNode-2" with "noteNumNode-1" to its left.
                    GameObject g1 = spriteNode.clone(true, "noteNumNode-" + num[1]);
                    GameObject g2 = spriteNode.clone(true, "noteNumNode-" + num[0]);
                    Sprite s1 = g1.getSprite();
                    Vector2 v2 = g1.getSprite().rect.size;
                    float posX2 = -v2.x * Scale;
                    g1.setScale(Scale);
                    g1.setColor(CChord.fingerColor);
                    g1.setPosition(new Vector2(posX2, chordTableWidth / 2 + posY - 12f * Scale));
                    g2.setScale(Scale);
                    g2.setColor(CChord.fingerColor);
                    g2.setPosition(new Vector2(posX2 - s1.rect.width * Scale, chordTableWidth / 2 + posY - 12f * Scale));
                    gameObject.addChild(g1);
                    gameObject.addChild(g2);
                }
            }
        }
    }
}
