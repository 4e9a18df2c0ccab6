namespace U3dUtils
{
    /// <summary>
    /// PanelManager.ShowToast 的提示类型：加载中 / 居中文字
    /// </summary>
    public enum ETootType
    {
        Loading,
        Middle,
    }
}
