using CSUtils;
using UnityEngine;

namespace M3ExcelToConfig
{
    /// <summary>
    /// Cfg表格临时缓存,Excel表格的修改变为.Cfg脚本，或,Json数据
    /// 只更改变化的内容,添加模式
    /// </summary>
    public interface ICfgBase
    {
        /// <summary>
        /// 从服务器拉取历险数据,不会覆盖本地数据,在本地数据上增量更新
        /// </summary>
        void S_LoadData(string ss, bool isAddData = false);


    }

}
