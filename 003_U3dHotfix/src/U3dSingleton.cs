/*
 * Lazily resolves one static instance per T. A null or destroyed cached object triggers a scene
 * search, and only when none is found is a new GameObject named after T created.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour 单例：Instance 第一次访问(或原物体已销毁)时先找场景里已有的 T，没有再建一个同名物体挂上 T
/// </summary>
public class U3dSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            if (_instance == null)
            {
                var go = new GameObject(typeof(T).Name);
                // Only objects created here survive scene loads.
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}
