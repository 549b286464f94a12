// Stand-in for UnityEngine's Debug: Log to standard output, warnings and errors to standard error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        /// <summary>Every exception logged since Engine.Reset(), for tests (not in Unity).</summary>
        public static readonly List<Exception> loggedExceptions = new List<Exception>();
        public static void LogException(Exception exception) { loggedExceptions.Add(exception); Console.Error.WriteLine("Exception: " + exception); }
    }
}
