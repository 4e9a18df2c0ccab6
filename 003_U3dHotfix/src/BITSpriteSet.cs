/*
 * Keeps one instance of the sprite prefab and moves it under whichever UI parent needs it, loading
 * it from prefabPath the first time or again after it was destroyed.
 */
using U3dComm;
using UnityEngine;

/// <summary>
/// 分支时间轴用的精灵图集节点：预制体里挂着时间轴界面要用的图，setOnParent 把它挂到当前界面下
/// </summary>
public class BITSpriteSet
{
    private const string _tag = "BITSpriteSet";
    private const string prefabPath = "Prefabs/BIT/BITSpriteSet.prefab";

    private GameObject spriteSetObj;

    /// <summary>
    /// 挂到 parent 下(隐藏，只用来带着图)；原来的父节点销毁了就重新加载
    /// </summary>
    public void setOnParent(GameObject parent)
    {
        // A destroyed GameObject compares equal to null, so the prefab is loaded again when an
        // earlier parent took the instance down with it.
        if (spriteSetObj == null)
        {
            spriteSetObj = MainAssetsManager.LoadGo(prefabPath, parent.transform, false);
            return;
        }
        spriteSetObj.transform.SetParent(parent.transform, false);
    }
}
