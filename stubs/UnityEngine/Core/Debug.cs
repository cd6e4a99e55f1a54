// Stand-in for UnityEngine's Debug: each Log* call writes one line to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            string s = message == null ? "Null" : message.ToString();
            // Line breaks are flattened to spaces here, while Unity keeps them in the logged
            // message.
            Console.Out.WriteLine(prefix + s.Replace("\r", "").Replace("\n", " "));
            Console.Out.Flush();
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception.GetType().Name + ": " + exception.Message);
            Console.Error.WriteLine(exception);
        }
    }
}
