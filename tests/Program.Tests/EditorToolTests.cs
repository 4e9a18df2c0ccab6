/*
 * Tests that run each editor tool through EditorApplication.ExecuteMenuItem inside a fresh
 * temporary project, then check the files and static dictionaries the tool leaves behind.
 * EditorRun holds the shared steps. Start boots the Editor on a new folder, copies in the parts'
 * resources and compiles the scripts, so every test calls it before writing assets or workbooks.
 * Workbook writes .xlsx files with NPOI, and Sheet reads them back. RecordClasses drives the
 * config window and recompiles. Menu and Capture swap Console.Out to collect what a tool logs.
 */
using System;
using System.IO;
using System.Linq;
using CSUtils;
using CSUtils.WeProtoCore;
using Editor_U3dUtils;
using NPOI.XSSF.UserModel;
using U3dGame;
using U3dHotfix.IGames;
using U3dUtils;
using UnityEditor;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The editor tools, each run through its menu item as the player's --menu runs it, in a fresh project
    /// folder, on small data the test makes.
    /// </summary>
    public class EditorToolTests
    {
        /// <summary>
        /// Two objects are selected: one with a SpriteRenderer and a 2x scale, and one plain object
        /// with a 3x scale. The tool turns the rendered one to Sliced mode, sized to its 120 by 40
        /// rect, with its scale reset to one. The plain object keeps its 3x scale, so only objects
        /// that carry a sprite are changed.
        /// </summary>
        [Fact]
        public void ImageToSprite_SizesEachSelectedSpriteToItsRect()
        {
            EditorRun.Start();
            var go = new GameObject("card");
            var rt = (RectTransform)go.transform;
            rt.sizeDelta = new Vector2(120f, 40f);
            var sr = go.AddComponent<SpriteRenderer>();
            // The 2x scale is what the tool must undo; afterwards the sprite's size alone carries
            // the rect's 120 by 40.
            go.transform.localScale = new Vector3(2f, 2f, 1f);
            var plain = new GameObject("plain");
            plain.transform.localScale = new Vector3(3f, 3f, 1f);
            Selection.objects = new UnityEngine.Object[] { go, plain };

            EditorRun.Menu("GameObject/..Rect精灵匹配");

            Assert.Equal(SpriteDrawMode.Sliced, sr.drawMode);
            Assert.Equal(new Vector2(120f, 40f), sr.size);
            Assert.Equal(Vector3.one, go.transform.localScale);
            Assert.Equal(new Vector3(3f, 3f, 1f), plain.transform.localScale);
        }

        /// <summary>
        /// The generated RegisterGame_Program.cs must hold exactly one __Register line per
        /// InteractGameBase subclass, each built with that type's full name.
        /// </summary>
        [Fact]
        public void GenAudoRegisterGame_ListsEveryInteractGameBaseSubclass()
        {
            var project = EditorRun.Start();
            EditorRun.Menu("U3dCore/生成命令列表");

            var code = File.ReadAllText(Path.Combine(project, "Assets/AutoGenCode/RegisterGame_Program.cs"));
            Assert.Contains("public class RegisterGame_Program", code);
            // IsSubclassOf leaves out InteractGameBase itself and takes in indirect subclasses as
            // well.
            var games = typeof(InteractGameBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(InteractGameBase))).ToArray();
            // Pinning the count at 13 makes an added or removed game show up here, not only as a
            // different file.
            Assert.Equal(13, games.Length);
            foreach (var t in games)
            {
                Assert.Contains("LGameInfo.__Register( typeof(" + t.FullName + "),  delegate{ return new " + t.FullName + "(); });", code);
            }
            // Splitting on "__Register(" gives n+1 pieces for n occurrences, so 13 entries give 14
            // pieces. Subtracting one catches duplicates or extra entries that the Contains checks
            // alone would miss.
            Assert.Equal(games.Length, code.Split("__Register(").Length - 1);
        }

        /// <summary>
        /// The tool writes into an absolute folder named after Application.productName, outside the
        /// temporary project. It holds one page per IGInitData record, a form for later ids, and
        /// igData_http.json for them all.
        /// </summary>
        [Fact]
        public void IGProtocolInterface_WritesAPageAndAFormPerGameRecord()
        {
            var dir = "/Library/WebServer/Documents/ABs/" + Application.productName + "/互动API-2";
            // Files left from an earlier run would otherwise satisfy the File.Exists checks below.
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            EditorRun.Start();

            EditorRun.Menu("小游戏/互动游戏/生成接口 xml");

            var records = typeof(IGInitData).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(IGInitData))).ToArray();
            foreach (var t in records)
            {
                // Each record's id is read from a fresh instance's m__typeId.c. The file name
                // joins it with the game type name from GameTypeList, so an id missing from
                // gameType_gameInfoDic throws here.
                var id = ((CSUtils.WeProtoCore.WeProto)Activator.CreateInstance(t)).m__typeId.c;
                var name = id + "_" + GameTypeList.gameType_gameInfoDic[id].gameTypeName;
                var page = File.ReadAllText(Path.Combine(dir, name + ".html"));
                Assert.Contains("\"name\": \"\"", page);
                Assert.Contains("CreateCard('string', ", page);
                Assert.DoesNotContain("//dataStart", page);
                // A list field's sample elements are values, not the list's type name.
                Assert.DoesNotContain("\"System.String[]\"", page);
                Assert.Equal(id > 1002, File.Exists(Path.Combine(dir, name + ".json")));
            }
            var form = File.ReadAllText(Path.Combine(dir, "1004_调音器.json"));
            // The form's name field repeats the file name, and its type field is the numeric id.
            Assert.Contains("\"name\":\"1004_调音器\",\n\"type\":1004,", form);
            Assert.Contains("{\"label\":\"互动开始时,是否有3 2 1 倒计时\", \"key\":\"isHasCountDown\",  \"type\":\"switch\"", form);
            // An enum field is a select of its values, named by its explain text.
            Assert.Contains("\"key\":\"video_adapt\",  \"type\":\"select\",  \"list\":[{\"value\":\"0\", \"name\":\"0=短边适配\"},{\"value\":\"1\", \"name\":\"1=长边适配\"},{\"value\":\"5\", \"name\":\"5=拉伸全屏适配\"}]",
                File.ReadAllText(Path.Combine(dir, "1003_视频播放器.json")));
            // Record 1014 writes its form into a subfolder named after itself rather than beside
            // the others.
            var rhythm = File.ReadAllText(Path.Combine(dir, "1014_六线谱/游戏谱.json"));
            Assert.Contains("\"key\":\"showChordType\",  \"type\":\"select\",  \"list\":[{\"value\":\"0\", \"name\":\"0=显示和弦图,显示指法\"},", rhythm);
            // The sample data sits as a string inside the form, so its quotes come out
            // backslash-escaped.
            Assert.Contains("\\\"lyricsType\\\": 0,", rhythm);
            var all = File.ReadAllText(Path.Combine(dir, "igData_http.json"));
            // Well-formed, also where an enum's explain text does not match its values (getPastState).
            Assert.Equal(System.Text.Json.JsonValueKind.Array, System.Text.Json.JsonDocument.Parse(all).RootElement.ValueKind);
            // igData_http.json must parse as a JSON array and hold one formJsonList per record
            // with an id above 1002.
            Assert.Equal(records.Count(t => ((CSUtils.WeProtoCore.WeProto)Activator.CreateInstance(t)).m__typeId.c > 1002), all.Split("\"formJsonList\":").Length - 1);
        }

        /// <summary>
        /// Scanning writes _assetArr.txt from the ResourcesAB files whose names start with an id.
        /// The player then loads that index back, and a later scan drops a deleted asset.
        /// </summary>
        [Fact]
        public void GlobalAssets_ScanWritesTheIndex_AndThePlayerReadsItBack()
        {
            var project = EditorRun.Start();
            // The two Hero prefabs are written with 1_1_1_2 first, to show that the index sorts by
            // id and not by creation order. The Editor folder, the file without an id, the .md
            // file and the file outside ResourcesAB are all absent from the expected index.
            EditorRun.Asset("Assets/Game/ResourcesAB/Prefab/1_1_1_2_Hero.prefab");
            EditorRun.Asset("Assets/Game/ResourcesAB/Prefab/1_1_1_1_Hero.prefab");
            EditorRun.Asset("Assets/Game/ResourcesAB/Icon/1_3_1_1_Icon.png");
            EditorRun.Asset("Assets/Game/ResourcesAB/Editor/1_1_9_9_Tool.prefab");
            EditorRun.Asset("Assets/Game/ResourcesAB/Prefab/NoId.prefab");
            EditorRun.Asset("Assets/Game/ResourcesAB/readme.md");
            EditorRun.Asset("Assets/Game/Scenes/1_1_8_8_Scene.prefab");

            EditorRun.Menu("U3dCore/TxtData/工具/TxtData.txt..全部重新加载");

            var lines = File.ReadAllLines(Path.Combine(project, "Assets/StreamingAssets/_assetArr.txt"));
            // Each asset takes two lines. The first is "▅id▅n"; the second is tab-indented and
            // holds n, the lower-cased path, the file name without extension and 0. In these cases
            // n equals the id's second part: 1 for the 1_1 prefabs and 3 for the 1_3 icon.
            Assert.Equal(new[]
            {
                "▅1_1_1_1▅1", "\t▌1▌assets/game/resourcesab/prefab/1_1_1_1_hero.prefab▌1_1_1_1_Hero▌0",
                "▅1_1_1_2▅1", "\t▌1▌assets/game/resourcesab/prefab/1_1_1_2_hero.prefab▌1_1_1_2_Hero▌0",
                "▅1_3_1_1▅3", "\t▌3▌assets/game/resourcesab/icon/1_3_1_1_icon.png▌1_3_1_1_Icon▌0",
            }, lines);
            // The second "Hero" (in orderId order) gets its own strId.
            Assert.Equal(CInt4.Get(1, 1, 1, 1), Editor_GlobalAssetsUtils.strId_objDic["Hero"].parentObj.onlyPath);
            Assert.Equal(CInt4.Get(1, 1, 1, 2), Editor_GlobalAssetsUtils.strId_objDic["Hero%2"].parentObj.onlyPath);
            Assert.Equal("1_1_1_2_Hero%2", Editor_GlobalAssetsUtils.assetsPath_fileInfoDic["assets/game/resourcesab/prefab/1_1_1_2_hero.prefab"].newName);

            // The player reads the index from its StreamingAssets.
            var runFolder = Frames.Boot();
            // Once Frames.Boot switches to the player, streamingAssetsPath points at the player's
            // run folder, so the index has to be copied there.
            File.Copy(Path.Combine(project, "Assets/StreamingAssets/_assetArr.txt"), Path.Combine(Application.streamingAssetsPath, "_assetArr.txt"));
            // The dictionary is static and outlives the Editor run, so it is cleared to make its
            // keys come only from this file.
            GlobalAssetsUtils.onlyPath_globalObjDic.Clear();
            GlobalAssetsUtils.LoadData();
            // The keys come back in file order, so the sorted index gives 1_1_1_1, 1_1_1_2,
            // 1_3_1_1.
            Assert.Equal(new[] { "1_1_1_1", "1_1_1_2", "1_3_1_1" }, GlobalAssetsUtils.onlyPath_globalObjDic.Keys.Select(k => k.strId));
            var icon = GlobalAssetsUtils.GetGlobalObj(CInt4.Get(1, 3, 1, 1));
            Assert.Equal(EAssetType.Sprite, icon.assetType);
            Assert.Equal("1_3_1_1_Icon", icon.name);
            Assert.Equal("assets/game/resourcesab/icon/1_3_1_1_icon.png", icon.assetsPath);

            // Back in the Editor, an asset deleted there leaves the index at the next scan.
            EngineLoop.BootEditor(project);
            File.Delete("Assets/Game/ResourcesAB/Prefab/1_1_1_2_Hero.prefab");
            EditorRun.Menu("U3dCore/TxtData/工具/TxtData.txt..全部重新加载");
            Assert.Equal(lines.Take(2).Concat(lines.Skip(4)), File.ReadAllLines(Path.Combine(project, "Assets/StreamingAssets/_assetArr.txt")));
        }

        /// <summary>
        /// A sheet becomes a record class, then per-asset .txtData files and one packed .byte.txt.
        /// Scanning and repacking give identical bytes, and the export back to Excel restores the
        /// rows while leaving other sheets alone.
        /// </summary>
        [Fact]
        public void ObjExcel_SheetToRecordClass_ToTxtDataAndBytes_AndBackToExcel()
        {
            var project = EditorRun.Start();
            EditorRun.Asset("Assets/Game/ResourcesAB/Prefab/1_1_1_1_Hero.prefab");
            EditorRun.Asset("Assets/Game/ResourcesAB/Icon/1_3_1_1_Icon.png");
            // An id whose second part names no asset type is logged; the tools go on.
            EditorRun.Asset("Assets/Game/ResourcesAB/Prefab/1_7_1_1_Door.prefab");
            // The workbook sits in the package project beside this one.
            var xlsx = Path.GetFullPath(Path.Combine(project, "../U3d_Packages/Assets/U3dCore/ResourcesAB/ObjExcel/Excel_ObjCfg.xlsx"));
            // The layout is: row 0 the type id and a display name, row 1 field names, row 2 field
            // types, row 3 explain texts, and data from row 4 on. A string[] cell separates its
            // items with "|", so "a|b" reads as { "a", "b" }.
            EditorRun.Workbook(xlsx, ("TestCfg", new[]
            {
                new[] { "10_4_99_1", "测试配置" }, new[] { "onlyPath", "hp", "speed", "tags" }, new[] { "CInt4", "int", "float", "string[]" }, new[] { "资源编号", "生命", "速度", "标签" },
                new[] { "1_1_1_1", "5", "1.5", "a|b" },
                new[] { "1_3_1_1", "9", "0.5", "c" },
            }), ("Notes", new[] { new[] { "说明" } }));

            // The sheet's record class is the project's script: written by the config window, compiled by the Editor.
            var log = EditorRun.RecordClasses(xlsx);
            // Data generation runs in the same click as the class is written, before the class
            // exists, so it only logs the sheet and its id.
            Assert.Contains("记录类还没编译进来，没有生成数据......TestCfg......10_4_99_1", log);
            Assert.Contains("public class TestCfg : ExcelCfgBase", File.ReadAllText(Path.Combine(project, "Assets/Cfg/TestCfg.cs")));

            // The scan runs before the Excel conversion, which must find the assets named by each
            // row's onlyPath.
            EditorRun.Menu("U3dCore/TxtData/工具/TxtData.txt..全部重新加载");
            EditorRun.Menu("U3dCore/TxtData/Prefab生成Excel/Excel ---> TxtData.txt 和 bytes.txt");

            // Each asset's file holds an array with exactly one record here: one sheet, and one
            // row per asset.
            var heroCfg = Assert.Single(WeProto.DeSerializationString<WeProto[]>(File.ReadAllText(Path.Combine(project, "assets/game/ResourcesAB/.txtData/1_1_1_1.txt"))));
            Assert.Equal("TestCfg", heroCfg.GetType().Name);
            Assert.Equal(5, heroCfg["hp"]);
            Assert.Equal(new[] { "a", "b" }, heroCfg["tags"]);
            var iconCfg = Assert.Single(WeProto.DeSerializationString<WeProto[]>(File.ReadAllText(Path.Combine(project, "assets/game/ResourcesAB/.txtData/1_3_1_1.txt"))));
            Assert.Equal(0.5f, iconCfg["speed"]);
            // The packed file sits beside the workbook. It is an array of CWeArr, one per asset in
            // id order, each carrying that asset's records, so arr[1] is 1_3_1_1 with hp 9.
            var packed = File.ReadAllBytes(xlsx + ".byte.txt");
            var arr = (WeProto[])WeProto.DeSerializationByte(packed, out bool isList);
            Assert.Equal(new[] { "1_1_1_1", "1_3_1_1" }, arr.Cast<CWeArr>().Select(a => a.onlyPath.strId));
            Assert.Equal(9, Assert.Single(((CWeArr)arr[1]).weProtoArr)["hp"]);

            // The next scan loads each asset's configs; packing them again gives the same file.
            EditorRun.Menu("U3dCore/TxtData/工具/刷新修复.TxtData.txt");
            var hero = GlobalObj.GetObj(CInt4.Get(1, 1, 1, 1));
            Assert.Equal("assets/game/ResourcesAB/.txtData/1_1_1_1.txt", hero.m_prefabTxtData.saveTxtDataAssetsPath);
            var cfg = Assert.Single(hero.m_prefabTxtData.typeId_partCfgDic.Values);
            Assert.Equal(CInt4.Get(1, 1, 1, 1), cfg.onlyPath);
            Assert.Equal(1.5f, cfg["speed"]);
            EditorRun.Menu("U3dCore/TxtData/Prefab生成Excel/.TxtData.txt文件 --> AlltxtData.byte.txt");
            // Repacking from the .txtData files alone must reproduce the bytes packed straight
            // from Excel, so nothing is lost or reordered on the way.
            Assert.Equal(packed, File.ReadAllBytes(xlsx + ".byte.txt"));

            // Back to Excel: one sheet per record type, a row per asset; the workbook's other sheets stay.
            EditorRun.Menu("U3dCore/TxtData/Prefab生成Excel/.TxtData.txt文件 生成Excel-强制覆盖");
            // The Notes sheet survives the forced overwrite unchanged, and the rebuilt TestCfg
            // keeps its four header rows, so data again starts at index 4.
            Assert.Equal(new[] { "说明" }, Assert.Single(EditorRun.Sheet(xlsx, "Notes")));
            var sheet = EditorRun.Sheet(xlsx, "TestCfg");
            Assert.Equal(new[] { "10_4_99_1", "测试配置" }, sheet[0]);
            Assert.Equal(new[] { "onlyPath", "hp", "speed", "tags" }, sheet[1]);
            Assert.Equal(new[] { "1_1_1_1", "5", "1.5", "a|b" }, sheet[4]);
            Assert.Equal(new[] { "1_3_1_1", "9", "0.5", "c" }, sheet[5]);
        }

        /// <summary>
        /// The class is compiled from a clean sheet first; then the workbook is rewritten with
        /// slips. Packing must log each problem and still keep the good cells.
        /// </summary>
        [Fact]
        public void ObjExcel_ReportsEmptyAndMalformedSheets_AndPacksTheGoodRows()
        {
            var project = EditorRun.Start();
            var xlsx = Path.GetFullPath(Path.Combine(project, "../U3d_Packages/Assets/U3dCore/ResourcesAB/ObjExcel/Excel_ObjCfg.xlsx"));
            // The same title row is reused so the rewritten sheet keeps the type id of the
            // compiled class.
            var title = new[] { "10_4_99_2", "测试配置2" };
            // This sheet has no data rows, so only the class is generated from it.
            EditorRun.Workbook(xlsx, ("PowerCfg", new[] { title, new[] { "onlyPath", "hp", "speed" }, new[] { "CInt4", "int", "float" }, new[] { "", "", "" } }));
            EditorRun.RecordClasses(xlsx);
            // Later the user adds sheets, a column the class lacks and rows with slips.
            EditorRun.Workbook(xlsx,
                ("Empty", new string[0][]),
                ("Notes", new[] { new[] { "说明" }, new[] { "随便写的" } }),
                ("PowerCfg", new[]
                {
                    title, new[] { "onlyPath", "hp", "speed", "power" }, new[] { "CInt4", "int", "float", "int" }, new[] { "", "", "", "" },
                    new[] { "1_1_1_1", "x", "2.5", "3" },
                    new[] { "hero", "4", "1", "1" },
                }));

            // Row and column numbers in the log are 1-based. Row index 4 is "第5行", column index 1
            // is "第2列", and the "hero" row at index 5 is "第6行".
            var log = EditorRun.Menu("U3dCore/TxtData/Prefab生成Excel/Excel ---> bytes.txt");

            Assert.Contains("空表......" + xlsx + "......Empty", log);
            Assert.Contains("不是记录表......Notes......A1=说明", log);
            Assert.Contains("没有字段......PowerCfg......power", log);
            Assert.Contains("数据错误......PowerCfg......第5行第2列......hp='x'", log);
            Assert.Contains("资源Id错误......PowerCfg......第6行......'hero'", log);
            var arr = (WeProto[])WeProto.DeSerializationByte(File.ReadAllBytes(xlsx + ".byte.txt"), out bool isList);
            // Only the 1_1_1_1 row is packed; the row whose id cannot be read is left out.
            var cfg = Assert.Single(((CWeArr)Assert.Single(arr)).weProtoArr);
            // The unreadable 'x' leaves hp at 0, while the same row's good speed of 2.5 is kept.
            Assert.Equal(0, cfg["hp"]);
            Assert.Equal(2.5f, cfg["speed"]);
        }

        /// <summary>
        /// The config window, set to the project's Cfg folder, turns Template.xlsx's sheet into a
        /// class named after the sheet, plus .txt and .bytes data. On exit it saves its folders and
        /// selection.
        /// </summary>
        [Fact]
        public void CfgEditorWindow_GeneratesTheRecordClassAndItsData()
        {
            var project = EditorRun.Start();
            EditorRun.Workbook(Path.Combine(project, "Assets/Cfg/Template.xlsx"), ("Template_Prefab", new[]
            {
                new[] { "10_4_22_5", "模板.Cfg物体" }, new[] { "onlyPath", "o_constant", "o_explain" }, new[] { "CInt4", "string", "string" }, new[] { "物体编号", "常量", "解释" },
                new[] { "1_1_1_1", "A", "甲" },
                new[] { "1_1_1_2", "B", "乙" },
            }));
            EditorRun.Workbook(Path.Combine(project, "Assets/Cfg/Game.UI_Language.xlsx"), ("Login", new[] { new[] { "登录" } }));

            EditorRun.Menu("U3dCore/TxtData/Excel生成Config--窗口");
            var window = EditorWindow.GetWindow(typeof(M3ExcelToConfig.Editor_CfgEditorWindow), false, null);
            // The language workbook gives false here, while Template can be clicked; the two
            // generate buttons then act on that selection.
            Assert.False(window.Click("Game.UI_Language"));
            Assert.True(window.Click("Template"));
            Assert.True(window.Click("生成 cs 和 txt"));
            Assert.True(window.Click("生成  bytes"));

            var code = File.ReadAllText(Path.Combine(project, "Assets/Cfg/Template_Prefab.cs"));
            // The title row supplies the attribute's four id parts and its name. The class is
            // named after the sheet, not the workbook.
            Assert.Contains("[ATitle4(10,4,22,5,\"模板.Cfg物体\")]\n    public class Template_Prefab : ExcelCfgBase", code);
            Assert.Contains("public static readonly CInt4 m__TypeId = CInt4.Get(10,4,22,5);", code);
            Assert.Contains("[AField(3,\"解释\", \"\",12)]\n        public string o_explain;", code);
            Assert.Contains("a_onlyPath = new AField(1, \"onlyPath\", \"物体编号\", \"\", typeof(CSUtils.CInt4), EBaseType.CInt4", code);
            Assert.Contains("case 2:\n                            this.o_constant = Convert.ToString(value);", code);
            // Read back as the app reads them, after its registration.
            AutoCodeWeProto.Register_U3dFixCommon.RegisterWeProtoType();
            var txt = WeProto.DeSerializationString<WeProto[]>(File.ReadAllText(Path.Combine(project, "Assets/Cfg/Template_Prefab.txt")));
            var bytes = (WeProto[])WeProto.DeSerializationByte(File.ReadAllBytes(Path.Combine(project, "Assets/Cfg/Template_Prefab.bytes")), out bool isList);
            // The .txt and .bytes files must give the same two records in row order.
            foreach (var records in new[] { txt, bytes })
            {
                var arr = records.Cast<M3ExcelToConfig.Template_Prefab>().ToArray();
                Assert.Equal(new[] { "1_1_1_1", "1_1_1_2" }, arr.Select(r => r.onlyPath.strId));
                Assert.Equal(new[] { "甲", "乙" }, arr.Select(r => r.o_explain));
            }

            // The window, closed when the Editor run ends, keeps its folders for the next time.
            EditorApplication.Exit(0);
            var settings = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "EditorData/CExcelEditorWindow.txt"));
            Assert.Equal("█" + Application.dataPath, settings[0]);
            Assert.Contains("/Cfg/Template.xlsx█True", settings);
        }

        /// <summary>
        /// The language workbook gives a Game.UILanguage class and one .txt of all sheets. The
        /// empty workbook and the one whose name has no dot are logged and give no class.
        /// </summary>
        [Fact]
        public void Excel2LanguageEditor_WritesTheLanguageClass_ThatSetsTheTextsPerLanguage_AndReportsBadWorkbooks()
        {
            var project = EditorRun.Start();
            var lang = Path.Combine(project, "Assets/Lang");
            // Every sheet starts with a free description row, then these three: key and language
            // columns, types, and explain texts.
            string[][] head = { new[] { "key", "zh", "en" }, new[] { "string", "string", "string" }, new[] { "键", "中文", "英文" } };
            EditorRun.Workbook(Path.Combine(lang, "Game.UILanguage.xlsx"),
                ("Login", new[] { new[] { "登录界面的文字" } }.Concat(head).Concat(new[] { new[] { "title", "登录", "Login" }, new[] { "ok", "确定", "OK" } }).ToArray()),
                ("Shop", new[] { new[] { "商店" } }.Concat(head).Concat(new[] { new[] { "buy", "购买", "Buy" } }).ToArray()));
            EditorRun.Workbook(Path.Combine(lang, "Empty.Language.xlsx"), ("Sheet1", new string[0][]));
            EditorRun.Workbook(Path.Combine(lang, "NoNamespaceLanguage.xlsx"), ("Login", new[] { new[] { "登录" } }));

            EditorRun.Menu("U3dCore/TxtData/Excel生成Config--窗口");
            var window = EditorWindow.GetWindow(typeof(M3ExcelToConfig.Editor_CfgEditorWindow), false, null);
            Assert.True(window.Click("Excel-Language"));
            Assert.True(window.Click("Game.UILanguage"));
            Assert.True(window.Click("Empty.Language"));
            Assert.True(window.Click("NoNamespaceLanguage"));
            var log = EditorRun.Capture(() => Assert.True(window.Click("生成 cs 和 txt")));

            var code = File.ReadAllText(Path.Combine(lang, "Game.UILanguage.cs"));
            Assert.Contains("namespace Game {\n    public class UILanguage : CLanguageBase {", code.Replace("\r", ""));
            Assert.Contains("protected override string GetLanguageDataPath() { return @\"Lang/Game.UILanguage\"; }", code);
            Assert.Contains("\t\tpublic class _Login {\n\t\t\tpublic Dictionary<string, string> dataDic = new Dictionary<string, string>();\n\t\t\tpublic string title;\n", code);
            // Each sheet is a unit headed "#unit*# )#=>( Sheet )#&--#". Its rows follow as key
            // )#=>( zh )#=>( en, joined by )#&--# and a newline, and units are joined by @#*-+@
            // and a newline, with no trailing separator.
            Assert.Equal("#unit*# )#=>( Login )#&--#\ntitle )#=>( 登录 )#=>( Login )#&--#\nok )#=>( 确定 )#=>( OK@#*-+@\n#unit*# )#=>( Shop )#&--#\nbuy )#=>( 购买 )#=>( Buy",
                File.ReadAllText(Path.Combine(lang, "Game.UILanguage.txt")));
            Assert.Contains("[ExcelTable] ==null-------------" + Path.Combine(lang, "Empty.Language.xlsx"), log);
            Assert.Contains("[ExcelTable] " + Path.Combine(lang, "NoNamespaceLanguage.xlsx") + "__出错_ArgumentOutOfRangeException", log);
            // Only the good workbook yields a .cs file.
            Assert.Equal(new[] { "Game.UILanguage.cs" }, Directory.GetFiles(lang, "*.cs").Select(Path.GetFileName));

            // The Editor compiles it with the project; loaded per language it sets the Texts its keys name under the
            // sheet's child of a root (the root has no "Shop": that sheet is skipped) and gives a text by key.
            dynamic language = Activator.CreateInstance(EditorRun.Compile().GetType("Game.UILanguage"));
            var root = new GameObject("UIRoot").transform;
            var login = new GameObject("Login").transform;
            login.SetParent(root);
            var title = new GameObject("title").AddComponent<UnityEngine.UI.Text>();
            // Putting title under a panel shows the lookup reaches below the sheet's direct child,
            // while ok sits directly under Login.
            title.transform.SetParent(new GameObject("panel").transform);
            title.transform.parent.SetParent(login);
            var ok = new GameObject("ok").AddComponent<UnityEngine.UI.Text>();
            ok.transform.SetParent(login);
            // Language 0 takes the first language column (zh) and 1 the second (en). Shop's "buy"
            // is still served by S_GetText although no Shop child exists under the root.
            foreach (var (type, texts) in new[] { (0, new[] { "登录", "确定", "购买" }), (1, new[] { "Login", "OK", "Buy" }) })
            {
                language.S_LoadLanguage(type);
                language.S_SettingDefaultLanguage(root);
                Assert.Equal(texts, new[] { title.text, ok.text, (string)language.Shop.S_GetText("buy") });
                Assert.Equal(texts[0], (string)language.Login.title);
            }
        }
    }

    /// <summary>
    /// The Editor's part as stubs/UnityPlayer --menu plays it: a fresh project folder with each part's res/Assets
    /// and res/StreamingAssets in its Assets, its Assets scripts compiled, the [InitializeOnLoad] static constructors
    /// run, a menu item run by its path.
    /// </summary>
    static class EditorRun
    {
        public static string Start()
        {
            // A new GUID folder per test keeps each project's files apart.
            var project = Path.Combine(Path.GetTempPath(), "ProgramTests", Guid.NewGuid().ToString("N"), "Project");
            EngineLoop.BootEditor(project);
            foreach (var part in new[] { "001_LansaVio", "002_CourseList", "003_U3dHotfix" })
            {
                // The three parts are copied in order into the booted project's Assets and
                // StreamingAssets folders.
                Frames.CopyDir(Frames.RepoDir(Path.Combine(part, "res", "Assets")), Application.dataPath);
                Frames.CopyDir(Frames.RepoDir(Path.Combine(part, "res", "StreamingAssets")), Application.streamingAssetsPath);
            }
            // Compiling after the copy lets the [InitializeOnLoad] classes see every script of
            // every part.
            Compile();
            return project;
        }

        /// <summary>The Editor's script reload: the project's Assets scripts compiled and loaded, the [InitializeOnLoad] classes run.</summary>
        public static System.Reflection.Assembly Compile()
        {
            var scripts = ScriptCompilation.CompileAssets();
            // Both the package assembly and the compiled scripts have their [InitializeOnLoad]
            // classes run.
            ScriptCompilation.InitializeOnLoad(typeof(U3dUtils.GlobalAssetsUtils).Assembly, scripts);
            return scripts;
        }

        /// <summary>An asset file of the project (its content does not matter to the tools).</summary>
        public static void Asset(string path)
        {
            // The path is relative, so it lands under the current directory, which the tests
            // expect to be the booted project.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "asset");
        }

        /// <summary>A sheet's cells as text, row by row.</summary>
        public static string[][] Sheet(string xlsx, string name)
        {
            using (var fs = File.OpenRead(xlsx))
            {
                var sheet = new XSSFWorkbook(fs).GetSheet(name);
                // LastRowNum is the last index, so one is added to it; LastCellNum is already one
                // past the last cell. Missing rows become empty arrays so that sheet[4] stays the
                // fifth row, and missing cells become "".
                return Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r))
                    .Select(row => row == null ? new string[0] : Enumerable.Range(0, row.LastCellNum).Select(c => row.GetCell(c)?.ToString() ?? "").ToArray())
                    .ToArray();
            }
        }

        /// <summary>
        /// The record classes of a workbook's sheets, as a user makes them: the config window, its folders set to the
        /// workbook's and Assets/Cfg, writes them (what it logs is returned); then the Editor compiles the scripts.
        /// </summary>
        public static string RecordClasses(string xlsx)
        {
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "EditorData"));
            // The settings are written before the window opens, so it starts with the workbook's
            // folder as its source and Assets/Cfg as its output. The "█" prefix matches the format
            // the window saves.
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, "EditorData/CExcelEditorWindow.txt"),
                new[] { "█" + Path.GetDirectoryName(xlsx), "█" + Path.Combine(Application.dataPath, "Cfg") });
            Menu("U3dCore/TxtData/Excel生成Config--窗口");
            var window = EditorWindow.GetWindow(typeof(M3ExcelToConfig.Editor_CfgEditorWindow), false, null);
            // Workbooks are listed by file name without extension.
            Assert.True(window.Click(Path.GetFileNameWithoutExtension(xlsx)));
            var log = Capture(() => Assert.True(window.Click("生成 cs 和 txt")));
            // Recompiling makes the new classes available to the menus that follow.
            Compile();
            return log;
        }

        /// <summary>A new workbook of sheets, each given by its rows of text.</summary>
        public static void Workbook(string xlsx, params (string name, string[][] rows)[] sheets)
        {
            // Each call starts a new workbook and File.Create truncates the file, so sheets from
            // an earlier call are lost.
            var wb = new XSSFWorkbook();
            foreach (var s in sheets)
            {
                var sheet = wb.CreateSheet(s.name);
                for (int r = 0; r < s.rows.Length; r++)
                {
                    var row = sheet.CreateRow(r);
                    for (int c = 0; c < s.rows[r].Length; c++)
                    {
                        row.CreateCell(c).SetCellValue(s.rows[r][c]);
                    }
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(xlsx));
            using (var fs = File.Create(xlsx))
            {
                wb.Write(fs, false);
            }
        }

        /// <summary>Runs the menu item; its log must hold no exception.</summary>
        public static string Menu(string path)
        {
            // ExecuteMenuItem is asserted true, so an unknown path fails here rather than silently
            // doing nothing.
            var log = Capture(() => Assert.True(EditorApplication.ExecuteMenuItem(path)));
            Assert.DoesNotContain("[Exception]", log);
            return log;
        }

        /// <summary>What the action prints (it still goes to the test's output).</summary>
        public static string Capture(Action action)
        {
            // The original writer is restored in finally, even when the action throws, and the
            // captured text is echoed to it so it still shows in the test's output.
            var old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
                old.Write(sw.ToString());
            }
            return sw.ToString();
        }
    }
}
