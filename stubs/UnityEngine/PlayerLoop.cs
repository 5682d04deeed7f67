// Stand-in for Unity's player loop and Time: Unity cannot run here, so the host calls
// PlayerLoop.RunFrame to play one frame of a fixed 1/60 s (simulated time, so runs repeat).
// Order as in Unity: Start, FixedUpdate with physics every 0.02 s of scaled time, Update,
// coroutines, animation, tweens, then destruction and scene loading at the end of the frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A constant in this stub, while Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();

        /// <summary>Runs one frame; false once Application.Quit was called.</summary>
        public static bool RunFrame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            while (Time.timeScale > 0 && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (var behaviour in Live().Where(b => b.started))
                    behaviour.Invoke("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            RunStarts();
            foreach (var behaviour in Live().Where(b => b.started))
                behaviour.Invoke("Update");
            foreach (var behaviour in behaviours.ToArray())
                foreach (var coroutine in behaviour.coroutines.ToArray())
                    if (behaviour.gameObject.activeInHierarchy && coroutine.IsReady && behaviour.coroutines.Contains(coroutine))
                    {
                        coroutine.Step();
                        if (coroutine.done)
                            behaviour.coroutines.Remove(coroutine);
                    }
            foreach (var animator in Object.FindObjectsOfType<Animator>())
                animator.Advance(Time.deltaTime);
            LeanTween.Advance();

            foreach (var obj in destroyQueue.ToArray())
                DestroyNow(obj);
            destroyQueue.Clear();
            SceneManagement.SceneManager.LoadPendingScene();
            return !Application.quitRequested;
        }

        /// <summary>Destroys every object and resets time, for a fresh start of the host.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all.ToArray())
                DestroyNow(go);
            destroyQueue.Clear();
            Time.timeScale = 1;
            Time.time = Time.fixedTime = 0;
            Time.frameCount = 0;
            Application.quitRequested = false;
            LeanTween.tweens.Clear();
            SceneManagement.SceneManager.Reset();
        }

        private static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => b.isActiveAndEnabled);

        private static void RunStarts()
        {
            MonoBehaviour next;
            while ((next = behaviours.FirstOrDefault(b => !b.started && b.isActiveAndEnabled && b.gameObject.loaded)) != null)
            {
                next.started = true;
                next.Invoke("Start");
            }
        }

        internal static void RefreshHierarchy(GameObject root)
        {
            foreach (var behaviour in root.components.OfType<MonoBehaviour>().ToArray())
                behaviour.Refresh();
            for (int i = 0; i < root.transform.childCount; i++)
                RefreshHierarchy(root.transform.GetChild(i).gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            // Only a GameObject is ever destroyed here, so a component passed to Object.Destroy
            // stays; Unity removes that component from its object.
            if (go == null)
                return;
            for (int i = go.transform.childCount - 1; i >= 0; i--)
                DestroyNow(go.transform.GetChild(i).gameObject);
            // Scripts get OnDisable but never OnDestroy in this stub, unlike Unity, which calls
            // OnDestroy on each script whose object was active.
            foreach (var component in go.components)
            {
                if (component is MonoBehaviour behaviour && behaviour.onEnableCalled)
                {
                    behaviour.onEnableCalled = false;
                    behaviour.Invoke("OnDisable");
                }
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
            }
            go.transform.SetParent(null);
            go.destroyed = true;
            GameObject.all.Remove(go);
        }
    }

    public static class Application
    {
        internal static bool quitRequested;

        /// <summary>Ends the player loop.</summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size is seen at once here, while in Unity the switch takes effect only when
            // the current frame ends.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message) => System.Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => System.Console.Error.WriteLine("Error: " + message);
    }

    /// <summary>Int keys kept in a small file, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Set by the host; by default next to the program.</summary>
        public static string FilePath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, int> Load() => System.IO.File.Exists(FilePath)
            ? System.IO.File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        private static void Save(Dictionary<string, int> prefs) =>
            System.IO.File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            Save(prefs);
        }

        public static void DeleteAll() => Save(new Dictionary<string, int>());
    }
}
