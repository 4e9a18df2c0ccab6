using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CSUtils;
using CSUtils.txt;
using CSUtils.WeProtoCore;
using Editor_U3dUtils;
using U3dComm;
using U3dGame;
using UnityEditor;
using UnityEngine;

namespace U3dUtils
{
    public class PrefabTxtData
    {
        private const string _tag = "PrefabTxtData";

        public GlobalObj globalObj { get; }

        public string assetArtDir { get; private set; }

        public string saveTxtDataAssetsPath { get; private set; }

        public string onlyPathSpriteSavePath { get; private set; }

        public static Action<GlobalObj> onFixDefCfg;
        public static Action<GlobalObj> onRegisterCfg;


        public Dictionary<CInt4, PartCfg> typeId_partCfgDic = new Dictionary<CInt4, PartCfg>();
        public UnityEngine.Object m_obj;

        public PrefabTxtData(GlobalObj globalObj)
        {
            this.globalObj = globalObj;
        }

        public void Init()
        {
            Editor_LoadModel();
            GetTextDataPath();
            LoadData();
            // 修正默认的数据...
            OnFixDefCfg(globalObj);
            Editor_RefreshFixData();
            OnRegisterCfg(globalObj); 
            typeId_partCfgDic = typeId_partCfgDic.OrderBy(n => n.Key.d).ToDictionary(n => n.Key, n => n.Value);
        }

        public static void OnFixDefCfg(GlobalObj globalObj)
        {
            if (onFixDefCfg == null)
            {
#if UNITY_EDITOR
                U3dUtilsEditor.Editor_Assembly.LoadAssembly_RunFuc("CGModule.dll", "CGModule.PrefabTxtDataUtils",
                    "___Init");
#endif
            }

            if (onFixDefCfg != null)
            {
                onFixDefCfg(globalObj);
            }
        }

        public static void OnRegisterCfg(GlobalObj globalObj)
        {
#if UNITY_EDITOR
            if (!Application.isPlaying)
            {
                return;
            }
#endif
            if (onRegisterCfg == null)
            {
#if UNITY_EDITOR
                U3dUtilsEditor.Editor_Assembly.LoadAssembly_RunFuc("CGObject.dll", "CGObject.CObjFactory", "___init");
#endif
            }
            if (onRegisterCfg != null)
            {
                onRegisterCfg(globalObj);
            }
        }


        private string GetTextDataPath()
        {
            if (string.IsNullOrEmpty(saveTxtDataAssetsPath))
            {
                string path = globalObj.assetsPath;
                CInt4 oid = globalObj.onlyPath;
                path = path.Replace("\\", "/");
                int beginInde = 7;
                if (path.StartsWith("packages/"))
                {
                    beginInde = 10;
                }

                int i = path.IndexOf("resources", beginInde);
                if (i < 0)
                {
                    i = path.IndexOf("/", beginInde) + 1;
                }

                assetArtDir = path.Substring(0, i);

                if (!assetArtDir.EndsWith("/", StringComparison.Ordinal))
                {
                    CLog.Ex(_tag, string.Format("错误...{0}....{1}/{2}", oid, assetArtDir, path));
                }

#if UNITY_EDITOR

                saveTxtDataAssetsPath = assetArtDir + "ResourcesAB/" + ".txtData/" + globalObj.onlyPath.strId + ".txt";
#endif
                if (!CObjType.type_typeStrDic.ContainsKey(oid.b))
                {
                    CLog.Ex(_tag,
                        string.Format("错误的类型....{0}......{1}/{2}", oid.b, oid, path));
                }
                else
                {
                    onlyPathSpriteSavePath = assetArtDir + "sprite/" + CObjType.type_typeStrDic[oid.b] + "/" + oid.strId +
                                             ".png";
                }
            }

            return saveTxtDataAssetsPath;
        }

        private void LoadData()
        {
            if (File.Exists(saveTxtDataAssetsPath))
            {
                string str = File.ReadAllText(saveTxtDataAssetsPath);
                if (!string.IsNullOrEmpty(str))
                {
                    bool isSuccess;
                    object obj = str.DeSerializationString(out isSuccess);
                    if (obj != null && isSuccess)
                    {
                        var compArr = (System.Array) obj;
                        foreach (object item in compArr)
                        {
                            if (item == null)
                            {
                                continue;
                            }

                            PartCfg partCfg = item as PartCfg;
                            if (partCfg != null)
                            {
                                partCfg.onlyPath = globalObj.onlyPath;
                                typeId_partCfgDic[partCfg.m__typeId] = partCfg;
                            }
                        }
                    }
                }
            }
        }


        public void AddPartArr(PartCfg[] part)
        {
            for (int i = 0; i < part.Length; i++)
            {
                part[i].onlyPath = globalObj.onlyPath;
                globalObj.m_prefabTxtData.typeId_partCfgDic[part[i].m__typeId] = part[i];
            }
        }

        public void SaveData()
        {
            if (typeId_partCfgDic.Count > 0)
            {
                PartCfg[] sortList = typeId_partCfgDic.Values.OrderBy(n => n.m__typeId.orderId).ToArray();
                string jsonString = WeProto.SerializableString(sortList, true);
                CFile.WriteAllText(saveTxtDataAssetsPath, jsonString, Encoding.UTF8, "保存.txtDara");
            }
        }

        public void CheckFix()
        {
            foreach (var cfg in typeId_partCfgDic.Values.ToArray())
            {
                if (cfg == null)
                {
                    continue;
                }

                cfg.onlyPath = globalObj.onlyPath;
                cfg[10] = globalObj.onlyPath.strId;

                if (!typeId_partCfgDic.ContainsKey(cfg.m__typeId))
                {
                    typeId_partCfgDic[cfg.m__typeId] = cfg;
                }

                if (!cfg.link_partDataCfgId.isNull())
                {
                    if (!typeId_partCfgDic.ContainsKey(cfg.link_partDataCfgId))
                    {
                        WeProto obj = WeProto.GetWeProtoObj(cfg.link_partDataCfgId, true);
                        PartCfg obj2 = obj as PartCfg;
                        if (obj2 != null)
                        {
                            obj2.onlyPath = globalObj.onlyPath;
                            typeId_partCfgDic[cfg.link_partDataCfgId] = obj2;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 将引用到的资源提取出来，然后一起保存所有的编辑器数据
        /// </summary>
        public static GlobalObj[] GetObjArr(CInt4[] targetArr)
        {
            GlobalObj[] arr = new GlobalObj[targetArr.Length];
            for (int i = 0; i < targetArr.Length; i++)
            {
                CInt4 target = targetArr[i];
                GlobalObj g = GlobalObj.GetObj(target, true);
                arr[i] = g;
            }

            return arr;
        }

        public static void SaveData(GlobalObj[] txtDataArr)
        {
            if (txtDataArr == null)
            {
                return;
            }

            for (int i = 0; i < txtDataArr.Length; i++)
            {
                GlobalObj globalObj = txtDataArr[i];
                if (globalObj == null)
                {
                    continue;
                }

                globalObj.m_prefabTxtData.SaveData();
            }
        }

        private void Editor_LoadModel()
        {
#if UNITY_EDITOR
            if (m_obj == null)
            {
                m_obj = AssetDatabase.LoadAssetAtPath<UnityEngine.Object>(globalObj.assetsPath);
                if (globalObj.assetType == EAssetType.Sprite)
                {
                    m_obj = Editor_GlobalAssetsUtils.GetSprite(globalObj.assetsPath, globalObj.onlyPath);
                }
                else if (globalObj.assetType == EAssetType.GameObject)
                {
                    typeId_partCfgDic.Remove(CInt4.Get(10, 4, 10, 6));
                }
            }
#endif
        }

        public void Editor_RefreshFixData()
        {
            Editor_LoadModel();
            if (m_obj == null)
            {
                return;
            }

            foreach (PartCfg cfg in this.typeId_partCfgDic.Values)
            {
                cfg.onlyPath = globalObj.onlyPath;
                cfg?.Prefab_AutoMatching(m_obj, globalObj);
            }
        }
    }
}
