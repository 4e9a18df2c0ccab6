/*
 * Shows an enlarged chord diagram. ShowChord activates the panel, finds or creates the
 * ChordNodeItem child and hands it the chord, then makes clicks on closeBtn or bg deactivate the
 * panel. Any missing child is created as an empty RectTransform node.
 */
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 和弦大图弹窗：点谱上的和弦时显示这个和弦的和弦图(子节点 ChordNodeItem)，点关闭按钮(closeBtn)或背景(bg)隐藏
/// </summary>
public class ChordAlertPanel : MonoBehaviour
{
    public void ShowChord(ChordNodeInfor infor)
    {
        gameObject.SetActive(true);
        GameObject chordNode = GetChild("ChordNodeItem");
        ChordNodeItem item = chordNode.GetComponent<ChordNodeItem>();
        if (item == null)
        {
            item = chordNode.AddComponent<ChordNodeItem>();
        }
        item.setChordData(infor);

        SetHideButton("closeBtn");
        SetHideButton("bg");
    }

    private void SetHideButton(string name)
    {
        GameObject go = GetChild(name);
        Button btn = go.GetComponent<Button>();
        if (btn == null)
        {
            btn = go.AddComponent<Button>();
        }
        // Clearing first stops listeners from piling up when ShowChord is called again.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => gameObject.SetActive(false));
    }

    private GameObject GetChild(string name)
    {
        GameObject child = gameObject.getChildByName(name);
        if (child == null)
        {
            child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(transform, false);
        }
        return child;
    }
}
