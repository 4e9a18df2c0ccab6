namespace U3dGame
{
    /// <summary>
    /// 配置数据(PartCfg)的标记：IPartManage 按它区分配置类型和组件数据类型
    /// </summary>
    public interface IPartCfg
    {
    }
}
