/*
 * Builds a score preview UI from code under this GameObject. getOrNewChild supplies the
 * InforPanel, ChordPanel and RhythmPanel containers, and setChordData and setRhythmData rebuild
 * their children. Both keep lists whose positions are the indexes that selectChordArr and
 * selectRhythmArr later highlight. Each rebuild clears its list, so a highlight call must come
 * after the matching set call.
 */
using System.Collections.Generic;
using CSimpleJSON;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 曲谱预览面板：曲谱信息(调、速度、变调夹，InforPanel)、本曲用到的和弦图(ChordPanel，每个和弦一个 ChordNodeItem)、
    /// 节奏型(RhythmPanel，每个节奏型一个节点)；selectChordArr/selectRhythmArr 高亮指定序号，传 null 取消高亮
    /// </summary>
    public class ScorePreviewPanel : MonoBehaviour
    {
        /// <summary>
        /// 曲谱信息
        /// </summary>
        public class ScoreInfor
        {
            public string keyName;
            public int tempo;
            public int capo;
        }

        /// <summary>
        /// The same colour is passed to every highlighted chord item.
        /// </summary>
        private static readonly Color highlightColor = new Color(0.62f, 0.26f, 0.93f, 1f);

        /// <summary>
        /// Item i is built from chordNodeInforArr[i]; selectChordArr indexes into this list, and
        /// _rhythmNodeList does the same for rhythm nodes.
        /// </summary>
        private readonly List<ChordNodeItem> _chordItemList = new List<ChordNodeItem>();
        private readonly List<GameObject> _rhythmNodeList = new List<GameObject>();

        public void setData(ScoreInfor scoreInfor, ChordNodeInfor[] chordNodeInforArr, JSONArray rsNodeDataArr)
        {
            // setData always shows the info panel; to hide it, call setInforData with false
            // afterwards.
            setInforData(scoreInfor, true);
            setChordData(chordNodeInforArr);
            setRhythmData(rsNodeDataArr);
        }

        public void setInforData(ScoreInfor scoreInfor, bool isShow)
        {
            GameObject panel = PanelExtends.getOrNewChild(gameObject, "InforPanel");
            panel.SetActive(isShow);
            // The texts are written even when the panel is hidden, so scoreInfor must not be null
            // either way.
            SetText(panel, "keyText", scoreInfor.keyName);
            SetText(panel, "tempoText", scoreInfor.tempo.ToString());
            SetText(panel, "capoText", scoreInfor.capo.ToString());
        }

        /// <summary>
        /// 重建和弦图列表，chordNodeInforArr 为 null 时清空
        /// </summary>
        public void setChordData(ChordNodeInfor[] chordNodeInforArr)
        {
            GameObject panel = PanelExtends.getOrNewChild(gameObject, "ChordPanel");
            // Children are removed and the list is cleared together, so list positions keep
            // matching the array indexes.
            panel.removeAllChildren();
            _chordItemList.Clear();
            if (chordNodeInforArr == null)
            {
                return;
            }
            for (int i = 0; i < chordNodeInforArr.Length; i++)
            {
                GameObject node = new GameObject("ChordNodeItem" + i, typeof(RectTransform));
                // false makes the node keep its local layout values instead of its world position,
                // so it sits inside the panel's layout.
                node.transform.SetParent(panel.transform, false);
                ChordNodeItem item = node.AddComponent<ChordNodeItem>();
                item.setChordData(chordNodeInforArr[i]);
                _chordItemList.Add(item);
            }
        }

        /// <summary>
        /// 重建节奏型列表，每个节点显示它的数据
        /// </summary>
        public void setRhythmData(JSONArray rsNodeDataArr)
        {
            GameObject panel = PanelExtends.getOrNewChild(gameObject, "RhythmPanel");
            panel.removeAllChildren();
            _rhythmNodeList.Clear();
            if (rsNodeDataArr == null)
            {
                return;
            }
            for (int i = 0; i < rsNodeDataArr.Count; i++)
            {
                GameObject node = new GameObject("RhythmNode" + i, typeof(RectTransform));
                node.transform.SetParent(panel.transform, false);
                // Shows the element's JSON serialization, not a chosen field.
                SetText(node, "Text", rsNodeDataArr[i].ToString());
                _rhythmNodeList.Add(node);
            }
        }

        public void selectChordArr(int[] indexArr)
        {
            for (int i = 0; i < _chordItemList.Count; i++)
            {
                // Example: indexArr {0, 2} with three chords highlights items 0 and 2 and clears
                // item 1. Indexes with no item are ignored, and null clears all.
                _chordItemList[i].showHightlight(IsSelect(indexArr, i), highlightColor);
            }
        }

        public void selectRhythmArr(int[] indexArr)
        {
            for (int i = 0; i < _rhythmNodeList.Count; i++)
            {
                // The Highlight child is created on first use if the node has none.
                PanelExtends.getOrNewChild(_rhythmNodeList[i], "Highlight").SetActive(IsSelect(indexArr, i));
            }
        }

        private static bool IsSelect(int[] indexArr, int index)
        {
            return indexArr != null && System.Array.IndexOf(indexArr, index) >= 0;
        }

        private static void SetText(GameObject parent, string name, string text)
        {
            GameObject go = PanelExtends.getOrNewChild(parent, name);
            Text t = go.GetComponent<Text>();
            // A child that already exists may already carry a Text; a new child gets one added.
            if (t == null)
            {
                t = go.AddComponent<Text>();
            }
            t.text = text;
        }
    }
}
