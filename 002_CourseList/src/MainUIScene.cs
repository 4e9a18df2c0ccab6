using UnityEngine;

/// <summary>
/// 主界面场景：挂在界面根物体上(UIBase 建界面层时加上)，uiRoot 即界面根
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
