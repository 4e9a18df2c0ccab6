namespace U3dUtils
{
    public static class U3dFile
    {
        /// <summary>
        /// 本地测试服务器(放测试课程数据的地址)，同 APIRequest 的 baseUrl
        /// </summary>
        public static string localTestServerDir
        {
            get { return APIRequest.m_baseUrl; }
        }
    }
}
