// Stand-in for UnityEngine.Application, SystemInfo and GL: run-folder paths, a Linux player platform, no device.
// Booted for the editor's part (EngineLoop.BootEditor) it answers as the Unity Editor does in edit mode: isEditor,
// not playing, dataPath = <project>/Assets.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The paths stay null until SetPaths or SetEditorPaths creates the folders under the given
    /// root, and both of these reset targetFrameRate to -1. version, productName, reachability and
    /// the graphics device are fixed values. Quit ignores its exit code and only sets
    /// EngineLoop.isQuit, and OpenURL logs the address where Unity would open it.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        LinuxEditor,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static string dataPath { get; private set; }
        public static string streamingAssetsPath { get; private set; }
        public static string persistentDataPath { get; private set; }
        public static string temporaryCachePath { get; private set; }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static string productName
        {
            get { return "Program"; }
        }

        internal static bool s_isEditor;

        public static RuntimePlatform platform
        {
            get { return s_isEditor ? RuntimePlatform.LinuxEditor : RuntimePlatform.LinuxPlayer; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static bool isEditor
        {
            get { return s_isEditor; }
        }

        public static bool isPlaying
        {
            get { return !s_isEditor; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            EngineLoop.isQuit = true;
        }

        public static void Quit(int exitCode)
        {
            EngineLoop.isQuit = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void SetPaths(string runFolder)
        {
            dataPath = MakeDir(runFolder, "Data");
            streamingAssetsPath = MakeDir(runFolder, "StreamingAssets");
            persistentDataPath = MakeDir(runFolder, "Persistent");
            temporaryCachePath = MakeDir(runFolder, "Temp");
            targetFrameRate = -1;
            s_isEditor = false;
        }

        // The editor's paths: the project's Assets folder and its StreamingAssets.
        internal static void SetEditorPaths(string projectFolder)
        {
            dataPath = MakeDir(projectFolder, "Assets");
            streamingAssetsPath = MakeDir(dataPath, "StreamingAssets");
            persistentDataPath = MakeDir(projectFolder, "Persistent");
            temporaryCachePath = MakeDir(projectFolder, "Temp");
            targetFrameRate = -1;
            s_isEditor = true;
        }

        private static string MakeDir(string root, string name)
        {
            string path = root + "/" + name;
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public static class SystemInfo
    {
        public static Rendering.GraphicsDeviceType graphicsDeviceType
        {
            get { return Rendering.GraphicsDeviceType.OpenGLCore; }
        }
    }

    public static class GL
    {
        public static void InvalidateState()
        {
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null,
        OpenGLCore,
        OpenGLES3,
        Vulkan,
        Metal,
        Direct3D11,
    }
}
