/*
 * Scans the project's ResourcesAB assets when the editor loads and builds the shared
 * GlobalAssetsUtils.onlyPath_globalObjDic. Init loads the build rules and collects file info for
 * the assets that pass the ignore and suffix rules. It registers a GlobalObj for each file and for
 * its sub-items, then sorts them by orderId. Next it gives every CTypeAsset a unique strId and
 * saves the result. Unless Init is forced, it returns early once the table holds entries.
 * GetSprite keeps its own cache of loaded sprites.
 */
using ABFileTool;
using System.Collections.Generic;
using System.Linq;
using U3dGame;
using U3dUtils;
using UnityEditor;
using UnityEngine;
using U3dUtils_Editor;
using CSUtils;

namespace Editor_U3dUtils
{
    /// <summary>
    /// 全球资源保存 资源工具...进行全球文件的扫描
    /// （资源，资源bytes，程序脚本，图片，预制体，excel文本文件，AssetBundles自动生成的txt文件）
    /// </summary>
    /// 
    [InitializeOnLoad]
    public static class Editor_GlobalAssetsUtils
    {
        //全球显示精灵图 -- key 精灵路径 
        public static Dictionary<CInt4, Sprite> onlyPath_spriteDic = new Dictionary<CInt4, Sprite>();




        /**
         *  strId是 Loader 标记
         *  key：strId
         *  value：CTypeAsset对象
         */
        public static Dictionary<string, CTypeAsset> strId_objDic = new Dictionary<string, CTypeAsset>();


        /// <summary>
        /// Keyed by lower-cased asset path with forward slashes. Init_FindAddAssetToFileList
        /// refills it on every full Init.
        /// </summary>
        public static Dictionary<string, ABFileTool.CFileInfo> assetsPath_fileInfoDic = new Dictionary<string, ABFileTool.CFileInfo>();





        /// <summary>
        /// Calls Init(false), so this menu item only rebuilds when the global object table is
        /// empty.
        /// </summary>
        [MenuItem("U3dCore/TxtData/GlobalAssets/生成.StreamingAssets.._assetArr.txt")]
        static void GenStreamingAssetsAssetArr()
        {
            Init(false);
        }

        /**
         * \brief  构造函数
         */
        static Editor_GlobalAssetsUtils()
        {
            // Because of [InitializeOnLoad], Unity runs this static constructor when the editor
            // loads scripts, so the table is filled without any menu action.
            Init(false);
        }

        /// <summary>
        /// Returns at once if the table already has entries and isForceRefresh is false. Otherwise
        /// it clears and rebuilds the file list, the sprite cache, the global object table and the
        /// strId table.
        /// </summary>
        public static void Init(bool isForceRefresh)
        {
            //已经读取了.....强制重新加载加载
            if (GlobalAssetsUtils.onlyPath_globalObjDic.Count > 0 && !isForceRefresh)
                return;

            //设置规则
            var buildCfg = new ABBuildCfg();
            // The build rules are loaded before scanning because the ignore folders and the suffix
            // list come from them.
            buildCfg.LoadData(null);

            //数据加载
            assetsPath_fileInfoDic.Clear();
            Init_FindAddAssetToFileList(assetsPath_fileInfoDic, buildCfg, false);


            onlyPath_spriteDic.Clear();

            GlobalAssetsUtils.onlyPath_globalObjDic.Clear();
            Init_LoadTypeOnlyPathDic(assetsPath_fileInfoDic, GlobalAssetsUtils.onlyPath_globalObjDic);
            // When the scan finds nothing, Init returns before sorting, assigning strIds and
            // saving. strId_objDic therefore keeps whatever it held before.
            if (GlobalAssetsUtils.onlyPath_globalObjDic.Count == 0)
            {
                Debug.Log("错误......type_onlyPath_GlobalObjDic.Count == 0..");
                return;
            }

            //排个序
            GlobalAssetsUtils.onlyPath_globalObjDic = GlobalAssetsUtils.onlyPath_globalObjDic.OrderBy(n => n.Key.orderId).ToDictionary(n => n.Key, n => n.Value);
            strId_objDic.Clear();
            // Runs after the sort, so duplicate strIds are renumbered in orderId order.
            Init_LoadStrId(GlobalAssetsUtils.onlyPath_globalObjDic, strId_objDic);

            //保存到对应位置去
            GlobalAssetsUtils.SaveData(GlobalAssetsUtils.onlyPath_globalObjDic);
        }


        /// <summary>
        /// 从各大文件路径获取关联的文件
        /// </summary>
        /// <param name="assetsPath_fileInfoDic"></param>
        private static void Init_FindAddAssetToFileList(Dictionary<string, ABFileTool.CFileInfo> assetsPath_fileInfoDic, ABBuildCfg buildCfg, bool isTopDir = true, string _midPath = "")
        {
            // The marker and every asset path are lower-cased, so the ResourcesAB test does not
            // depend on letter case.
            var _resourcesAbDir = "/ResourcesAB/".ToLower();
            //找出所有Asset下面的项
            var assetDirs = AssetDatabase.GetAllAssetPaths();
            // A path is kept only if it lies under /resourcesab/, contains none of the ignored
            // folders, and matches one of the configured suffixes. If the same path appears again,
            // its file info overwrites the earlier entry.
            for (int i = 0; i < assetDirs.Length; i++)
            {
                //文件路径
                var _assetsPath = assetDirs[i].Replace("\\", "/").ToLower();

                //管理的路径
                if (!_assetsPath.Contains(_resourcesAbDir))
                    continue;

                //忽略.................忽略的文件夹..剔除资源bundle打包文件
                if (_assetsPath.IsMatching(buildCfg.abBuildIgnoreDirArr, EMatchingType.Contains))
                    continue;

                //去除关联依赖文件...
                if (!_assetsPath.IsMatching(buildCfg.abBuildAssetSuffixArr))
                    continue;

                //获取路径信息
                assetsPath_fileInfoDic[_assetsPath] = Editor_ABFileTool.NewFileInfo(_assetsPath);
            }
        }


        /// <summary>
        /// 整合类型类型Id与实际对象的联系信息
        /// </summary>
        /// <param name="onlyPath_globalObjDic"></param>
        private static void Init_LoadTypeOnlyPathDic(Dictionary<string, ABFileTool.CFileInfo> assetsPath_fileInfoDic, Dictionary<CInt4, U3dUtils.GlobalObj> onlyPath_globalObjDic)
        {
            //扫描路径和子路径...父路径
            foreach (var item in assetsPath_fileInfoDic.Values)
            {
                //父路径
                AddGlobalObj(item.onlyPath, item.assetsPath, item.fileType, item.originName, false, item, onlyPath_globalObjDic);

                //子路径
                //子资源路径 Unitypackage类型
                if (item.onlyPath_originSubNameDic != null && item.onlyPath_originSubNameDic.Count > 1)
                {
                    // Sub-entries are registered only when a file has more than one. A file with
                    // exactly one sub-entry is registered only under its own onlyPath.
                    foreach (var onlyPath_name in item.onlyPath_originSubNameDic)
                    {
                        // Each sub-entry gets its own onlyPath key and type SubItem, but shares
                        // the parent's asset path and file info.
                        AddGlobalObj(onlyPath_name.Key, item.assetsPath, EAssetType.SubItem, onlyPath_name.Value, true, item, onlyPath_globalObjDic);
                    }
                }
            }
        }

        /// <summary>
        /// 整合类型类型Id与实际对象的联系信息
        /// </summary>
        /// <param name="onlyPath_globalObjDic"></param>
        private static void Init_LoadStrId(Dictionary<CInt4, U3dUtils.GlobalObj> onlyPath_globalObjDic, Dictionary<string, CTypeAsset> strId_objDic)
        {
            if (onlyPath_globalObjDic.Count == 0)
            {
                Debug.Log("错误......allArtPathDic...cGameObjectType==null..");
                return;
            }


            var _gloObjArr = onlyPath_globalObjDic.Values.ToArray();

            // Counts how many assets share each head id, meaning the part of the strId before the
            // first '%'.
            var strId_arrTypesDic = new Dictionary<string, List<CTypeAsset>>();
            //按加载类型对象不同
            for (int i = 0; i < _gloObjArr.Length; i++)
            {
                //加载器对象
                var assetArr = _gloObjArr[i].type_assetDic.Values.ToArray();

                //加载类型下的不同类型的资源
                for (int j = 0; j < assetArr.Length; j++)
                {
                    var _cTypeAsset = assetArr[j];

                    var _strId = _cTypeAsset.strId;
                    var _strHeadId = _strId;
                    var _indexId = _strId.IndexOf("%");
                    // A '%' at index 0 is not treated as a separator, so such a strId is its own
                    // head.
                    if (_indexId > 0) _strHeadId = _strId.Substring(0, _indexId);


                    if (strId_arrTypesDic.ContainsKey(_strHeadId))
                    {
                        // Duplicate heads are numbered from the list count before the add. If
                        // "abc" is seen once, the second becomes "abc%2" and the third "abc%3".
                        // The first keeps its original strId.
                        _strId = string.Format("{0}%{1}", _strHeadId, strId_arrTypesDic[_strHeadId].Count + 1);
                        _cTypeAsset.SetStrId(_strId); //重新设置id
                    }
                    else
                    {
                        strId_arrTypesDic[_strHeadId] = new List<CTypeAsset>();
                    }
                    strId_arrTypesDic[_strHeadId].Add(_cTypeAsset);

                    //strId_objDic整合
                    strId_objDic[_strId] = _cTypeAsset;
                }
            }
        }


        //获取图集
        public static Sprite GetSprite(string assetsPath, CInt4 onlyPath)
        {
            //Sprie比较耗时.所以读取一次之后保存起来.
            if (!onlyPath_spriteDic.ContainsKey(onlyPath))
            {
                // On a cache miss, every sprite at assetsPath is loaded into the cache, not only
                // the one requested.
                Editor_U3dAssetsUtls.LoadAllSprite(assetsPath, null, null, onlyPath_spriteDic);

            }

            if (onlyPath_spriteDic.ContainsKey(onlyPath))
                return onlyPath_spriteDic[onlyPath];

            // Reached when even the load did not produce the key. Because nothing is cached for
            // that key, each later request for it loads again.
            return null;
        }

        private static void AddGlobalObj(CInt4 onlyPath, string assetsPath, EAssetType type, string name, bool isSubObj, ABFileTool.CFileInfo fileInfo, Dictionary<CInt4, U3dUtils.GlobalObj> onlyPath_globalObjDic)
        {
            // Entries whose onlyPath is null are skipped before any lookup.
            if (onlyPath.isNull()) return;
            // Fetches the GlobalObj for onlyPath from the dictionary passed in and adds this
            // asset's type, path, name and sub-item flag to it through CheckAdd.
            GlobalObj.GetObj(onlyPath_globalObjDic, onlyPath, true).CheckAdd(type, assetsPath, name, isSubObj, fileInfo);
        }
    }
}
