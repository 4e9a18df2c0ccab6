/*
 * Holds the bookkeeping for one asset managed by the bundle build: its id, path, original and
 * packed names, asset type, and the ids and names of its sub-assets. It also holds the build rules
 * that decide which paths are managed. ABBuildCfg.LoadData either copies another rule set or fills
 * in default lists. The lists are lowercase so they can be compared with lowercase paths.
 */
using System.Collections.Generic;
using CSUtils;
using U3dUtils;

namespace ABFileTool
{
    /// <summary>
    /// 打包管理的一个资源文件：资源Id、路径、原名/新名、资源类型，以及子资源(图集里的多个精灵)的Id和名字
    /// </summary>
    public class CFileInfo
    {
        public CInt4 onlyPath;

        /// <summary>
        /// 资源路径(小写，Assets/...)
        /// </summary>
        public string assetsPath;

        /// <summary>
        /// 资源自己的名字(大小写如原样)
        /// </summary>
        public string originName;

        /// <summary>
        /// 打包用的名字：strId_短名
        /// </summary>
        public string newName { get; set; }

        public EAssetType fileType;

        /// <summary>
        /// 子资源：Id → 原名
        /// </summary>
        public Dictionary<CInt4, string> onlyPath_originSubNameDic = new Dictionary<CInt4, string>();

        /// <summary>
        /// 子资源：原名 → 新名
        /// </summary>
        public Dictionary<string, string> originSubName_newSubNameDic = new Dictionary<string, string>();

        public override string ToString()
        {
            return onlyPath + "  " + assetsPath;
        }
    }

    /// <summary>
    /// 资源打包规则：忽略的目录、要管理的资源后缀(都小写，与小写路径比较)
    /// </summary>
    public class ABBuildCfg
    {
        public string[] abBuildIgnoreDirArr = new string[0];

        public string[] abBuildAssetSuffixArr = new string[0];

        /// <summary>
        /// data：另一份规则(复制它)；null 用默认规则
        /// </summary>
        public void LoadData(object data)
        {
            var other = data as ABBuildCfg;
            if (other != null)
            {
                // Clone gives this config its own arrays, so later edits to either config do not
                // change the other.
                abBuildIgnoreDirArr = (string[])other.abBuildIgnoreDirArr.Clone();
                abBuildAssetSuffixArr = (string[])other.abBuildAssetSuffixArr.Clone();
                return;
            }
            abBuildIgnoreDirArr = new[] { "/editor/", "/streamingassets/", "/.txtdata/" };
            abBuildAssetSuffixArr = new[] { ".prefab", ".png", ".jpg", ".asset", ".txt", ".json", ".bytes" };
        }
    }
}
