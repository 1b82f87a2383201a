// Stand-in for Unity's static services: Time (a simulated clock), Debug, PlayerPrefs (saved to a file
// in the data folder), Application, Screen, Input (set by the host one frame at a time), the
// SceneManager, and the inspector attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This is the simulated unscaled clock, moved only by Advance, not wall-clock time as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameTime;
            deltaTime = Engine.FrameTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.WriteLog(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.WriteLog("Error: " + message);
        public static void ClearDeveloperConsole() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Path.Combine(Engine.DataFolder, "playerprefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload() => values = null;

        /// <summary>
        /// A value saved with SetString is returned here when it parses as an integer. Unity keeps
        /// int and string entries apart and gives the default for a string entry.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every Set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save or quit.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataFolder);
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static string version => Engine.Version;
        public static string persistentDataPath => Engine.DataFolder;
        public static NetworkReachability internetReachability => Engine.Reachability;

        public static void OpenURL(string url) => Engine.Notice("OpenURL: " + url);

        public static void Quit()
        {
            Engine.Notice("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum KeyCode
    {
        None,
        Escape,
        Space,
        Return,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    /// <summary>Input as the host sets it for one frame: a tap (mouse button 0 at a screen point)
    /// or a key.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool tapped;
        public static Vector3 mousePosition { get; private set; }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void Tap(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            tapped = true;
        }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// GetKey reads the same one-frame set as GetKeyDown, so a key counts only in the frame it
        /// was pressed. In Unity, GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => tapped && button == 0;

        /// <summary>OnMouseDown and OnMouseUp go to the scripts of the collider under a tap.</summary>
        internal static void SendMouseMessages()
        {
            if (!tapped || Camera.main == null)
            {
                return;
            }
            var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                var go = hit.collider.gameObject;
                foreach (var b in go.GetComponents<MonoBehaviour>())
                {
                    if (b.isActiveAndEnabled)
                    {
                        // OnMouseDown and OnMouseUp go out back to back in the same frame; Unity
                        // sends them on separate frames, at press and at release, and also sends
                        // OnMouseUpAsButton, which this stub never sends.
                        Engine.Message(b, "OnMouseDown");
                        Engine.Message(b, "OnMouseUp");
                    }
                }
            }
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            tapped = false;
        }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; } = 0.9f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(Engine.SceneName(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestSceneAsync(sceneName);
    }
}
