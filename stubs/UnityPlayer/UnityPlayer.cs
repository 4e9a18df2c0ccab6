// Stand-in for the Unity host (the player): it does the host's part and no more. It sets the run folder,
// boots the stand-in engine, puts the shipped StreamingAssets and Resources in place, starts the course server, calls the
// [RuntimeInitializeOnLoadMethod] methods of the Program assembly, then U3dHotFixMain.Init() by name, and
// runs frames until the program quits or the frame/second limit runs out. Key names typed in its console
// are key presses.
// With --menu "<menu path>" it does the Unity Editor's part instead: the run folder is the project folder (each
// part's res/Assets and res/StreamingAssets copied into its Assets), the project's Assets scripts are compiled and
// loaded, the [InitializeOnLoad] classes' static constructors run (Program's, then the scripts'), then the
// [MenuItem] method of that path, as the Editor's menu runs it; --select and --click are the user's hands (the
// Selection before the menu, clicks on the window it opened).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CourseServer;
using UnityEditor;
using UnityEngine;

namespace UnityPlayer
{
    public static class Player
    {
        const string usage = "usage: UnityPlayer [--run <folder>] [--frames N] [--seconds S] [--menu \"<menu path>\" [--select <path>]... [--click \"<label>\"]...] [key=value ...]";

        public static int Main(string[] args)
        {
            string runFolder = "run";
            long maxFrames = long.MaxValue;
            string menuPath = null;
            var settings = new System.Collections.Generic.List<string[]>();
            var selects = new System.Collections.Generic.List<string>();
            var clicks = new System.Collections.Generic.List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--run": runFolder = args[++i]; break;
                    case "--frames": maxFrames = long.Parse(args[++i]); break;
                    case "--seconds": maxFrames = (long)Math.Ceiling(float.Parse(args[++i]) / EngineLoop.frameStep); break;
                    case "--menu": menuPath = args[++i]; break;
                    case "--select": selects.Add(args[++i]); break;
                    case "--click": clicks.Add(args[++i]); break;
                    default:
                        int eq = args[i].IndexOf('=');
                        if (eq <= 0)
                        {
                            Console.Error.WriteLine(usage);
                            return 1;
                        }
                        settings.Add(new[] { args[i].Substring(0, eq), args[i].Substring(eq + 1) });
                        break;
                }
            }

            var repo = FindRepo();
            var parts = Directory.GetDirectories(repo, "00?_*").OrderBy(p => p).ToArray();
            if (menuPath != null)
            {
                return RunMenu(menuPath, runFolder, parts, settings, selects, clicks);
            }
            EngineLoop.Boot(Path.GetFullPath(runFolder));
            foreach (var part in parts)
            {
                CopyDir(Path.Combine(part, "res", "StreamingAssets"), Application.streamingAssetsPath);
                CopyDir(Path.Combine(part, "res", "Resources"), Application.dataPath + "/Resources");
            }

            var program = Assembly.Load("Program");
            var appConfig = program.GetType("AppConfig", true);
            foreach (var kv in settings)
            {
                appConfig.GetMethod("RegisterData").Invoke(null, new object[] { kv[0], kv[1] });
            }
            int port = (int)appConfig.GetMethod("GetInt").Invoke(null, new object[] { "courseServer_port", 0, false });
            using (var server = CourseServerHost.Start(port, parts.Select(p => Path.Combine(p, "res")).ToArray()))
            {
                foreach (var method in RuntimeInitializeMethods(program))
                {
                    method.Invoke(null, null);
                }
                var main = program.GetType("U3dHotFixMain");
                if (main == null)
                {
                    Console.Error.WriteLine("UnityPlayer: U3dHotFixMain is not in the Program assembly yet; nothing to start.");
                    return 2;
                }
                main.GetMethod("Init", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
                ReadKeys();
                RunFrames(maxFrames);
            }
            return 0;
        }

        /// <summary>
        /// The Editor's part: the project is the run folder. The user's hands: each --select path (an asset, e.g. a
        /// prefab, or a scene object's path) goes into the Selection before the menu runs; each --click label clicks
        /// a control of the window the menu opened, in order. The shipped Assets and StreamingAssets files go only where
        /// the project has none; the windows still open close when the run ends, as when the Editor quits. 0 when all
        /// ran, 1 when there is no such menu, object or control.
        /// </summary>
        static int RunMenu(string menuPath, string runFolder, string[] parts, System.Collections.Generic.List<string[]> settings,
            System.Collections.Generic.List<string> selects, System.Collections.Generic.List<string> clicks)
        {
            EngineLoop.BootEditor(Path.GetFullPath(runFolder));
            foreach (var part in parts)
            {
                CopyDir(Path.Combine(part, "res", "Assets"), Application.dataPath, false);
                CopyDir(Path.Combine(part, "res", "StreamingAssets"), Application.streamingAssetsPath, false);
            }
            var program = Assembly.Load("Program");
            var appConfig = program.GetType("AppConfig", true);
            foreach (var kv in settings)
            {
                appConfig.GetMethod("RegisterData").Invoke(null, new object[] { kv[0], kv[1] });
            }
            ScriptCompilation.InitializeOnLoad(program, ScriptCompilation.CompileAssets());
            var selected = selects.Select(p => AssetDatabase.LoadMainAssetAtPath(p) ?? GameObject.Find(p)).ToArray();
            if (selected.Contains(null))
            {
                Console.Error.WriteLine("UnityPlayer: nothing to select at " + selects[Array.IndexOf(selected, null)]);
                return 1;
            }
            Selection.objects = selected;
            if (!EditorApplication.ExecuteMenuItem(menuPath))
            {
                return 1;
            }
            int result = 0;
            foreach (var label in clicks)
            {
                if (EditorWindow.focusedWindow == null || !EditorWindow.focusedWindow.Click(label))
                {
                    Console.Error.WriteLine("UnityPlayer: no control labelled " + label + " in the open window");
                    result = 1;
                    break;
                }
            }
            EditorApplication.Exit(result);
            return result;
        }

        /// <summary>
        /// The console is the keyboard: each line names a key (a KeyCode, e.g. Escape), pressed in the next frame.
        /// </summary>
        static void ReadKeys()
        {
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    if (Enum.TryParse(line.Trim(), true, out KeyCode key))
                    {
                        Input.PressKey(key);
                    }
                    else if (line.Trim().Length > 0)
                    {
                        Console.Error.WriteLine("UnityPlayer: no key named " + line.Trim());
                    }
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Frames keep pace with the wall clock, as on a device.
        /// </summary>
        static void RunFrames(long maxFrames)
        {
            var clock = Stopwatch.StartNew();
            for (long frame = 0; frame < maxFrames && !EngineLoop.isQuit; frame++)
            {
                EngineLoop.RunFrame();
                var wait = (frame + 1) * EngineLoop.frameStep - clock.Elapsed.TotalSeconds;
                if (wait > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
            }
        }

        /// <summary>
        /// BeforeSceneLoad first, then the rest, as Unity orders them.
        /// </summary>
        static MethodInfo[] RuntimeInitializeMethods(Assembly program)
        {
            var methods = program.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null);
            return methods.OrderBy(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1)
                .ToArray();
        }

        static string FindRepo()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Program.csproj")))
            {
                dir = dir.Parent;
            }
            if (dir == null)
            {
                throw new DirectoryNotFoundException("Program.csproj not found above " + AppContext.BaseDirectory);
            }
            return dir.FullName;
        }

        /// <summary>
        /// Copies the files of from into to; a file to already holds is replaced only when overwrite (the Editor's
        /// part keeps the project's own files).
        /// </summary>
        static void CopyDir(string from, string to, bool overwrite = true)
        {
            if (!Directory.Exists(from))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (overwrite || !File.Exists(target))
                {
                    File.Copy(file, target, true);
                }
            }
        }
    }
}
