namespace com.immusician.common
{
    /// <summary>
    /// MonoBehaviour 单例，即 U3dSingleton（同一个实例表）
    /// </summary>
    public class UnitySingleton<T> : U3dSingleton<T> where T : UnityEngine.MonoBehaviour
    {
    }
}
