/*
 * Keeps a process-wide registry that maps each CInt4 path key to a GlobalObj. Each GlobalObj holds
 * one CTypeAsset per asset type and picks a primary type, name and path by a fixed priority. The
 * static constructor fills the registry on first use of GlobalAssetsUtils: in the editor through
 * Editor_GlobalAssetsUtils.Init, and elsewhere through LoadData, which reads _assetArr.txt from
 * StreamingAssets. SaveData writes the registry to that same file in the line format LoadData
 * parses, so the two must change together. Each CTypeAsset derives its new name from its parent's
 * path id plus an id cut from its original name, and writes that name back into any attached file
 * info.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.txt;
using UnityEngine;
using Editor_U3dUtils;

namespace U3dUtils
{
    /// <summary>
    /// Holds the latest CTypeAsset for each asset type under one path key and exposes the
    /// highest-priority one through assetType, name and assetsPath.
    /// </summary>
    public class GlobalObj
    {
        private const string _tag = "GlobalObj";

        public CInt4 onlyPath { get; private set; }

        public EAssetType assetType { get; private set; }

        /// <summary>
        /// Holds at most one asset per type; a second CheckAdd with the same type replaces the
        /// earlier one.
        /// </summary>
        public Dictionary<EAssetType, CTypeAsset> type_assetDic = new Dictionary<EAssetType, CTypeAsset>();

        /// <summary>
        /// These typed shortcuts are set by _CheckAssetType from type_assetDic and are never set
        /// back to null once set.
        /// </summary>
        public CTypeAsset typeGameObject { get; private set; }
        public CTypeAsset typeScriptable { get; private set; }

        public CTypeAsset typeSprite { get; private set; }

        public CTypeAsset typeTxt { get; private set; }
        /// <summary>
        /// Created and initialised by InitCheck.
        /// </summary>
        public PrefabTxtData m_prefabTxtData;

        /// <summary>
        /// 数据名字
        /// </summary>
        public string name;

        public GlobalObj(CInt4 onlyPath)
        {
            this.onlyPath = onlyPath;
        }

        /// <summary>
        /// Looks up the shared registry GlobalAssetsUtils.onlyPath_globalObjDic.
        /// </summary>
        public static GlobalObj GetObj(CInt4 onlyPath, bool noExistIsCreate = false)
        {
            return GetObj(GlobalAssetsUtils.onlyPath_globalObjDic, onlyPath, noExistIsCreate);
        }

        /// <summary>
        /// Returns null for a null-path key. An unknown key also returns null unless
        /// noExistIsCreate is true; in that case a new entry is created, stored under the key and
        /// returned.
        /// </summary>
        public static GlobalObj GetObj(Dictionary<CInt4, GlobalObj> onlyPath_GlobalObjDic, CInt4 onlyPath, bool noExistIsCreate = false)
        {
            if (onlyPath.isNull())
            {
                return null;
            }

            GlobalObj obj;
            if (!onlyPath_GlobalObjDic.ContainsKey(onlyPath))
            {
                if (noExistIsCreate)
                {
                    obj = new GlobalObj(onlyPath);
                    onlyPath_GlobalObjDic[onlyPath] = obj;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                obj = onlyPath_GlobalObjDic[onlyPath];
            }

            return obj;
        }


        /// <summary>
        /// 注册一个临时的.....fake数据
        /// </summary>
        /// <param name="onlyPath"></param>
        /// <param name="assetType"></param>
        public static void RegisterTempFakeTypeGameObject(CInt4 onlyPath, Type assetType)
        {
            // Creates the entry if needed and registers the type with an empty asset path, the
            // key's name as the original name and no file info.
            GlobalObj obj = GetObj(GlobalAssetsUtils.onlyPath_globalObjDic, onlyPath, true);
            EAssetType type = AssetBundleUtils.GetType(assetType);
            obj.CheckAdd(type, "", onlyPath.name, false, null);
        }

        public void CheckAdd(EAssetType type, string assetsPath, string originName, bool isSubObj, ABFileTool.CFileInfo fileInfo)
        {
            CTypeAsset cTypeAsset;

            // The asset is built against this entry so its name derivation uses this entry's path
            // key; it is then stored and the primary type is recomputed.
            cTypeAsset = new CTypeAsset().EditorNew(this, type, assetsPath, originName, isSubObj, fileInfo);

            type_assetDic[type] = cTypeAsset;
            _CheckAssetType();
        }

        /// <summary>
        /// The priority is GameObject, then ScriptableObject, then Sprite, then Txt. For example,
        /// an entry holding Sprite and Txt reports assetType Sprite and the sprite's original name;
        /// adding a GameObject later switches both to the GameObject asset.
        /// </summary>
        private void _CheckAssetType()
        {
            if (type_assetDic.ContainsKey(EAssetType.GameObject))
            {
                typeGameObject = type_assetDic[EAssetType.GameObject];
            }

            if (type_assetDic.ContainsKey(EAssetType.ScriptableObject))
            {
                typeScriptable = type_assetDic[EAssetType.ScriptableObject];
            }

            if (type_assetDic.ContainsKey(EAssetType.Sprite))
            {
                typeSprite = type_assetDic[EAssetType.Sprite];
            }

            if (type_assetDic.ContainsKey(EAssetType.Txt))
            {
                typeTxt = type_assetDic[EAssetType.Txt];
            }

            if (type_assetDic.ContainsKey(EAssetType.GameObject))
            {
                assetType = EAssetType.GameObject;
                this.name = typeGameObject.originName;
            }
            else if (type_assetDic.ContainsKey(EAssetType.ScriptableObject))
            {
                assetType = EAssetType.ScriptableObject;
                this.name = typeScriptable.originName;
            }
            else if (type_assetDic.ContainsKey(EAssetType.Sprite))
            {
                assetType = EAssetType.Sprite;
                this.name = typeSprite.originName;
            }
            else if (type_assetDic.ContainsKey(EAssetType.Txt))
            {
                assetType = EAssetType.Txt;
                this.name = typeTxt.originName;
            }
        }

        /// <summary>
        /// Follows the same priority as _CheckAssetType and returns null when no typed asset has
        /// been added.
        /// </summary>
        public string assetsPath
        {
            get
            {
                if (typeGameObject != null)
                {
                    return typeGameObject.assetsPath;
                }

                if (typeScriptable != null)
                {
                    return typeScriptable.assetsPath;
                }

                if (typeSprite != null)
                {
                    return typeSprite.assetsPath;
                }

                if (typeTxt != null)
                {
                    return typeTxt.assetsPath;
                }

                return null;
            }
        }

        public override string ToString()
        {
            return this.onlyPath.ToString();
        }

        public void InitCheck()
        {
            // Later calls do nothing once the data object exists, so Init runs at most once per
            // entry unless m_prefabTxtData is cleared from outside.
            if (m_prefabTxtData == null)
            {
                m_prefabTxtData = new PrefabTxtData(this);
                m_prefabTxtData.Init();
            }
        }
    }

    /// <summary>
    /// One asset of one type under a GlobalObj. EditorNew must run before SetStrId, because
    /// EditorNew sets onlyPathStr and SetStrId reuses it.
    /// </summary>
    public class CTypeAsset
    {
        /// <summary>
        /// 父类，
        /// </summary>
        public GlobalObj parentObj { get; private set; }

        /// <summary>
        /// 资源路径
        /// </summary>
        public string assetsPath { get; private set; }

        /// <summary>
        /// 资源类型
        /// </summary>
        public EAssetType type { get; private set; }

        public string newName { get; private set; }

        public string originName { get; private set; }

        public bool isSubObj { get; private set; }

        public string strId { get; private set; }

        public string onlyPathStr { get; private set; }

        public ABFileTool.CFileInfo m_fileInfo { get; private set; }

        public CTypeAsset()
        {
        }

        public CTypeAsset EditorNew(GlobalObj parentObj, EAssetType type, string assetsPath, string originName,
            bool isSubObj,
            ABFileTool.CFileInfo fileInfo)
        {
            this.parentObj = parentObj;
            this.type = type;
            this.assetsPath = assetsPath;
            // This is a provisional value; the derived name below replaces it.
            this.newName = fileInfo != null ? fileInfo.newName : originName;
            this.originName = originName;
            this.isSubObj = isSubObj;
            this.m_fileInfo = fileInfo;

            int index;
            // strId is the part of originName after its fourth underscore, or the whole name when
            // GetStrId finds no such part.
            strId = GlobalAssetsUtils.GetStrId(originName, out index);
            //! 每次都需要刷新....
            onlyPathStr = parentObj.onlyPath.strId + "_";
            //刷新信息....
            newName = onlyPathStr + strId;
            // Pushes the derived name into the file info. A sub-object is recorded in the sub-name
            // map under its original name; otherwise the file's own new name is replaced.
            if (this.m_fileInfo != null)
            {
                if (isSubObj)
                {
                    this.m_fileInfo.originSubName_newSubNameDic[originName] = this.newName;
                }
                else
                {
                    this.m_fileInfo.newName = this.newName;
                }
            }

            return this;
        }

        /// <summary>
        /// Only the id part changes: the parent prefix stays as EditorNew computed it, and the file
        /// info is updated the same way.
        /// </summary>
        public void SetStrId(string strId)
        {
            this.strId = strId;
            newName = onlyPathStr + strId;
            if (this.m_fileInfo != null)
            {
                if (isSubObj)
                {
                    this.m_fileInfo.originSubName_newSubNameDic[originName] = this.newName;
                }
                else
                {
                    this.m_fileInfo.newName = this.newName;
                }
            }
        }
    }

    /// <summary>
    /// 本地首需要加载的 GameObj，所有配置需要加载的数据如： 层级关系数据，自动宽高处理，等等
    /// </summary>
    public class GlobalAssetsUtils
    {
        private const string _tag = "GlobalAssetsUtils";

        /// <summary>
        /// 统一基于唯一ID 管理所有数据， 下面的分类管理只是为了快速提取相应功能数据
        /// </summary>
        //! 这里面的资源有 类似UI界面、组件、， 3D相应游戏对象...
        public static Dictionary<CInt4, GlobalObj> onlyPath_globalObjDic = new Dictionary<CInt4, GlobalObj>();

        /// <summary>
        /// Runs once, before any static member is first used, so the registry is loaded before any
        /// lookup in this class.
        /// </summary>
        static GlobalAssetsUtils()
        {
            Load();
        }

        /// <summary>
        /// Returns early once the registry holds entries, unless isForceRefresh is true. A forced
        /// refresh does not clear existing entries here, so reloaded data is merged in by key and
        /// type.
        /// </summary>
        public static void Load(bool isForceRefresh = false)
        {
            if (onlyPath_globalObjDic.Count > 0 && !isForceRefresh)
            {
                return;
            }

            Editor_GlobalAssetsUtils.Init(isForceRefresh);
            // The text file is read only outside the editor; LoadData also checks this itself.
            if (!PlatformUtil.DefIsEditor())
            {
                LoadData();
            }
        }


        /// <summary>
        /// 获取资源类型 EAssetType 的 二进制值
        /// </summary>
        /// <param name="onlyPath"></param>
        public static EAssetType GetAssetEType(CInt4 onlyPath, bool noExistIsError = true)
        {
            if (onlyPath.isNull())
            {
                return EAssetType.None;
            }

            if (!onlyPath_globalObjDic.ContainsKey(onlyPath))
            {
                string v = string.Format("加载失败.......{0}==null.....count={1}", onlyPath, onlyPath_globalObjDic.Count);
                if (noExistIsError)
                {
                    CLog.Ex(_tag, v);
                }
                else
                {
                    CLog.Ee(_tag, v);
                }

                return EAssetType.None;
            }

            return onlyPath_globalObjDic[onlyPath].assetType;
        }

        /// <summary>
        /// Returns null when the key is unknown or when its entry has no typed asset yet.
        /// </summary>
        public static string GetGlobalPath(CInt4 onlyPath)
        {
            if (!onlyPath_globalObjDic.ContainsKey(onlyPath))
            {
                return null;
            }

            return onlyPath_globalObjDic[onlyPath].assetsPath;
        }

        public static GlobalObj GetGlobalObj(CInt4 onlyPath)
        {
            if (!onlyPath_globalObjDic.ContainsKey(onlyPath))
            {
                return null;
            }

            return onlyPath_globalObjDic[onlyPath];
        }

        /// <summary>
        /// onlyId_name_id_contentType
        /// </summary>
        /// <param name="name"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetStrId(string name, out int index)
        {
            index = -1;
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }

            // A name that CInt4.Get cannot turn into a non-null key is returned unchanged.
            CInt4 CInt4 = CInt4.Get(name);
            if (CInt4.isNull())
            {
                index = -1;
                return name;
            }

            string strId = name;
            index = name.IndexOf("_", 1);
            index = name.IndexOf("_", index + 1);
            index = name.IndexOf("_", index + 1);
            index = name.IndexOf("_", index + 1);
            // When the last search finds no underscore, the whole name is returned.
            if (index < 0)
            {
                return name;
            }

            strId = name.Substring(index + 1);

            // A name that ends at its fourth underscore also falls back to the whole name.
            if (string.IsNullOrEmpty(strId))
            {
                return name;
            }

            return strId;
        }

        /// <summary>
        /// 1、编辑 保存所有资源列表，缓存起来， 2、加载所有路径数据 、3、获取相应的 路径信息
        /// ${onlyPath}_${strId}_${contentType}
        /// ${onlyPath}
        /// _${strId}
        /// _${contentType}
        /// </summary>     
        public static void SaveData(Dictionary<CInt4, GlobalObj> onlyPath_globalObjDic)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (KeyValuePair<CInt4, GlobalObj> kpv in onlyPath_globalObjDic)
            {
                CInt4 key = kpv.Key;
                GlobalObj val = kpv.Value;
                sb.AppendLine(string.Format("{0}{1}{2}{3}", '▅', key.strId, '▅', (int) val.assetType));
                foreach (var type_TypeAsset in val.type_assetDic)
                {
                    var typeAsset = type_TypeAsset.Value;
                    if (typeAsset.type == EAssetType.None)
                    {
                        continue;
                    }

                    sb.AppendLine(string.Format("\t{0}{1}{2}{3}{4}{5}{6}{7}",
                        '▌', (int) typeAsset.type,
                        '▌', typeAsset.assetsPath,
                        '▌', typeAsset.originName,
                        '▌', typeAsset.isSubObj ? "1" : "0"));
                }
            }

            // LoadData reads this same file name from StreamingAssets.
            string tempFile = Application.streamingAssetsPath + "/_assetArr.txt";
            CFile.WriteAllText(tempFile, sb.ToString());
        }

        /// <summary>
        /// Parses the format that SaveData writes. Each header line sets the current key, and each
        /// ▌ line after it is added to that key's entry, which is created if needed. The header's
        /// primary type is not read back; CheckAdd recomputes it from the added assets.
        /// </summary>
        public static void LoadData()
        {
            if (PlatformUtil.DefIsEditor())
            {
                return;
            }
#pragma warning disable CS0162
            try
            {
                string str = U3dFile.ReadAllText_StreamingAssets("_assetArr.txt", "");

                var lineArr = str.Split('\n');
                CInt4 CInt4 = null;
                for (int i = 0; i < lineArr.Length; i++)
                {
                    // Trim removes the tab indent and any carriage return left over from splitting
                    // on newline.
                    var line = lineArr[i].Trim();
                    if (line.StartsWith("▅"))
                    {
                        // The line begins with the separator, so index 0 is empty and index 1
                        // holds the key's strId.
                        var dataArr = line.Split('▅');
                        CInt4 = CInt4.Get(dataArr[1]);
                    }
                    else if (line.StartsWith("▌"))
                    {
                        // Field indexes 1 to 4 follow the order SaveData writes them in. A line
                        // with fewer fields or a non-numeric type throws, which stops parsing in
                        // the catch below.
                        var dataArr = line.Split('▌');
                        EAssetType type = (EAssetType) int.Parse(dataArr[1]);
                        string assetsPath = dataArr[2];
                        string originName = dataArr[3];
                        bool isSubObj = dataArr[4] == "1";

                        GlobalObj globalObj = GlobalObj.GetObj(onlyPath_globalObjDic, CInt4, true);
                        // Loaded assets get no file info, so EditorNew only derives names here and
                        // writes nothing back.
                        globalObj.CheckAdd(type, assetsPath, originName, isSubObj, null);
                    }
                }
            }
            catch (Exception e)
            {
                // Any read or parse error is logged, and the entries loaded before it stay in the
                // registry.
                CLog.Ex(_tag, e);
            }
#pragma warning restore CS0162
        }
    }
}
