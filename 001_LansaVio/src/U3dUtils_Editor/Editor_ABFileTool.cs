/*
 * Editor-only helpers that load every object stored at one asset path through
 * AssetDatabase.LoadAllAssetsAtPath and index the objects by name and by the CInt4 id parsed from
 * each name. NewFileInfo treats the first loaded object as the main asset and the rest as
 * sub-assets, and keeps only sub-assets whose id is not null. LoadAllSprite filters the same list
 * down to sprites and fills whichever caller-owned collections are non-null.
 */
using ABFileTool;
using CSUtils;
using U3dUtils;
using UnityEditor;
using UnityEngine;

namespace U3dUtils_Editor
{
    /// <summary>
    /// 资源文件信息
    /// </summary>
    public static class Editor_ABFileTool
    {
        /// <summary>
        /// 按资源读出文件信息：名字(资源自己的名字)、Id(名字前四段 a_b_c_d，不是这样的名字为null)、类型(主资源的类型)、
        /// 子资源(主资源以外的，名字是Id的)
        /// </summary>
        public static CFileInfo NewFileInfo(string assetsPath)
        {
            var info = new CFileInfo();
            info.assetsPath = assetsPath;
            var assets = AssetDatabase.LoadAllAssetsAtPath(assetsPath);
            // With nothing loaded, the name falls back to the file name without its extension,
            // e.g. Assets/ui/hero.png gives hero, and fileType below becomes None.
            info.originName = assets.Length > 0 ? assets[0].name : System.IO.Path.GetFileNameWithoutExtension(assetsPath);
            info.newName = info.originName;
            info.onlyPath = CInt4.Get(info.originName);
            info.fileType = assets.Length > 0 ? AssetBundleUtils.GetType(assets[0].GetType()) : EAssetType.None;
            // The loop starts at 1 so the main asset is not counted as its own sub-asset. A later
            // sub-asset with the same id overwrites an earlier one, and each kept name first maps
            // to itself as its new name.
            for (int i = 1; i < assets.Length; i++)
            {
                var subId = CInt4.Get(assets[i].name);
                if (!subId.isNull())
                {
                    info.onlyPath_originSubNameDic[subId] = assets[i].name;
                    info.originSubName_newSubNameDic[assets[i].name] = assets[i].name;
                }
            }
            return info;
        }
    }

    public static class Editor_U3dAssetsUtls
    {
        /// <summary>
        /// 读出文件里的所有精灵，放进给了的表里：spriteList、name_spriteDic(按名字)、onlyPath_spriteDic(按名字前四段的Id)
        /// </summary>
        public static void LoadAllSprite(string assetsPath, System.Collections.Generic.List<Sprite> spriteList,
            System.Collections.Generic.Dictionary<string, Sprite> name_spriteDic,
            System.Collections.Generic.Dictionary<CInt4, Sprite> onlyPath_spriteDic)
        {
            foreach (var asset in AssetDatabase.LoadAllAssetsAtPath(assetsPath))
            {
                var sprite = asset as Sprite;
                if (sprite == null)
                {
                    continue;
                }
                // Null collections are skipped, so a caller passes only the ones it wants;
                // duplicate names or ids keep the last sprite.
                if (spriteList != null)
                {
                    spriteList.Add(sprite);
                }
                if (name_spriteDic != null)
                {
                    name_spriteDic[sprite.name] = sprite;
                }
                var id = CInt4.Get(sprite.name);
                if (onlyPath_spriteDic != null && !id.isNull())
                {
                    onlyPath_spriteDic[id] = sprite;
                }
            }
        }
    }
}
