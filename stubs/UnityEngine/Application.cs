// Stand-in for UnityEngine's Application, SystemInfo and Screen (values from the GAME_* settings).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Every URL passed to OpenURL, oldest first; tests read and clear it.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        internal static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>GAME_DATA_PATH, by default "game-data" in the system temp folder; created when read.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Setting("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-data"));
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => Setting("GAME_IDENTIFIER", "com.example.headfootball");
        public static string productName => Setting("GAME_PRODUCT_NAME", "Head Football");
        /// <summary>Reachable by default; a host or test sets NotReachable to play offline (settable here only).</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Prints and records the URL; nothing is opened.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            lock (openedURLs) openedURLs.Add(url);
        }

        public static void Quit() { Console.WriteLine("Application.Quit"); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Application.Setting("GAME_DEVICE_ID", "device-local-0001");
    }

    public static class Screen
    {
        /// <summary>From GAME_SCREEN, "WIDTHxHEIGHT", by default 1280x720.</summary>
        public static int width => Size(0, 1280);
        public static int height => Size(1, 720);

        private static int Size(int index, int defaultValue)
        {
            string[] parts = Application.Setting("GAME_SCREEN", "").ToLowerInvariant().Split('x');
            int value;
            return parts.Length == 2 && int.TryParse(parts[index], out value) && value > 0 ? value : defaultValue;
        }
    }
}
