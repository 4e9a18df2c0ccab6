/*
 * Sets up and drives chord-diagram drawing for one player. ResetData creates a tool, fills the
 * object pools every diagram clones from, and sets the shared chord colour. StartRhythm turns each
 * ChordRender of the player's current track into a ChordCardData added to the roll list. A card
 * calls createChordNode to build and draw one CChord on its root. The pool names registered in
 * Init are the names CChord clones by, so Init must run before any chord is drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CSUtils;
using U3dUtils;
using UI00;
using MyUI;
using com.jaltavex.common;
using com.jaltavex.BGT.structs;

namespace U3dHotfix.IGames.GRhythm1014
{
    //和弦谱工具
    public class ChordCardTool
    {
        private const string _tag = "ChordCardTool";

        internal GRhythm1014_ScoreRhythm emplayer = null;
        

        private CCStaveSpriteSet _spriteSet;                //记录和弦精灵图节点

        private GameObject spriteNode;                      //和弦精灵图

        private RenderInfor renderInfor;                    //和弦图渲染信息

        private ChordCardData[] arr;                        //和弦谱数据卡片

        /// <summary>
        /// 重置需要重绘和弦
        /// </summary>
        public static ChordCardTool ResetData(GRhythm1014_ScoreRhythm emplayer)
        {
            ChordCardTool tool = new ChordCardTool();
            tool.Init(emplayer);
            // The colour is set after Init, so the chord-name pool template takes the previous
            // fingerColor; drawChordName re-colours each label anyway. Black is used for isHexag6
            // players and white otherwise.
            CChord.fingerColor = emplayer.isHexag6 ? Color.black : Color.white;
            return tool;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init(GRhythm1014_ScoreRhythm emplayer)
        {
            this.emplayer = emplayer;

            _spriteSet = Singleton<CCStaveSpriteSet>.Instance;          //创建和弦精灵图节点父节点，用来挂载创建的图片sprite
            _spriteSet.setOnParent(emplayer.rootRt.gameObject);         //设置父节点

            spriteNode = U3dComm.MainAssetsManager.LoadGo("Prefabs/Stave/spriteNode.prefab");           //加载image节点
            // Supplies the spaceHeight copied into every chord.
            renderInfor = Singleton<RhythmUtil>.Instance.SliceRenderInfor;


            // Bare-template pools. "imageNode" matches the name CreateWithSpriteNode clones under,
            // and CChord clones "spriteNode" for grid sizes with no pool of their own.
            ObjectPool.getInstance().createPool<GameObject>("imageNode", 1200, spriteNode);
            ObjectPool.getInstance().createPool<GameObject>("spriteNode", 150, spriteNode);
            ObjectPool.getInstance().createPool<GameObject>("ccNode", 600, spriteNode);                    //和弦文字等

            // Chord names use the player's m_text font.
            _createChordNameNodePool("chordNameNodeMesh", 50, emplayer.m_text.font);                     //和弦名文字



            _createPoolWithSpriteImage("unitBarNode", 500, _spriteSet.unitBarSprite.clone(false, ""));                             //节奏谱线轨条
            _createPoolWithSpriteImage("deadNode", 250, _spriteSet.deadSprite.clone(false, ""));        //和弦图弃音
            _createPoolWithSpriteImage("dottedNode", 50, _spriteSet.dottedSprite.clone(false, ""));    //和弦图白色实心点
            _createPoolWithSpriteImage("doubleDottedNode", 50, _spriteSet.doubleDottedSprite.clone(false, ""));//和弦图双白色实心图
            _createPoolWithSpriteImage("backNode1", 500, _spriteSet.noteBackgroundSprite.clone(false, ""));    //和弦卡片


            // Finger-numbered dots, cloned in Direction mode as "dottedNode" plus the finger
            // value.
            _createPoolWithSpriteImage("dottedNode1", 30, _spriteSet.allSpriteMap["c1"].clone(false, ""));
            _createPoolWithSpriteImage("dottedNode2", 30, _spriteSet.allSpriteMap["c2"].clone(false, ""));
            _createPoolWithSpriteImage("dottedNode3", 30, _spriteSet.allSpriteMap["c3"].clone(false, ""));
            _createPoolWithSpriteImage("dottedNode4", 30, _spriteSet.allSpriteMap["c4"].clone(false, ""));

            _createPoolWithSpriteImage("chord_x", 100, _spriteSet.chordLetterSpriteMap["x"].clone(false, ""));//和弦弃弦
            _createPoolWithSpriteImage("chord_o", 150, _spriteSet.chordLetterSpriteMap["o"].clone(false, ""));//和弦空弦
            _createPoolWithSpriteImage("chord_-", 50, _spriteSet.chordLetterSpriteMap["-"].clone(false, ""));

            // Only the 6x4 and 4x4 grids (three fret rows) get pools; other sizes get their sprite
            // from chordTableSpriteMap at draw time.
            _createPoolWithSpriteImage("chordTable6x4", 50, _spriteSet.chordTableSpriteMap["6x4"].clone(false, ""));//6*4桌面图
            _createPoolWithSpriteImage("chordTable4x4", 30, _spriteSet.chordTableSpriteMap["4x4"].clone(false, ""));//4*4桌面图
            Dictionary<string, Sprite> map = _spriteSet.noteNumSpriteMap;
            // Digit sprites "noteNumNode-0" to "noteNumNode-9", used for string numbers and for
            // the base fret.
            for(int i = 0; i < 10; i++)
            {
                string name = "noteNumNode-" + i;
                Sprite spr = map[i.ToString()].clone(false, "");
                _createPoolWithSpriteImage(name, 100, spr);                 //table数字Sprite
            }
        }

        /// <summary>
        /// 开始绘画：和弦图
        /// </summary>
        public void StartRhythm()
        {
            int stringNum = emplayer.midiData.stringNum;            //弦总数
            int track = emplayer.midiData.track;

            // Only the current track's chords are shown.
            ChordRender[] chordRenderArr = emplayer.midiData.musicScoreRender.trackRenderArr[track].chordRenderArr;

            if(chordRenderArr == null || chordRenderArr.Length == 0)
            {
                CLog.E(_tag, "和弦数据==null");
                return;
            }
            arr = new ChordCardData[chordRenderArr.Length];
            for(int i = 0; i < arr.Length; i++)
            {
                ChordRender render = chordRenderArr[i];
                // Each card is placed at its chord's offset from the cursor, is 150 by 150, and
                // sits at z = -50. Example: cursorOffsetX 200 and chordOffsetWidth 340 give x =
                // 540.
                float posx = emplayer.initData.cursorOffsetX + render.chordOffsetWidth;     //x坐标
                ChordCardData data = new ChordCardData(emplayer.rhythmRollList, "m_chordCardPrefab", 150, 150);
                // No drawing happens here; CChordCard._ResetInitData draws the diagram later
                // through createChordNode.
                data._chordCardTool = this;
                data.emplayer = emplayer;
                data.index = i;
                
                data.chordRender = render;
                data.stringNum = stringNum;
                this.arr[i] = data; // 赋值
                emplayer.rhythmRollList.SetAddData(data, new Vector3(posx, 0, -50), i);

            }
        }

        /// <summary>
        /// 节点，重置，只用渲染最初始的图加载，后面替换sprite减少draw call
        /// </summary>
        private void _createPoolWithSpriteImage(string name, int num, Sprite spr)
        {
            // Builds an inactive template named name that shows spr, then registers a pool of size
            // num under that same name. Later clones by that name therefore show this sprite.
            GameObject imageNode = spriteNode.CreateWithSpriteNode(spr);
            imageNode.setSprite(spr);
            imageNode.name = name;
            imageNode.SetActive(false);
            ObjectPool.getInstance().createPool<GameObject>(imageNode.name, num, imageNode);
        }

        /// <summary>
        /// 节点，和弦的和弦文字
        /// </summary>
        private void _createChordNameNodePool(string name, int num, Font font)
        {
            // The chord-name template starts as a clone of the image template. Its SpriteRenderer
            // and UISkewImage are removed, and a MeshRenderer with a TextMesh is added, giving a
            // size-30 text node with a lower-centre anchor.
            GameObject nameNode = spriteNode.clone(true, "");       //直接用图片节点
            nameNode.name = name;
            SpriteRenderer spRender = nameNode.GetComponent<SpriteRenderer>();
            if(spRender != null)
            {
                GameObject.DestroyImmediate(spRender);
            }
            nameNode.GetComponent<UISkewImage>().destroy();
            nameNode.SetActive(false);
            nameNode.AddComponent<MeshRenderer>();
            TextMesh textMesh = nameNode.AddComponent<TextMesh>();
            textMesh.fontSize = 30;
            textMesh.font = font;       //字体
            textMesh.color = CChord.fingerColor;
            textMesh.richText = false;                             //设置为true报错
            textMesh.anchor = TextAnchor.LowerCenter;              //和弦文字对齐方式

            ObjectPool.getInstance().createPool<GameObject>(nameNode.name, num, nameNode);
        }


























        /// <summary>
        /// 和弦图节点：根据和弦数据创建和弦
        /// </summary>
        /// <param name="chordRender">和弦数据</param>
        /// <param name="stringNum">弦总数</param>
        /// <param name="root">父节点</param>
        /// <param name="cursorOffsetX">和弦图横坐标相对父节点横坐标偏移量</param>
        /// <param name="insideOffect">和弦内部偏移量</param>
        public CChord createChordNode(ChordRender chordRender, int stringNum, RectTransform root, float cursorOffsetX,
            Vector2 insideOffect)
        {
            // Copies per-chord data and shared resources into a new CChord and sets scaleSizeFlag
            // so no string-number row is drawn. It then runs initChordNode before drawChordNode,
            // because drawing reads what init sets. spaceHeight comes from the shared
            // SliceRenderInfor.
            CChord chordCard = new CChord();
            chordCard.chordRender = chordRender;
            chordCard.chordRenderIndex = chordRender.chordRenderIndex;          //用于debug调试
            chordCard.beatRenderIndex = chordRender.beatRenderIndex;
            chordCard.curStringNum = stringNum;
            chordCard.spaceHeight = renderInfor.spaceHeight;
            chordCard.insideOffect = insideOffect;

            chordCard.spriteSet = _spriteSet;               //和弦图精灵图
            chordCard.spriteNode = spriteNode;

            chordCard.scaleSizeFlag = true;                 //缩小和弦图标志
            chordCard.initChordNode(root, cursorOffsetX, emplayer.initData.showChordType);         //生成动态和弦图
            chordCard.drawChordNode(false);                     //绘制和弦图
            return chordCard;
        }
    }
}
