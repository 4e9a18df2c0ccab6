namespace U3dUtils
{
    /// <summary>
    /// 常驻的 MonoBehaviour：给不是 MonoBehaviour 的代码开协程 CMono.mono.StartCoroutine(...)
    /// </summary>
    public class CMono : U3dSingleton<CMono>
    {
        public static CMono mono
        {
            get { return Instance; }
        }
    }
}
