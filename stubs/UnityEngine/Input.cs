// Stand-in for UnityEngine.Input: there is no mouse or touch. The keyboard is the host's: a key the host
// presses (the player reads key names from its console) is down and held during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        End = 279,
    }

    public static class Input
    {
        private static readonly object s_lock = new object();
        private static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_frameKeys = new HashSet<KeyCode>();

        /// <summary>The host presses a key: it counts as down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            lock (s_lock)
            {
                s_pressed.Add(key);
            }
        }

        internal static void NextFrame()
        {
            lock (s_lock)
            {
                s_frameKeys = s_pressed;
                s_pressed = new HashSet<KeyCode>();
            }
        }

        /// <summary>
        /// Reads the same set as GetKeyDown, so a pressed key counts as held for one frame only,
        /// while Unity keeps GetKey true every frame until the key is released.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return s_frameKeys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_frameKeys.Contains(key);
        }

        /// <summary>
        /// Always false in this stub; Unity returns true in the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return 0; }
        }
    }
}
