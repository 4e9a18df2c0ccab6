using UnityEngine;

/// <summary>
/// MonoBehaviour 单例，不自动创建：Instance 是场景里已有的那个 T(子类在 Awake 里取一次 Instance 即登记自己)；没有时为 null
/// </summary>
public class U3dNoSingleton<T> : MonoBehaviour where T : MonoBehaviour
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
            return _instance;
        }
    }
}
