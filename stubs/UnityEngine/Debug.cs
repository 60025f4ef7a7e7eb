// Stand-in for the Unity engine: Debug, logging to standard output; UnityException.
using System;
using System.Text;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    /// <summary>The engine's own exception type.</summary>
    public class UnityException : Exception
    {
    }

    /// <summary>
    /// Unlike Unity, where Debug.LogException is public and also has an overload taking a context
    /// object, this stub's LogException is internal and has no context overload.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }

        public static void LogWarning(object message) { Write(LogType.Warning, message); }

        public static void LogError(object message) { Write(LogType.Error, message); }

        /// <summary>How a script's exception is reported: the frame goes on.</summary>
        internal static void LogException(Exception e)
        {
            StringBuilder trace = new StringBuilder();
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
            {
                if (line.Contains("System.Reflection.") || line.Contains("InvokeStub_") || line.Contains(" UnityEngine.")) continue;
                if (trace.Length > 0) trace.Append('\n');
                trace.Append(line.TrimEnd('\r'));
            }
            Emit(LogType.Exception, e.GetType().Name + ": " + e.Message, trace.ToString());
        }

        private static void Write(LogType type, object message)
        {
            Emit(type, message == null ? "Null" : message.ToString(), "");
        }

        private static void Emit(LogType type, string text, string stackTrace)
        {
            string line = type == LogType.Log ? text : type + ": " + text;
            EngineHost.Logs.Add(line);
            Console.Out.WriteLine(line);
            if (stackTrace.Length > 0) Console.Out.WriteLine(stackTrace);
        }
    }
}
