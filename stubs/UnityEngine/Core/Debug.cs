// Stand-in for UnityEngine.Debug: the log goes to standard output (Engine.Output); errors are also kept in Engine.Errors.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true here; in Unity only the editor and development builds report true.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(string prefix, object message)
        {
            Engine.Output.WriteLine(prefix + (message ?? "Null"));
            Engine.Output.Flush();
        }

        public static void Log(object message) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("[Warning] ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("[Warning] ", string.Format(format, args)); }

        public static void LogError(object message)
        {
            Engine.Errors.Add(Convert.ToString(message));
            Write("[Error] ", message);
        }

        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            Engine.Errors.Add(exception.GetType().Name + ": " + exception.Message);
            Write("[Exception] ", exception.ToString());
        }
    }
}
