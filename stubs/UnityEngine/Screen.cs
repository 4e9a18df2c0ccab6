// Stand-in for UnityEngine.Screen: a 1920x1080 screen held as plain settings.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation,
        Landscape = LandscapeLeft,
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920x1080 until SetResolution or Reset changes them; Unity reports the real
        /// window or display size.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static float dpi { get; set; } = 160f;

        // A desktop screen: no notch, the safe area is the whole screen.
        public static Rect safeArea
        {
            get { return new Rect(0, 0, width, height); }
        }

        /// <summary>
        /// The new size applies at once here, while Unity switches resolution only after the
        /// current frame finishes.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            width = 1920;
            height = 1080;
            fullScreen = true;
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = SleepTimeout.SystemSetting;
            dpi = 160f;
        }
    }
}
