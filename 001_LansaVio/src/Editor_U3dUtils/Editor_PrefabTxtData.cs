/*
 * Editor maintenance commands for the per-object txtData files: reload everything, delete txtData
 * files that no loaded object owns, and rewrite every object's txtData. Each menu command first
 * calls Init(true), so its decisions rest on a fresh scan rather than on cached state.
 */
using CSUtils;
using System.IO;
using System.Linq;
using U3dUtils;
using UnityEditor;
using Editor_U3dUtils;

namespace Editor_U3dUtils
{
    /// <summary>
    /// 预制体工具.
    /// </summary>
    public class Editor_PrefabTxtData
    {
        const string _tag = "PrefabTxtDataUtils";


        [MenuItem("U3dCore/TxtData/工具/TxtData.txt..全部重新加载")]
        static void RefreshTxtData()
        {
            Editor_GlobalAssetsUtils.Init(true);
        }

        /// <summary>
        /// Has no menu item. It deletes the asset file of every global object whose asset type is
        /// TextData, and logs each file it deletes.
        /// </summary>
        static void DeleteTextDataTxtFiles()
        {
            var _gloObjArr = U3dUtils.GlobalAssetsUtils.onlyPath_globalObjDic.Values.ToArray();

            for (int i = 0; i < _gloObjArr.Length; i++)
            {
                var gloObj = _gloObjArr[i];
                if (gloObj.assetType == EAssetType.TextData)
                {
                    var txtData = gloObj.typeTxt;
                    if (System.IO.File.Exists(txtData.assetsPath))
                    {
                        CLog.E(_tag, string.Format("删除多余的txtData.txt.........{0}......{1}", i, txtData.assetsPath));
                        System.IO.File.Delete(txtData.assetsPath);
                    }
                }
            }
        }

        [MenuItem("U3dCore/TxtData/工具/删除多余的.TxtData.txt")]
        static void DeleteOrphanTxtData()
        {
            Editor_GlobalAssetsUtils.Init(true);

            // Only the top-level folders under Assets are checked for a ResourcesAB/.txtData
            // folder. Inside that folder, the search runs through all subfolders.
            var _strs = Directory.GetDirectories("Assets", "*", SearchOption.TopDirectoryOnly);
            for (int i = 0; i < _strs.Length; i++)
            {
                string dirStr = _strs[i] + "/ResourcesAB/.txtData";
                if (!Directory.Exists(dirStr)) continue;

                var files = System.IO.Directory.GetFiles(dirStr, "*.txt", SearchOption.AllDirectories); //.txt


                for (int j = 0; j < files.Length; j++)
                {
                    var _tempPath = files[j];
                    var _fileName = System.IO.Path.GetFileNameWithoutExtension(_tempPath);

                    // The file name without its extension is parsed as a CInt4 key. Names that
                    // give a null key are skipped and never deleted.
                    var onlyPath = CInt4.Get(_fileName);


                    //找不到了.
                    if (onlyPath.isNull()) continue;

                    // A file is deleted only when its key is missing from the freshly rebuilt
                    // global object table.
                    if (!GlobalAssetsUtils.onlyPath_globalObjDic.ContainsKey(onlyPath))
                    {
                        CFile.DeleteFile(_tempPath, "");
                    }
                }
            }
        }



        [MenuItem("U3dCore/TxtData/工具/刷新修复.TxtData.txt")]
        static void RewriteAllTxtData()
        {
            Editor_GlobalAssetsUtils.Init(true);

            foreach (var gloObj in GlobalAssetsUtils.onlyPath_globalObjDic)
            {
                // InitCheck runs before SaveData, the same order used wherever m_prefabTxtData is
                // read.
                gloObj.Value.InitCheck();
                gloObj.Value.m_prefabTxtData.SaveData();
            }          

            // The refresh makes Unity reimport the rewritten files.
            AssetDatabase.Refresh();
        }
    }
}
