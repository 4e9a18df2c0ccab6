namespace CSAdapter
{
    /// <summary>
    /// 公共参数：V4 接口的地址(配置 APIRequest_baseUrlV4，以 / 结尾)
    /// </summary>
    public static class CommParameterAdapter
    {
        public static string getAPIBaseUrlV4()
        {
            return AppConfig.GetStr("APIRequest_baseUrlV4", "");
        }
    }
}
