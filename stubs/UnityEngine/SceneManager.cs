// Stand-in for UnityEngine.SceneManagement: Unity cannot run here and its scene files are not
// written, so the host registers a builder for each scene name. LoadScene takes effect at the end
// of the frame: every object not kept by DontDestroyOnLoad is destroyed, the named scene is built
// with its objects held back from the lifecycle, then they all become active at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal const string DontDestroyOnLoadScene = "DontDestroyOnLoad";
        internal static string activeScene;
        internal static bool building;
        private static string _pendingScene;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Host hook: the code that builds the named scene.</summary>
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        public static void LoadScene(string sceneName) => _pendingScene = sceneName;

        internal static void Reset()
        {
            activeScene = _pendingScene = null;
            builders.Clear();
        }

        internal static void LoadPendingScene()
        {
            if (_pendingScene == null)
                return;
            activeScene = _pendingScene;
            _pendingScene = null;
            foreach (var go in GameObject.all.Where(go => go.scene != DontDestroyOnLoadScene && go.transform.parent == null).ToArray())
                PlayerLoop.DestroyNow(go);

            building = true;
            try
            {
                builders[activeScene]();
            }
            finally
            {
                building = false;
            }
            var loaded = GameObject.all.Where(go => !go.loaded).ToArray();
            foreach (var go in loaded)
                go.loaded = true;
            foreach (var go in loaded.Where(go => go.transform.parent == null))
                PlayerLoop.RefreshHierarchy(go);
        }
    }
}
