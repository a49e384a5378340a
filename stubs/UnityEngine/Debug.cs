// Stand-in for Unity's Debug: Console.Out; errors to Console.Error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.Out.WriteLine(format, args);
        /// <summary>
        /// Unity logs the text unchanged; this stub prefixes "Error: ".
        /// </summary>
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }
}
