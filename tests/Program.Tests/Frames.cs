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
    }
}
