/*
 * Reads the object configuration workbook and turns its rows back into the per-object data files.
 * Each menu command calls ExcelToDataTxt, which resolves the workbook path, clears the CInt4 name
 * tags and reads the workbook. It then passes every table to _ToTxtData. _ToTxtData groups each
 * row's PartCfg under the row's onlyPath key and sorts both the keys and each group. If the flag
 * is set, it also rewrites each object's own txtData file. Finally it hands the grouped data to
 * Editor_TxtDataToByte.SaveAllTxtData, which writes the combined byte file next to the workbook.
 */
using CSExcelTools;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using U3dGame;
using UnityEditor;
using UnityEngine;
using U3dUtils;

public class Editor_ExcelToTxtData
{
    const string tag = "Editor_ExcelToTxtData";
    /// <summary>
    /// Begins with the ${App_dataPath} placeholder, which U3dFile.DataPathFix expands before the
    /// path is used.
    /// </summary>
    const string excelFilePath = "${App_dataPath}/../../U3d_Packages/Assets/U3dCore/ResourcesAB/ObjExcel/Excel_ObjCfg.xlsx";
    /// <summary>
    /// Passes false, so this command writes only the combined byte file and leaves each object's
    /// txtData file as it is.
    /// </summary>
    [MenuItem("U3dCore/TxtData/Prefab生成Excel/Excel ---> bytes.txt", false, 55)]
    public static void ExcelToBytesTxt()
    {
        ExcelToDataTxt(excelFilePath, false);
        // The refresh makes Unity import the files that were just written before the dialog
        // appears.
        AssetDatabase.Refresh();
        EditorUtility.DisplayDialog("好消息", "    生成成功-------", "我知道了");
    }


    [MenuItem("U3dCore/TxtData/Prefab生成Excel/Excel ---> TxtData.txt 和 bytes.txt", false, 60)]
    public static void ExcelToTxtDataAndBytes()
    {
        // Passes true, so each object's txtData file is rewritten as well as the combined byte
        // file.
        ExcelToDataTxt(excelFilePath, true);

        AssetDatabase.Refresh();
        EditorUtility.DisplayDialog("好消息", "    生成成功-------", "我知道了");
    }



    public static void ExcelToDataTxt(string outputPath, bool isCoverageOriginTextData)
    {
        CLogCat.GetInstance().Init(true, true, false);

        var _outputPath = outputPath;
        _outputPath = U3dFile.DataPathFix(_outputPath);
        // Expanding the placeholder and then taking DirectoryInfo.FullName turns the "/../../"
        // segments into one absolute path.
        _outputPath = new System.IO.DirectoryInfo(_outputPath).FullName;

        //读取Excel
        //清除
        CInt4NameUtils.ClearNameTag();

        // This resolved path is the workbook that is read. _ToTxtData also uses it as the base
        // name of the byte file, so the output lands beside the workbook.
        var cfg = Editor_ExcelTools.CfgLibrary.ReadExcel(_outputPath, Editor_ExcelTools.EWeFileType.EnumExcel);
        _ToTxtData(cfg.tableIndex_exTableDic.Values.ToArray(), isCoverageOriginTextData, _outputPath);
    }


    /// <summary>
    /// 从Excel转换成程序可读取的txtData.txt文本..可覆盖原来的
    /// </summary>
    /// <param name="exTableArr"></param>
    /// <param name="isCoverageOriginTextData"></param>
    static void _ToTxtData(Editor_ExcelTools.CfgTable[] exTableArr, bool isCoverageOriginTextData, string _outputPath)
    {
        // The key is the row's onlyPath. Rows from different tables that carry the same onlyPath
        // are collected into one list, so a single object can gather parts from several tables.
        var onlyPath_txtDataDic = new Dictionary<CInt4, List<PartCfg>>();
        //弟列完所有
        for (int i = 0; i < exTableArr.Length; i++)
        {
            var exTable = exTableArr[i];
            var rowDatas = exTable.allId_rowDataDic.Values.ToArray();
            for (int p = 0; p < rowDatas.Length; p++)
            {
                var rowData = rowDatas[p];

                var _onlyPath = rowData.onlyPath;

                if (!onlyPath_txtDataDic.ContainsKey(_onlyPath)) onlyPath_txtDataDic[_onlyPath] = new List<PartCfg>();
                onlyPath_txtDataDic[_onlyPath].Add(rowData.weObj as PartCfg);
            }
        }

        //数据对象按路径排好序
        onlyPath_txtDataDic = onlyPath_txtDataDic.OrderBy(n => (n.Key.orderId)).ToDictionary(n => n.Key, n => n.Value);

        // The keys are taken from the dictionary rebuilt in orderId order, and this array drives
        // the rewrite loop below.
        var onlyPathArr = onlyPath_txtDataDic.Keys.ToArray();
        //将小的组件数据按类型对象基础id排序
        for (int i = 0; i < onlyPathArr.Length; i++)
        {
            var _onlyPath = onlyPathArr[i];
            // Within one object, the parts are ordered by the orderId of their type id rather than
            // by the order of the rows in the workbook.
            onlyPath_txtDataDic[_onlyPath] = (onlyPath_txtDataDic[_onlyPath]).OrderBy(n => (n.m__typeId.orderId)).ToList();
        }

        if (isCoverageOriginTextData)
        {
            for (int i = 0; i < onlyPathArr.Length; i++)
            {
                var _onlyPath = onlyPathArr[i];

                // InitCheck is called before m_prefabTxtData is read, which is the same order
                // every other command in these files follows.
                var gloObj = GlobalObj.GetObj(_onlyPath, false);
                gloObj.InitCheck();

                var savePath = gloObj.m_prefabTxtData.saveTxtDataAssetsPath;

                var _list = onlyPath_txtDataDic[_onlyPath].ToArray();

                // Serialises the object's sorted parts into a string, which is logged and then
                // written as UTF-8 to the object's own txtData path.
                var strTxt = WeProto.SerializableString(_list);



                //保存为txtData
                Debug.Log("保存数据........" + savePath + "...........\n" + strTxt);
                CFile.WriteAllText(savePath, strTxt, Encoding.UTF8, "保存.txtDara");
            }
        }

        //保存全部数据
        Editor_TxtDataToByte.SaveAllTxtData(_outputPath, onlyPath_txtDataDic);

        // The count logged is the number of distinct onlyPath keys, not the number of rows.
        Debug.Log(string.Format("处理完成........{0}", onlyPath_txtDataDic.Count));
    }
}
