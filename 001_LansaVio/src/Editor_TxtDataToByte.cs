/*
 * Writes one combined binary file of all part data. The menu command builds that file from the
 * txtData already loaded for each global object, not from the workbook. It walks every GlobalObj,
 * calls InitCheck, collects the non-null PartCfg values and skips objects that have none. The
 * result goes to SaveAllTxtData, which Editor_ExcelToTxtData also calls. SaveAllTxtData wraps each
 * object's list in a CWeArr, gives running serial ids to the wrappers and their items, and
 * serialises everything without GZip to "<workbook path>.byte.txt".
 */
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;
using System.Linq;
using U3dGame;
using UnityEditor;
using UnityEngine;
using U3dUtils;

public class Editor_TxtDataToByte
{
    [MenuItem("U3dCore/TxtData/Prefab生成Excel/.TxtData.txt文件 --> AlltxtData.byte.txt", false, 100)]
    public static void TxtDataToAllTxtDataBytes()
    {
        CLogCat.GetInstance().Init(true, true, false);
        //Excel数据
        var _outputPath = U3dFile.DataPathFix("${App_dataPath}/../../U3d_Packages/Assets/U3dCore/ResourcesAB/ObjExcel/Excel_ObjCfg.xlsx");
        _outputPath = new System.IO.DirectoryInfo(_outputPath).FullName;

        //TxtData.txt数据
        var _gloObjArr = GlobalAssetsUtils.onlyPath_globalObjDic.Values.ToArray();
        Dictionary<CInt4, List<PartCfg>> onlyPath_txtDataDic = new Dictionary<CInt4, List<PartCfg>>();
        for (int i = 0; i < _gloObjArr.Length; i++)
        {
            var gloObj = _gloObjArr[i];
            gloObj.InitCheck();

            var typeId_partCfgDic = gloObj.m_prefabTxtData.typeId_partCfgDic;
            // Objects with no part data get no entry, so no empty wrapper is written for them.
            if (typeId_partCfgDic.Count == 0)
                continue;

            var list = new List<PartCfg>();
            foreach (var onlyPath_typeId_dic in typeId_partCfgDic)
            {
                var partCfg = onlyPath_typeId_dic.Value;
                if (partCfg == null) continue;
                list.Add(partCfg);
            }

            onlyPath_txtDataDic[gloObj.onlyPath] = list;
        }

        SaveAllTxtData(_outputPath, onlyPath_txtDataDic);

        AssetDatabase.Refresh();
        EditorUtility.DisplayDialog("好消息", "    生成成功-------", "我知道了");
    }



    //将对象数据 存储到一个全部的txt
    public static void SaveAllTxtData(string _outputPath, Dictionary<CInt4, List<PartCfg>> onlyPath_txtDataDic)
    {
        var onlyPathArr = onlyPath_txtDataDic.Keys.ToArray();
        var saveAllArr = new CWeArr[onlyPathArr.Length];
        // One counter runs across the whole output. Each wrapper takes the next id, and then its
        // items do. For example, two objects with 2 and 1 parts get 100 (wrapper), 101, 102, then
        // 103 (wrapper), 104.
        int _index = 100;
        for (int i = 0; i < onlyPathArr.Length; i++)
        {
            var _onlyPath = onlyPathArr[i];
            var _arrTxt = new CWeArr();

            _arrTxt.SetSerializableId(_index++);
            _arrTxt.onlyPath = _onlyPath;
            _arrTxt.weProtoArr = CArray.CopyNewArr<WeProto>(onlyPath_txtDataDic[_onlyPath]);

            for (int t = 0; t < _arrTxt.weProtoArr.Length; t++)
            {
                _arrTxt.weProtoArr[t].SetSerializableId(_index++);
            }

            saveAllArr[i] = _arrTxt;
        }


        /******************** 保存为byte格式 *************************/
        bool isGZip = false;
        // The output name is the workbook path with ".byte.txt" added, for example
        // Excel_ObjCfg.xlsx.byte.txt. Compression is off, and the serialised bytes are written
        // unchanged.
        string _path = _outputPath + ".byte.txt";
        //若使用压缩包需要更改Utf8String编码方式 利用byte[]  使用前缀可更改所有字符串
        var localArr = WeProto.SerializableByte(saveAllArr, null, isGZip);
        //写入文本文件...把二进制字节 当作char流写入
        System.IO.File.WriteAllBytes(_path, localArr);


        Debug.Log("保存数据........" + _path + "..........");
    }
}
