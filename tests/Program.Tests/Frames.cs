using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Program.Tests
{
    /// <summary>
    /// Boots the stand-in engine in a fresh run folder, and runs frames until a condition holds
    /// (with a wall-clock limit, for work that goes over the network).
    /// </summary>
    static class Frames
    {
        public static string Boot()
        {
            var runFolder = Path.Combine(Path.GetTempPath(), "ProgramTests", Guid.NewGuid().ToString("N"));
            EngineLoop.Boot(runFolder);
            return runFolder;
        }

        public static bool RunUntil(Func<bool> done, double seconds = 10)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(1);
            }
            return done();
        }

        public static string DataDir(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "data", name);
        }

        /// <summary>A path in the repository (the folder that holds Program.csproj).</summary>
        public static string RepoDir(string relative)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Program.csproj")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, relative);
        }

        /// <summary>Copies each part's res/StreamingAssets and res/Resources into the run folder, as the player does.</summary>
        public static void CopyStreamingAssets()
        {
            foreach (var part in new[] { "001_LansaVio", "002_CourseList", "003_U3dHotfix" })
            {
                CopyDir(RepoDir(Path.Combine(part, "res", "StreamingAssets")), Application.streamingAssetsPath);
                CopyDir(RepoDir(Path.Combine(part, "res", "Resources")), Application.dataPath + "/Resources");
            }
        }

        public static void CopyDir(string from, string to)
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
