/*
 * Rebuilds the configuration workbook from each object's txtData. TxtDataGenExcel resolves the
 * path and makes sure the global object table is loaded; Init(false) scans only when the table is
 * empty. It then clears the CInt4 name tags. _Glo生成Excel empties the exporter's type-table
 * dictionary, registers every non-null PartCfg stamped with its owner's onlyPath, and generates
 * the workbook.
 */
using CSUtils.WeProtoCore;
using UnityEditor;
using UnityEngine;
using U3dUtils;
using Editor_U3dUtils;

public class Editor_TxtDataToExcel
{
    public const string excelFilePath = "${App_dataPath}/../../U3d_Packages/Assets/U3dCore/ResourcesAB/ObjExcel/Excel_ObjCfg.xlsx";
    [MenuItem("U3dCore/TxtData/Prefab生成Excel/.TxtData.txt文件 生成Excel-强制覆盖", false, 30)]
    public static void TxtDataToExcelOverwrite()
    {
        // Passes true for isForceCoverage, which is handed to GenerateExcel together with the
        // output path.
        TxtDataGenExcel(excelFilePath, true, true);

        AssetDatabase.Refresh();
        EditorUtility.DisplayDialog("好消息", "    生成成功-------", "我知道了");
    }


    public static void TxtDataGenExcel(string outputPath, bool isForceCoverage, bool isUseAutoMatchingPrefab = true)
    {
        CLogCat.GetInstance().Init(true, true, false);


        var _outputPath = outputPath;
        _outputPath = U3dFile.DataPathFix(_outputPath);
        _outputPath = new System.IO.DirectoryInfo(_outputPath).FullName;

        Editor_GlobalAssetsUtils.Init(false);
        CSUtils.CInt4NameUtils.ClearNameTag();

        _Glo生成Excel(_outputPath, isForceCoverage);
    }


    public static void _Glo生成Excel(string outputPath, bool isForceCoverage)
    {
        // Cleared first, so only the parts registered in the loop below go into the generated
        // workbook.
        Editor_ExcelTools.WeCfg_WeProtoToExcel.ExCfgWeProto.weType_tableDic.Clear();

        var _gloObjArr = U3dUtils.GlobalAssetsUtils.onlyPath_globalObjDic;
        foreach (var objDic in _gloObjArr)
        {
            var gloObj = objDic.Value;
            gloObj.InitCheck();
            //Prefab对象
            foreach (var onlyPath_typeId_dic in gloObj.m_prefabTxtData.typeId_partCfgDic)
            {
                var partCfg = onlyPath_typeId_dic.Value;
                if (partCfg == null) continue;

                // Stamping the owner's onlyPath on each part is what lets Editor_ExcelToTxtData
                // group rows back under the right object when it reads this workbook.
                partCfg.onlyPath = gloObj.onlyPath;// 资源来源路径
                Editor_ExcelTools.WeCfg_WeProtoToExcel.ExCfgWeProto.WeTypeAdd("", gloObj.onlyPath + "", partCfg);
            }
        }


        Editor_ExcelTools.WeCfg_WeProtoToExcel.GenerateExcel(outputPath, isForceCoverage, Editor_ExcelTools.EWeFileType.EnumExcel);
    }
}
