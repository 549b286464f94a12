// Stand-in for UnityEngine.SceneManagement: a scene is a builder method registered by name (plain, in-process).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loading a scene destroys every object not kept by DontDestroyOnLoad and runs the scene's builder;
    /// Awake and OnEnable of the new objects come after the builder has set them up.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> s_Queue = new List<KeyValuePair<string, AsyncOperation>>();

        /// <summary>Stand-in only: registers the builder of a scene.</summary>
        public static void AddScene(string name, Action build) { s_Builders[name] = build; }

        /// <summary>Loads at the end of the current frame, or at once when no frame (or load) is running.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.s_InFrame || Engine.s_Loading) LoadSceneAsync(sceneName);
            else Load(sceneName);
        }

        /// <summary>Loads at the end of the current (or next) frame; the operation is done from then on.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            s_Queue.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        internal static void RunQueue()
        {
            while (s_Queue.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> next = s_Queue[0];
                s_Queue.RemoveAt(0);
                Load(next.Key);
                next.Value.m_Done = true;
            }
        }

        internal static void Clear() { s_Queue.Clear(); }

        static void Load(string name)
        {
            Action build;
            if (s_Builders.TryGetValue(name, out build)) Engine.LoadScene(build);
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder was added (SceneManager.AddScene).");
        }
    }
}
