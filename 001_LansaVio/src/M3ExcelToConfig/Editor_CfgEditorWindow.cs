/*
 * Unity editor window that lists .xlsx or .csv files under a chosen directory, lets the user tick
 * them, and hands the ticked paths to a generator that writes code, text or bytes. The menu entry
 * opens the window and calls _Init, which restores the saved source and code directories and then
 * scans. The toolbar tab chooses both the extension and whether only files with "language" in
 * their names are kept, and FindFile rebuilds the list whenever the tab changes or the refresh
 * button is pressed. Each generate button gathers the ticked entries, resets logging and name
 * tags, and calls GenData with its mode; closing the window writes the directories and tick states
 * back to disk.
 */
using System.Collections.Generic;
using System.IO;
using UnityEditor;
using UnityEngine;
using System;
using System.Text;
using CSUtils;
using U3dUtils;

namespace M3ExcelToConfig
{
    public class Editor_CfgEditorWindow : EditorWindow
    {
        /// <summary>
        /// One listed file; its key in path_objDic is the same path relative to the scanned
        /// directory.
        /// </summary>
        class CFileInfo
        {
            public string o_fullName;//真实系统路径

            public string o_filePath;

            public string o_name;

            public string sourceFileDir;

            public int fileType;//0=xlsx  1=language  2=csv  3=csv_language

            public bool isSelect;

            public CFileInfo(string fullName, string o_name, string sourceFileDir)
            {
                this.o_fullName = fullName;

                this.o_name = o_name;

                this.sourceFileDir = sourceFileDir;

                // Cuts off the directory prefix, for example fullName "/p/Assets/a/b.xlsx" with
                // sourceFileDir "/p/Assets" gives "/a/b.xlsx"; fullName has to start with
                // sourceFileDir.
                this.o_filePath = fullName.Substring(sourceFileDir.Length);
            }
        }

        const string tag = "CExcelEditorWindow";


        /// <summary>
        /// The saved file holds the source directory and the code directory on two lines, each
        /// starting with a █ marker, followed by one line per listed file.
        /// </summary>
        string cfgSavePath;//配置保存位置


        string sourceFileDir;//加载目录


        string codeTargetDir;//生成的代码目录






        /// <summary>
        /// 文件规则
        /// </summary>
        string[] fileTypeArr = { "Excel-cfg", "Excel-Language", "csv-cfg", "csv-Language" };

        /// <summary>
        /// Chooses which of the two buttons is drawn; each press flips it, so successive presses
        /// alternate between ticking and unticking every listed file of the current tab.
        /// </summary>
        bool isSelectAll = false;

        int groupIndex;


        int fileTypeIndex;


        /// <summary>
        /// Set by the most recent scan; GenData uses it to choose between the language generator
        /// and the config generator.
        /// </summary>
        bool isLanguage;


        /// <summary>
        /// Set by FindFile from the tab index and passed unchanged to the config generator.
        /// </summary>
        Editor_ExcelTools.EWeFileType fileType;

        /// <summary>
        /// Keyed by relative path and cleared on every scan, so it only ever holds the files of the
        /// current tab.
        /// </summary>
        Dictionary<string, CFileInfo> path_objDic = new Dictionary<string, CFileInfo>();



        GUILayoutOption[] width150 = new GUILayoutOption[] { GUILayout.Width(150), GUILayout.Height(30) };



        /// <summary>
        /// Passed to BeginScrollView as the list's scroll position, not used as a size; it starts
        /// at (1200, 600).
        /// </summary>
        Vector2 planeSize = new Vector2(1200, 600);

        /// <summary>
        /// GetWindow reuses an already open window of this type; _Init runs after Show, so each
        /// menu call reloads the saved settings and rescans.
        /// </summary>
        [MenuItem("U3dCore/TxtData/Excel生成Config--窗口")]
        static void Init()
        {
            CLogCat.GetInstance().Init(true, true);


            Editor_CfgEditorWindow window = (Editor_CfgEditorWindow)EditorWindow.GetWindow(typeof(Editor_CfgEditorWindow), false, "表格预览框");

            window.Show();

            window._Init();

        }


        void _Init()
        {
            cfgSavePath = Application.persistentDataPath + "/EditorData/CExcelEditorWindow.txt";//获取数据

            // dataPath is only the default; DataLoad may then replace it with the saved directory
            // before the scan.
            sourceFileDir = Application.dataPath;
            DataLoad();

            LoadExcel(sourceFileDir);//获取excel 文件
        }

        private void LoadExcel(string targetDir)
        {

            // A directory that does not exist leaves the current list as it was.
            if (!Directory.Exists(targetDir))
            {

                return;
            }

            var dirInfo = new DirectoryInfo(targetDir);
            // Using DirectoryInfo.FullName makes the prefix length match the full paths that
            // Directory.GetFiles returns, so the Substring cuts in SelectAddFile line up.
            sourceFileDir = dirInfo.FullName;//默认值

            FindFile(fileTypeIndex);
        }

        private void FindFile(int fileTypeIndex)
        {
            path_objDic.Clear();

            // Tabs 0 and 1 scan .xlsx and tabs 2 and 3 scan .csv; the odd tabs (1 and 3) are the
            // language variants.
            if (fileTypeIndex == 0 || fileTypeIndex == 1)
            {
                fileType = Editor_ExcelTools.EWeFileType.excel;

                // Searches every subdirectory, so files in nested folders are listed under their
                // relative paths.
                var filePathArr = Directory.GetFiles(this.sourceFileDir, "*.xlsx", SearchOption.AllDirectories);

                SelectAddFile(filePathArr, fileTypeIndex == 1, sourceFileDir);

            }
            else
            {
                fileType = Editor_ExcelTools.EWeFileType.csv;

                var filePathArr = Directory.GetFiles(this.sourceFileDir, "*.csv", SearchOption.AllDirectories);

                SelectAddFile(filePathArr, fileTypeIndex == 3, sourceFileDir);
            }
        }

        private void SelectAddFile(string[] filePathArr, bool isLanguage, string sourceFileDir)
        {
            this.isLanguage = isLanguage;

            for (int i = 0; i < filePathArr.Length; i++)
            {
                string path = filePathArr[i];
                string cf = path.Substring(this.sourceFileDir.Length);

                var fileName = Path.GetFileNameWithoutExtension(path);
                var fileName2 = fileName.ToLower();
                // The test ignores case, so "UI_Language.xlsx" is listed only on a language tab
                // and "Item.xlsx" only on a config tab.
                if (isLanguage)
                {
                    if (fileName2.Contains("language"))
                    {
                        // A repeated relative key overwrites the earlier entry, and each entry
                        // records the tab it was found on, which is what the select-all buttons
                        // filter on.
                        path_objDic[cf] = new CFileInfo(path, fileName, sourceFileDir) { fileType = fileTypeIndex };

                    }
                }
                else
                {
                    if (fileName2.Contains("language"))
                    {

                    }
                    else
                    {
                        path_objDic[cf] = new CFileInfo(path, fileName, sourceFileDir) { fileType = fileTypeIndex };
                    }
                }
            }
        }

        private void OnGUI()
        {

            EditorGUILayout.BeginHorizontal();

            // Typing here changes only the field; the list is not rescanned until the refresh
            // button is pressed.
            this.sourceFileDir = EditorGUILayout.TextField(this.sourceFileDir);
            if (GUILayout.Button("刷新目录", width150))
            {
                LoadExcel(sourceFileDir);
            }
            EditorGUILayout.EndHorizontal();

            codeTargetDir = EditorGUILayout.TextField("代码保存目录", codeTargetDir);



            // The change check means a rescan happens only when the tab actually changes, not on
            // every repaint.
            EditorGUI.BeginChangeCheck();
            fileTypeIndex = GUILayout.Toolbar(fileTypeIndex, fileTypeArr, GUILayout.Width(552), GUILayout.Height(30));
            if (EditorGUI.EndChangeCheck())
            {
                FindFile(fileTypeIndex);
            }


            groupIndex = GUILayout.Toolbar(groupIndex, new string[] { "group01", "group02", "group03" }, GUILayout.Width(500), GUILayout.Height(20));

            if (isSelectAll)
            {
                if (GUILayout.Button("--全选--", width150))
                {
                    isSelectAll = !isSelectAll;

                    foreach (CFileInfo v1 in path_objDic.Values)
                    {
                        if (v1.fileType == fileTypeIndex)
                            v1.isSelect = true;
                    }
                }
            }
            else
            {
                if (GUILayout.Button("--取消全选--", width150))
                {
                    isSelectAll = !isSelectAll;

                    foreach (CFileInfo v1 in path_objDic.Values)
                    {
                        if (v1.fileType == fileTypeIndex)
                            v1.isSelect = false;
                    }

                }
            }
            planeSize = EditorGUILayout.BeginScrollView(planeSize);


            // Both toggles are bound to the same flag, so clicking either the name or the path
            // ticks the same entry.
            foreach (CFileInfo v2 in path_objDic.Values)
            {
                GUILayout.BeginHorizontal();

                v2.isSelect = GUILayout.Toggle(v2.isSelect, v2.o_name);

                v2.isSelect = GUILayout.Toggle(v2.isSelect, v2.o_filePath);

                GUILayout.EndHorizontal();
            }
            EditorGUILayout.EndScrollView();



            GUILayout.BeginHorizontal();
            // Files are passed in dictionary order with their full system paths, not their
            // relative keys.
            if (GUILayout.Button("生成 cs 和 txt", width150))//生成 cs 和 txt
            {
                List<string> sourceFilePathList = new List<string>();
                foreach (CFileInfo v2 in path_objDic.Values)
                {
                    if (v2.isSelect)
                    {
                        sourceFilePathList.Add(v2.o_fullName);
                    }
                }

                S_Init_seting();

                GenData(sourceFileDir, sourceFilePathList.ToArray(), codeTargetDir, isLanguage, fileType, Editor_ExcelTools.ExcelWe_GenType.cs);

                // Refreshing the asset database makes Unity import the files that were just
                // written; the dialog is shown once GenData returns.
                AssetDatabase.Refresh();

                EditorUtility.DisplayDialog("好消息", "    生成成功-------", "我知道了");

            }



            if (GUILayout.Button("生成  txt", width150))
            {
                List<string> sourceFilePathList = new List<string>();
                foreach (CFileInfo v2 in path_objDic.Values)
                {
                    if (v2.isSelect)
                    {
                        sourceFilePathList.Add(v2.o_fullName);
                    }
                }

                S_Init_seting();

                GenData(sourceFileDir, sourceFilePathList.ToArray(), codeTargetDir, isLanguage, fileType, Editor_ExcelTools.ExcelWe_GenType.txt);

                AssetDatabase.Refresh();

                EditorUtility.DisplayDialog("好消息", "    生成成功-------", "我知道了");

            }
            if (GUILayout.Button("生成  bytes", width150))
            {
                List<string> sourceFilePathList = new List<string>();
                foreach (CFileInfo v2 in path_objDic.Values)
                {
                    if (v2.isSelect)
                    {
                        sourceFilePathList.Add(v2.o_fullName);
                    }
                }

                S_Init_seting();

                GenData(sourceFileDir, sourceFilePathList.ToArray(), codeTargetDir, isLanguage, fileType, Editor_ExcelTools.ExcelWe_GenType.bytes);

                AssetDatabase.Refresh();

                EditorUtility.DisplayDialog("好消息", "    生成成功-------", "我知道了");

            }
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// The language path uses only the file list; the directories, file type and generation
        /// mode are passed only to the config generator.
        /// </summary>
        private void GenData(string sourceFileDir, string[] sourceFilePathArr, string codeTargetDir, bool isLanguage, Editor_ExcelTools.EWeFileType fileType, Editor_ExcelTools.ExcelWe_GenType genType)
        {
            if (isLanguage)
            {
                Excel2LanguageEditor.S_ReadData(sourceFilePathArr, null, null);
            }
            else
            {//根据语言配置生成
                Editor_ExcelTools.WeCfg_ExcelToWeProto.ExcelFileExpotCSWeProto(sourceFileDir, sourceFilePathArr, codeTargetDir, fileType, genType);

            }
        }

        /// <summary>
        /// Run before each generation, so every run starts with fresh logging settings and cleared
        /// name tags.
        /// </summary>
        public static void S_Init_seting()
        {
            CLogCat.GetInstance().Init(true, true);
            CInt4NameUtils.ClearNameTag();
        }
        /// <summary>
        /// Settings are written only when the window is destroyed, so edits made since then are
        /// lost if it never closes normally.
        /// </summary>
        private void OnDestroy()
        {
            DataSave();
        }


        void DataSave()
        {
            CLog.i(tag, "生成  ExcelConfigInfo.txt-----配置文件----" + cfgSavePath);

            StringBuilder cfgStr = new StringBuilder();

            // Code point 9608 is the █ marker that DataLoad checks, for example "█C:/src" followed
            // by CRLF.
            cfgStr.Append(string.Format("{0}{1}\r\n",char.ConvertFromUtf32( 9608),sourceFileDir));

            cfgStr.Append(string.Format("{0}{1}\r\n", char.ConvertFromUtf32(9608), codeTargetDir));//█


            foreach (var item in path_objDic)
            {
                // Each entry is written as its relative path, the marker and the tick state, for
                // example "/a/b.xlsx█True".
                cfgStr.Append(string.Format("{0}{1}{2}\r\n", item.Key, char.ConvertFromUtf32(9608), item.Value.isSelect));
            }

            CFile.WriteAllText(cfgSavePath, cfgStr.ToString(), "");
        }
        /// <summary>
        /// Expects the layout written by DataSave: the first two lines are read as the directories,
        /// with the leading marker stripped; the per-file lines are visited but none of their tick
        /// states are restored.
        /// </summary>
        void DataLoad()
        {
            if (!File.Exists(cfgSavePath))
                return;
            string[] lineArr = File.ReadAllLines(cfgSavePath);

            if (lineArr[0].StartsWith("█"))
            {
                sourceFileDir = lineArr[0].Substring(1);
            }

            if (lineArr[1].StartsWith("█"))
            {
                codeTargetDir = lineArr[1].Substring(1);
            }

            for (int i = 2; i < lineArr.Length; i++)
            {
                string line = lineArr[i];
            }
        }
    }
}
