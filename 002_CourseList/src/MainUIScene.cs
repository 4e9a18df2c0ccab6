/*
 * Holds the main UI root, defaulting to its own game object when none is assigned.
 */
using UnityEngine;

/// <summary>
/// 主界面场景：自己的根物体(UIBase 建界面层时建)，uiRoot 即主界面的界面根
/// </summary>
public class MainUIScene : U3dNoSingleton<MainUIScene>
{
    public GameObject uiRoot;

    void Awake()
    {
        if (uiRoot == null)
        {
            uiRoot = gameObject;
        }
    }
}
