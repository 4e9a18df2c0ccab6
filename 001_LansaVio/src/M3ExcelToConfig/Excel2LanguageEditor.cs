/*
 * Unity editor tool that turns Excel language tables into a generated C# accessor class and a
 * matching text data file. S_ReadData loads each workbook, builds a CfgLibrary from it, and hands
 * the tables to S_SaveLanguageCode and S_SaveTxtData. S_SaveLanguageCode emits one class derived
 * from CLanguageBase, with a nested class and field per table; the small S_ helpers write each
 * nested class's members. Both outputs are written next to the Excel file, with an extra copy
 * under the output folder when one is given. The asset database is refreshed once at the end.
 */
using System;
using System.Collections.Generic;
using Editor_ExcelTools;
using UnityEngine;
using System.Text;
using UI00;
using CSUtils;
using UnityEditor;

namespace M3ExcelToConfig
{
	public class Excel2LanguageEditor
	{
		private static bool o_isFixFont = false;
		private const string tag = "ExcelTable";
		
		/// <summary>
		/// Separators written into the .txt data; changing one changes the file format that
		/// S_SaveTxtData produces.
		/// </summary>
		public const string sSplitKey2Value  = " )#=>( ";
		public const string sSplitField      = " )#&--#";
		public const string sSplitGroup      = "@#*-+@";
		/// <summary>
		/// Key of the first entry in each group, whose value is the table name.
		/// </summary>
		private static string unitName        = "#unit*#";

		//--导入路径filePathArr配置表所在路径
		//--导出路径sourcePathHead  和   outputPathHead     如果输出路径为空那么就输入在导入目录下
		public static void S_ReadData(string[] filePathArr, string sourcePathHead = null, string outputPathHead = null)
		{
			// The directory is created if absent, and both heads become absolute paths; the save
			// methods later swap sourcePathHead for outputPathHead inside filePath with string
			// Replace.
			if (outputPathHead != null) {
				if (!System.IO.Directory.Exists (outputPathHead)) {
					System.IO.Directory.CreateDirectory (outputPathHead);
				}
				//--转换成绝对路径
				sourcePathHead = System.IO.Path.GetFullPath (sourcePathHead);
				outputPathHead = System.IO.Path.GetFullPath (outputPathHead);
			}
			foreach (string filePath in filePathArr)
			{
				// Each file has its own try, so a failing workbook is logged and the loop moves on
				// to the next one.
				try {
					WeCfg_Library xls = ExcelHelper.LoadExcel(filePath);
					// A workbook with no tables is logged and skipped; one whose tables yield no
					// CfgTable is skipped without a log.
					if ( xls.tableList.Count == 0 ) { CLog.E(tag, "==null-------------" + filePath, true); continue; }

					//--设置参数
					CfgLibrary ffLibrary  = new CfgLibrary ();
					ffLibrary.Init (xls);

					//--正在进行的数据
					Dictionary<int, CfgTable> classList   = ffLibrary.tableIndex_exTableDic;

					if (classList.Count == 0) { continue; }

					//--保存代码
					S_SaveLanguageCode (sourcePathHead, outputPathHead, filePath, xls, classList);

					//--保存TXT数据
					S_SaveTxtData (sourcePathHead, outputPathHead, filePath, xls, classList);
				} catch (Exception ex) {
					CSUtils.CLog.E (tag, filePath + "__出错_"+CSUtils.CLog.GetInfo(ex, ""), true);
				}
			}

			// Runs once after all files, so Unity imports the new .cs and .txt files together.
			AssetDatabase.Refresh();
		}

		private static void S_SaveLanguageCode(string sourcePathHead, string outputPathHead, string filePath, WeCfg_Library xls, Dictionary<int, CfgTable> classList)
		{
			// The file name must contain a dot before its extension: "Game.Lang.xlsx" gives
			// namespace "Game" and class "Lang". Without a dot LastIndexOf returns -1 and
			// Substring throws, which S_ReadData catches.
			string fileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
			int lastField = fileName.LastIndexOf('.');
			string namespaceName = fileName.Substring(0, lastField);
			string className     = fileName.Substring(lastField + 1);
			lastField = filePath.LastIndexOf('.');
			var codeFilePath = filePath.Substring(0, lastField);
			// filePath must lie under Application.dataPath: with dataPath "/p/Assets" and file
			// "/p/Assets/Cfg/Game.Lang.xlsx", this yields "Cfg/Game.Lang", the extension-less path
			// inside Assets.
			codeFilePath = codeFilePath.Remove(0, Application.dataPath.Length+1);
			//---------Code-----------//
			System.Text.StringBuilder ssb = new System.Text.StringBuilder();
			string codeHead = 
@"
using System;
using UnityEngine;
using UnityEngine.UI;
using UI00;
using System.Collections.Generic;
using CCUtil;
using CSUtils;
/// <summary>
/// 语言配置表
/// 当前代码为自动生成
/// </summary>
namespace #namespace {
    public class #className : CLanguageBase {
        protected int currentLanguageType;
        protected Dictionary<string, Dictionary<string, string>> dataDicDic;
        #region------工具方法-----------
        //protected override int GetCurrentLanguageType() { return currentLanguageType; }
        protected override Dictionary<string, Dictionary<string, string>> GetDataDicDic() { return dataDicDic; }
        protected override string GetLanguageDataPath() { return #DataPath; }
        #endregion
        protected override void S_LcadLanguageData(int LanguageType, Dictionary<string, Dictionary<string, string>> dataDicDic) {
            currentLanguageType = LanguageType;
            this.dataDicDic = dataDicDic;
";
			// Placeholders in the template are filled in; #DataPath becomes a verbatim string
			// literal of the relative path.
			codeHead = codeHead.Replace("#namespace", namespaceName);
			codeHead = codeHead.Replace("#className", className);
			codeHead = codeHead.Replace("#DataPath", "@\"" + codeFilePath + "\"");
			ssb.Append(codeHead);
			//------方法参数赋值
			for (int i = 0; i < xls.tableList.Count; i++)
			{
				//--类名
				string className_i = xls.tableList[i].TableName;
				// The generated loader passes each table's dictionary to the nested field of the
				// same name, or logs an error when the table key is absent.
				ssb.AppendFormat("\t\t\tif (dataDicDic.ContainsKey(\"{0}\")) {{\n", className_i);
				ssb.AppendFormat("\t\t\t\t{0}.S_LcadLanguageData(dataDicDic[\"{0}\"]);\n", className_i);
				ssb.AppendFormat("\t\t\t}} else {{\n", new object[0]);
				ssb.AppendFormat("\t\t\t\t CLog.LogError(\"语言加载出错__{0}_表找不到___\");\n", className_i);
				ssb.AppendFormat("\t\t\t}}\n", new object[0]);
			}
			ssb.Append("\t\t}\n");


			string head = 
@"        
        /// <summary>
        /// explain 
        /// <para>remarks</para>
        /// </summary>
";
			//------定义变量
			for (int i = 0; i < xls.tableList.Count; i++)
			{
				//--字段
				string explainString = xls.tableList[i].GetValue(0, 0);
				// Cells (0,0) and (1,0) of each sheet become the summary and para text of the
				// generated doc comment.
				string remark = xls.tableList[i].GetValue(1, 0);
				string toClassName_i = xls.tableList[i].TableName;

				//--备注
				ssb.Append(head.Replace("explain", explainString).Replace("remarks", remark));
				//--变量
				ssb.AppendFormat("\t\tpublic _{0} {0} = new _{0}();\n", toClassName_i);
			}

			//--添加方法
			ssb.Append(
@"       
        /// <summary>
        /// 设置默认语言
        /// </summary>
        /// <param name='root'>UI物体根</param>
        public override void S_SettingDefaultLanguage(Transform root) {
");
			// Generated S_SettingDefaultLanguage looks under root for a child named after each
			// table; the empty catch in the output swallows failures such as a missing child.
			for (int i = 0; i < xls.tableList.Count; i++)
			{
				ssb.Append("\t\t\ttry{\n");
				ssb.AppendFormat("\t\t\t\t{0}.S_自动赋值到Text(root.Find(\"{0}\"));\n", xls.tableList[i].TableName);
				ssb.Append("\t\t\t} catch { }\n");
			}
			ssb.Append("\t\t}\n");

			//--类声明
			for (int i = 0; i < xls.tableList.Count; i++)
			{
				// Relies on classList having keys 0 to Count-1 in tableList order; a missing key
				// throws KeyNotFoundException before anything is written.
				WeCfg_Table excelTable = xls.tableList[i];	//--数据表
				CfgTable aClass = classList[i];				//--类声明信息
				string explainString = excelTable.GetValue(0, 0);
				string remark = excelTable.GetValue(1, 0);
				string generateClassName_i = xls.tableList[i].TableName;

				//--备注
				ssb.Append(head.Replace("explain", explainString).Replace("remarks", remark));
				//--类名
				ssb.AppendFormat("\t\tpublic class _{0} {{\n", generateClassName_i);
				// Member order inside each nested class: fields, Text lookup, auto-fill, loader,
				// then text getter.
				S_Fields(ssb, aClass);									//--变量声明
				S_GetInstance(ssb, excelTable, aClass);			//--设置方法
				S_自动赋值到Text(ssb, excelTable, aClass);			//--设置方法
				S_LcadLanguageData(ssb, excelTable, aClass);		//--设置方法
				S_GetText(ssb, excelTable, aClass);			//--设置方法
				ssb.Append("\t\t}\n");	//--类结尾
			}
			ssb.Append("\t}\n");//--类结尾
			ssb.Append("}\n");	//--命名结尾

			//--保存
			string codePath = System.IO.Path.ChangeExtension(filePath, "cs");
			// With an output head, a copy goes into the output tree at the same relative position;
			// the file next to the Excel sheet is written in every case.
			if (sourcePathHead != null) {
				string cs = codePath.Replace(sourcePathHead, outputPathHead);
				CSUtils.CLog.i ("", "保存路径==" + cs+"-----0------", true);
				CSUtils.CFile.WriteAllText (cs, ssb.ToString(), System.Text.Encoding.UTF8);
			}
			CSUtils.CLog.i ("", "保存路径==" + codePath+"-----------", true);
			CSUtils.CFile.WriteAllText (codePath, ssb.ToString(), System.Text.Encoding.UTF8);
		}

		//--设置变量信息
		private static void S_Fields(StringBuilder ssb, CfgTable aClass)
		{
			//--键 → 当前语言的文字，每个键一个变量
			ssb.Append("\t\t\tpublic Dictionary<string, string> dataDic = new Dictionary<string, string>();\n");
			// Each row id becomes a public string field, so ids must be valid C# identifiers or
			// the generated code will not compile.
			foreach (CfgRowData rowData in aClass.allId_rowDataDic.Values)
			{
				ssb.AppendFormat("\t\t\tpublic string {0};\n", rowData.id);
			}
		}

		//--对象方法
		private static void S_GetInstance(StringBuilder ssb, WeCfg_Table excelTable, CfgTable aClass)
		{
			//--root 下名字是 key 的 Text
			ssb.Append("\t\t\tpublic Text GetInstance(Transform root, string key) {\n");
			// Passing true includes inactive objects, and the first Text whose name equals the key
			// wins.
			ssb.Append("\t\t\t\tforeach (Text text in root.GetComponentsInChildren<Text>(true)) {\n");
			ssb.Append("\t\t\t\t\tif (text.name == key) { return text; }\n");
			ssb.Append("\t\t\t\t}\n");
			ssb.Append("\t\t\t\treturn null;\n");
			ssb.Append("\t\t\t}\n");
		}

		//--语言方法
		private static void S_自动赋值到Text(StringBuilder ssb, WeCfg_Table excelTable, CfgTable aClass)
		{
			ssb.Append("\t\t\tpublic void S_自动赋值到Text(Transform root) {\n");
			// Every key in dataDic is tried; keys with no matching Text are skipped.
			ssb.Append("\t\t\t\tforeach (var kv in dataDic) {\n");
			ssb.Append("\t\t\t\t\tText text = GetInstance(root, kv.Key);\n");
			ssb.Append("\t\t\t\t\tif (text != null) { text.text = kv.Value; }\n");
			ssb.Append("\t\t\t\t}\n");
			ssb.Append("\t\t\t}\n");
		}

		//--加载方法
		private static void S_LcadLanguageData(StringBuilder ssb, WeCfg_Table excelTable, CfgTable aClass)
		{
			ssb.Append("\t\t\tpublic void S_LcadLanguageData(Dictionary<string, string> dataDic) {\n");
			ssb.Append("\t\t\t\tthis.dataDic = dataDic;\n");
			// TryGetValue sets the field to null when the key is missing.
			foreach (CfgRowData rowData in aClass.allId_rowDataDic.Values)
			{
				ssb.AppendFormat("\t\t\t\tdataDic.TryGetValue(\"{0}\", out {0});\n", rowData.id);
			}
			ssb.Append("\t\t\t}\n");
		}

		//--文本方法
		private static void S_GetText(StringBuilder ssb, WeCfg_Table excelTable, CfgTable aClass)
		{
			ssb.Append("\t\t\tpublic string S_GetText(string key) {\n");
			ssb.Append("\t\t\t\tstring text;\n");
			// A missing key is logged and the key itself is returned, so the UI shows the key
			// instead of blank text.
			ssb.Append("\t\t\t\tif (dataDic.TryGetValue(key, out text)) { return text; }\n");
			ssb.AppendFormat("\t\t\t\tCLog.LogError(\"语言出错__{0}_找不到___\" + key);\n", excelTable.TableName);
			ssb.Append("\t\t\t\treturn key;\n");
			ssb.Append("\t\t\t}\n");
		}

		//--数据文件：每个表一组(sSplitGroup 分开)，组里各项 sSplitField 分开；
		//--第一项 "unitName sSplitKey2Value 表名"，其后每行一项 "键 sSplitKey2Value 语言0 sSplitKey2Value 语言1 ..."
		private static void S_SaveTxtData(string sourcePathHead, string outputPathHead, string filePath, WeCfg_Library xls, Dictionary<int, CfgTable> classList)
		{
			System.Text.StringBuilder ssb = new System.Text.StringBuilder();
			// Example for table "UI" with row "ok" and two language columns: "#unit*# )#=>( UI
			// )#&--#", then a new line with "ok )#=>( OK )#=>( Bien"; a second table starts after
			// "@#*-+@" and a new line.
			for (int i = 0; i < xls.tableList.Count; i++)
			{
				CfgTable aClass = classList[i];
				if (i > 0) { ssb.Append(sSplitGroup + "\n"); }
				ssb.Append(unitName + sSplitKey2Value + aClass.TableName);
				foreach (CfgRowData rowData in aClass.allId_rowDataDic.Values)
				{
					ssb.Append(sSplitField + "\n" + rowData.id);
					// Starts at column 1, so column 0 is not written; rowData.id takes its place
					// at the head of the entry.
					for (int c = 1; c < aClass.fieldNames.Length; c++)
					{
						ssb.Append(sSplitKey2Value + aClass.table.GetValue(rowData.row, c));
					}
				}
			}
			//--保存(和代码同一位置)
			string txtPath = System.IO.Path.ChangeExtension(filePath, "txt");
			// Follows the same two-destination rule as the generated code file.
			if (sourcePathHead != null) {
				CSUtils.CFile.WriteAllText (txtPath.Replace(sourcePathHead, outputPathHead), ssb.ToString(), System.Text.Encoding.UTF8);
			}
			CSUtils.CLog.i ("", "保存路径==" + txtPath+"-----------", true);
			CSUtils.CFile.WriteAllText (txtPath, ssb.ToString(), System.Text.Encoding.UTF8);
		}
	}
}
