/*
 * Writes each log call as one line "[level][tag] message" to standard output: info calls use level
 * I, error calls E, and exception calls X. The context, color and StackTrace arguments are
 * accepted but not used. isLog or isShowStack only appends the calling method's name.
 */
using System;
using System.Diagnostics;

namespace CSUtils
{
    /// <summary>
    /// 日志：每条一行写到标准输出，便于读运行记录
    /// i=信息 I=带颜色信息 E/Ee=错误 Ex=异常；isLog=true 时带上调用处
    /// </summary>
    public static class CLog
    {
        public static void i(string tag, string msg, bool isLog = false)
        {
            Write("I", tag, msg, isLog);
        }

        public static void I(string tag, string msg, object context, bool isShowStack, string color)
        {
            Write("I", tag, msg, isShowStack);
        }

        public static void E(string tag, string msg, bool isLog = false, object context = null)
        {
            Write("E", tag, msg, isLog);
        }

        /// <summary>
        /// LogError has no tag, so its line starts "[E][] ".
        /// </summary>
        public static void LogError(string msg)
        {
            Write("E", "", msg, false);
        }

        public static void Ee(string tag, string msg, bool isLog = false)
        {
            Write("E", tag, msg, isLog);
        }

        public static void Ex(string tag, string msg, Exception ex = null, StackTrace st = null, object context = null)
        {
            Write("X", tag, ex == null ? msg : msg + "..." + GetInfo(ex, ""), false);
        }

        public static void Ex(string tag, Exception ex, object context = null)
        {
            Write("X", tag, GetInfo(ex, ""), false);
        }

        /// <summary>
        /// 异常信息：类型、消息，以及最内层的异常
        /// </summary>
        public static string GetInfo(Exception ex, string msg)
        {
            if (ex == null)
            {
                return msg;
            }
            // GetBaseException walks to the innermost exception; when that differs from ex, both
            // are shown, as in "TargetInvocationException: ... <= NullReferenceException: ...".
            var inner = ex.GetBaseException();
            var info = msg + ex.GetType().Name + ": " + ex.Message;
            return inner == ex ? info : info + " <= " + inner.GetType().Name + ": " + inner.Message;
        }

        static void Write(string level, string tag, string msg, bool isShowStack)
        {
            var line = "[" + level + "][" + tag + "] " + msg;
            if (isShowStack)
            {
                // Frame 2 skips Write and the public method that called it, so the name shown is
                // the code that called the logger.
                var frame = new StackFrame(2, false).GetMethod();
                if (frame != null)
                {
                    line += "  (at " + frame.DeclaringType?.Name + "." + frame.Name + ")";
                }
            }
            Console.WriteLine(line);
        }
    }
}
