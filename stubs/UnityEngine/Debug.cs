// Stand-in for UnityEngine.Debug: every log call prints one line to standard output ("[Log] msg", "[Warning] msg", ...).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Every call funnels into Write, which locks so that lines written by it never interleave.
    /// </summary>
    public static class Debug
    {
        private static readonly object s_lock = new object();

        private static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // Line breaks become a literal backslash-n, so each message stays on one line; Unity
            // keeps them.
            text = text.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
            lock (s_lock)
            {
                Console.Out.WriteLine("[" + kind + "] " + text);
                Console.Out.Flush();
            }
        }

        public static void Log(object message)
        {
            Write("Log", message);
        }

        /// <summary>
        /// The context is ignored, unlike Unity, which links the Console entry to it.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write("Log", message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("Log", string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning", message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write("Warning", string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error", message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write("Error", string.Format(format, args));
        }

        // One line: the exception type, its message and the frame it was thrown from.
        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

        public static void LogException(Exception exception, Object context)
        {
            if (exception == null)
            {
                Write("Exception", "Null");
                return;
            }
            string where = "";
            string trace = exception.StackTrace;
            if (!string.IsNullOrEmpty(trace))
            {
                where = " | " + trace.Split('\n')[0].Trim();
            }
            Write("Exception", exception.GetType().FullName + ": " + exception.Message + where);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write("Assert", "Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write("Assert", message);
            }
        }
    }
}
