using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CSUtils;
using U3dHotfix.IGames;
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
        [Fact]
        public void ImageToSprite_SizesEachSelectedSpriteToItsRect()
        {
            EditorRun.Start();
            var go = new GameObject("card");
            var rt = (RectTransform)go.transform;
            rt.sizeDelta = new Vector2(120f, 40f);
            var sr = go.AddComponent<SpriteRenderer>();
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

        [Fact]
        public void GenAudoRegisterGame_ListsEveryInteractGameBaseSubclass()
        {
            var project = EditorRun.Start();
            EditorRun.Menu("U3dCore/生成命令列表");

            // The menu only gathers the assemblies; GenCode is the generator its caller runs.
            Editor_GenAudoRegisterGame.GenCode(default, null, null, null);

            var code = File.ReadAllText(Path.Combine(project, "Assets/AutoGenCode/RegisterGame_Program.cs"));
            Assert.Contains("public class RegisterGame_Program", code);
            var games = typeof(InteractGameBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(InteractGameBase))).ToArray();
            Assert.Equal(13, games.Length);
            foreach (var t in games)
            {
                Assert.Contains("LGameInfo.__Register( typeof(" + t.FullName + "),  delegate{ return new " + t.FullName + "(); });", code);
            }
            Assert.Equal(games.Length, code.Split("__Register(").Length - 1);
        }

        [Fact]
        public void IGProtocolInterface_WritesAPageAndAFormPerGameRecord()
        {
            var dir = "/Library/WebServer/Documents/ABs/" + Application.productName + "/互动API-2";
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            EditorRun.Start();

            EditorRun.Menu("小游戏/互动游戏/生成接口 xml");

            var records = typeof(IGInitData).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(IGInitData))).ToArray();
            foreach (var t in records)
            {
                var id = ((CSUtils.WeProtoCore.WeProto)Activator.CreateInstance(t)).m__typeId.c;
                var name = id + "_" + GameTypeList.gameType_gameInfoDic[id].gameTypeName;
                var page = File.ReadAllText(Path.Combine(dir, name + ".html"));
                Assert.Contains("\"name\": \"\"", page);
                Assert.Contains("CreateCard('string', ", page);
                Assert.DoesNotContain("//dataStart", page);
                Assert.Equal(id > 1002, File.Exists(Path.Combine(dir, name + ".json")));
            }
            var form = File.ReadAllText(Path.Combine(dir, "1004_调音器.json"));
            Assert.Contains("\"name\":\"1004_调音器\",\n\"type\":1004,", form);
            Assert.Contains("{\"label\":\"互动开始时,是否有3 2 1 倒计时\", \"key\":\"isHasCountDown\",  \"type\":\"switch\"", form);
            var all = File.ReadAllText(Path.Combine(dir, "igData_http.json"));
            Assert.Equal(records.Count(t => ((CSUtils.WeProtoCore.WeProto)Activator.CreateInstance(t)).m__typeId.c > 1002), all.Split("\"formJsonList\":").Length - 1);
        }
    }

    /// <summary>
    /// The Editor's part as stubs/UnityPlayer --menu plays it: a fresh project folder with each part's res/Assets
    /// and res/StreamingAssets in its Assets, the [InitializeOnLoad] static constructors run, a menu item run by
    /// its path.
    /// </summary>
    static class EditorRun
    {
        public static string Start()
        {
            var project = Path.Combine(Path.GetTempPath(), "ProgramTests", Guid.NewGuid().ToString("N"), "Project");
            EngineLoop.BootEditor(project);
            foreach (var part in new[] { "001_LansaVio", "002_CourseList", "003_U3dHotfix" })
            {
                Copy(Frames.RepoDir(Path.Combine(part, "res", "Assets")), Application.dataPath);
                Copy(Frames.RepoDir(Path.Combine(part, "res", "StreamingAssets")), Application.streamingAssetsPath);
            }
            foreach (var t in typeof(U3dUtils.GlobalAssetsUtils).Assembly.GetTypes().Where(t => t.GetCustomAttribute<InitializeOnLoadAttribute>() != null))
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            }
            return project;
        }

        /// <summary>Runs the menu item; its log must hold no exception.</summary>
        public static string Menu(string path)
        {
            var log = Capture(() => Assert.True(EditorApplication.ExecuteMenuItem(path)));
            Assert.DoesNotContain("[Exception]", log);
            return log;
        }

        /// <summary>What the action prints (it still goes to the test's output).</summary>
        public static string Capture(Action action)
        {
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

        static void Copy(string from, string to)
        {
            if (!Directory.Exists(from))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }
    }
}
