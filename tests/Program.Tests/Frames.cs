using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            foreach (var (part, dir, into) in new[] { "001_LansaVio", "002_CourseList", "003_U3dHotfix" }
                .SelectMany(p => new[] { (p, "StreamingAssets", Application.streamingAssetsPath), (p, "Resources", Application.dataPath + "/Resources") }))
            {
                var from = RepoDir(Path.Combine(part, "res", dir));
                if (!Directory.Exists(from))
                {
                    continue;
                }
                foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    var to = Path.Combine(into, Path.GetRelativePath(from, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(file, to, true);
                }
            }
        }
    }
}
