// The engine stand-in's runtime (not a Unity API): settings, the frame loop with a simulated clock,
// the script lifecycle found by reflection, scene loading through builders that the host registers,
// cloning for Instantiate and destruction at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames of a fixed length: each Step advances the clock, loads a requested scene, runs
    /// queued actions, then calls Start, Update, due Invokes and ready coroutine steps through
    /// reflection, advances tweens and animators, and finally destroys what was queued during the
    /// frame. Objects created inside a batch, either a scene build or Instantiate, get Awake and
    /// OnEnable only when the outermost batch ends, so the references between them are already set
    /// when their scripts wake.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long here, no matter how much work it does, while in
        /// Unity the frame time varies from frame to frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>Folder of PlayerPrefs and persistentDataPath: $GAME_DATA_DIR, else ./data.</summary>
        public static string DataFolder = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.GetFullPath("data");

        /// <summary>The device's network state; $GAME_OFFLINE=1 starts offline.</summary>
        public static NetworkReachability Reachability = Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string Version = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0.0";
        public static bool QuitRequested;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Where Debug.Log lines and engine notices are written besides the Log list.</summary>
        public static TextWriter Output;
        public static TextWriter ErrorOutput = Console.Error;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int batchDepth;
        static readonly List<Component> pending = new List<Component>();
        static string pendingScene;
        static AsyncOperation pendingAsync;
        internal static string activeScene = "";
        static readonly List<Action> nextFrame = new List<Action>();

        internal sealed class Invocation
        {
            internal readonly string method;
            internal readonly float time;

            internal Invocation(string method, float time)
            {
                this.method = method;
                this.time = time;
            }
        }

        /// <summary>Clears every object, scene, clock and input state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            nextFrame.Clear();
            scenes.Clear();
            pending.Clear();
            batchDepth = 0;
            pendingScene = null;
            pendingAsync = null;
            activeScene = "";
            QuitRequested = false;
            Log.Clear();
            Exceptions.Clear();
            Time.Reset();
            Input.EndFrame();
            PlayerPrefs.Reload();
            DG.Tweening.DOTween.KillAll();
            // The libraries' process-wide state starts afresh too, as in a new process.
            GooglePlayGames.PlayGamesPlatform.Reset();
            Google.GoogleSignIn.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            Purchasing.FakeStore.Reset();
        }

        /// <summary>Runs an action at the start of the next frame: how a stand-in answers later.</summary>
        public static void NextFrame(Action action) => nextFrame.Add(action);

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.Advance();
            LoadPendingScene();
            foreach (var action in nextFrame.ToArray())
            {
                nextFrame.Remove(action);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    ReportException(e);
                }
            }
            foreach (var b in behaviours.ToArray())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Message(b, "Start") is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            Input.SendMouseMessages();
            // Only Start and Update are sent to scripts each frame; Unity also sends FixedUpdate
            // and LateUpdate, and no script receives those here.
            foreach (var b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Message(b, "Update");
                }
            }
            foreach (var b in behaviours.ToArray())
            {
                RunInvokes(b);
                foreach (var co in b.coroutines.ToArray())
                {
                    if (co.Ready)
                    {
                        co.Step();
                    }
                }
            }
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var a in Live<Animator>().ToArray())
            {
                a.Advance();
            }
            foreach (var obj in destroyQueue.ToArray())
            {
                destroyQueue.Remove(obj);
                DestroyNow(obj);
            }
            Input.EndFrame();
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        static void RunInvokes(MonoBehaviour b)
        {
            foreach (var inv in b.invokes.ToArray())
            {
                if (b.destroyed || Time.time < inv.time - 1e-5f)
                {
                    continue;
                }
                b.invokes.Remove(inv);
                var m = FindMethod(b.GetType(), inv.method);
                Call(b, m, null);
            }
        }

        // ---- scenes ----

        internal static void RequestScene(string name) => pendingScene = name;

        internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "#" + index;

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            var op = new AsyncOperation { sceneName = name };
            if (SceneIndex(name) < 0)
            {
                Notice("Scene '" + name + "' is not there: it has not been added to the build.");
                return op;
            }
            pendingAsync = op;
            return op;
        }

        static void LoadPendingScene()
        {
            // Once activation is allowed, an async load finishes within a single frame and its
            // progress jumps straight to 1. Unity loads over several frames and reports a progress
            // of 0.9 while activation is held back; here progress changes only when the load
            // completes.
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                var op = pendingAsync;
                pendingAsync = null;
                LoadSceneNow(op.sceneName);
                op.isDone = true;
                op.progress = 1f;
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadSceneNow(name);
            }
        }

        public static void LoadSceneNow(string name)
        {
            int index = SceneIndex(name);
            if (index < 0)
            {
                Notice("Scene '" + name + "' is not there: it has not been added to the build.");
                return;
            }
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad && !o.isAsset).ToArray())
            {
                DestroyNow(go);
            }
            destroyQueue.RemoveAll(o => o.destroyed);
            activeScene = name;
            BeginBatch();
            try
            {
                scenes[index].build();
            }
            finally
            {
                EndBatch();
            }
        }

        // ---- lifecycle ----

        public static void BeginBatch() => batchDepth++;

        public static void EndBatch()
        {
            if (--batchDepth > 0)
            {
                return;
            }
            var list = pending.ToList();
            pending.Clear();
            foreach (var b in list.OfType<MonoBehaviour>())
            {
                if (!b.destroyed && !b.awoken)
                {
                    Wake(b);
                }
            }
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Created(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
            }
            if (batchDepth > 0)
            {
                pending.Add(c);
                return;
            }
            if (c is MonoBehaviour mb)
            {
                Wake(mb);
            }
        }

        /// <summary>Awake and OnEnable for a new script whose object is active.</summary>
        static void Wake(MonoBehaviour b)
        {
            if (b.gameObject.activeInHierarchy)
            {
                Awake(b);
                if (b.isActiveAndEnabled)
                {
                    Message(b, "OnEnable");
                }
            }
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Message(b, "Awake");
        }

        internal static HashSet<Behaviour> ActiveBehaviours(GameObject go)
        {
            var set = new HashSet<Behaviour>();
            foreach (var t in go.transform.Walk())
            {
                foreach (var c in t.gameObject.components.OfType<Behaviour>())
                {
                    if (c.isActiveAndEnabled)
                    {
                        set.Add(c);
                    }
                }
            }
            return set;
        }

        internal static void ActivityChanged(GameObject go, HashSet<Behaviour> before)
        {
            if (batchDepth > 0)
            {
                return;
            }
            foreach (var t in go.transform.Walk())
            {
                foreach (var c in t.gameObject.components.OfType<Behaviour>().ToArray())
                {
                    var b = c as MonoBehaviour;
                    bool now = c.isActiveAndEnabled;
                    if (b != null && !b.awoken && c.gameObject.activeInHierarchy)
                    {
                        Awake(b);
                        now = c.isActiveAndEnabled;
                    }
                    if (now && !before.Contains(c))
                    {
                        if (b != null)
                        {
                            Message(b, "OnEnable");
                        }
                        else if (c is Animator animator)
                        {
                            // As in Unity, an Animator whose object becomes active starts again
                            // from its default state.
                            animator.Rebind();
                        }
                    }
                    else if (!now && before.Contains(c))
                    {
                        if (b != null)
                        {
                            Message(b, "OnDisable");
                        }
                    }
                    if (b != null && !c.gameObject.activeInHierarchy)
                    {
                        b.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour c, bool wasActive)
        {
            if (batchDepth > 0 || !(c is MonoBehaviour b))
            {
                return;
            }
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                Awake(b);
            }
            if (b.isActiveAndEnabled && !wasActive)
            {
                Message(b, "OnEnable");
            }
            else if (!b.isActiveAndEnabled && wasActive)
            {
                Message(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!(obj is null) && !obj.destroyed)
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.Walk().Reverse().ToArray())
                {
                    foreach (var c in t.gameObject.components.ToArray())
                    {
                        DestroyComponent(c);
                    }
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parentValue?.children.Remove(go.transform);
                go.transform.parentValue = null;
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.isActiveAndEnabled)
                {
                    Message(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Message(b, "OnDestroy");
                }
                b.coroutines.Clear();
                b.invokes.Clear();
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---- reflection ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static object Message(MonoBehaviour b, string name, params object[] args)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null || m.DeclaringType.Assembly == typeof(Engine).Assembly)
            {
                return null;
            }
            return Call(b, m, m.GetParameters().Length == 0 ? null : args);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string name)
        {
            // When no script on the object has the method, nothing happens; Unity's SendMessage by
            // default logs an error that the message had no receiver.
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                var m = FindMethod(b.GetType(), name);
                if (m != null)
                {
                    Call(b, m, new object[m.GetParameters().Length]);
                }
            }
        }

        public static void ReportException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Exceptions.Add(e);
            ErrorOutput?.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>A line the engine itself reports (scene missing, URL opened, quit).</summary>
        public static void Notice(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Thread-safe, as Unity's Debug.Log is (callbacks of tasks log from the thread pool).</summary>
        internal static void WriteLog(string line)
        {
            lock (Log)
            {
                if (Log.Count > 5000)
                {
                    Log.RemoveRange(0, 1000);
                }
                Log.Add(line);
                Output?.WriteLine(line);
            }
        }

        // ---- queries ----

        /// <summary>Live objects of a type (GameObjects or components), in creation order.</summary>
        public static IEnumerable<T> Live<T>()
        {
            if (typeof(T) == typeof(GameObject))
            {
                return objects.Where(o => !o.destroyed && !o.isAsset).Cast<T>();
            }
            return objects.Where(o => !o.destroyed && !o.isAsset).SelectMany(o => o.components).Where(c => !c.destroyed).OfType<T>();
        }

        /// <summary>Marks a template object as an asset (a prefab): it gets no script calls and
        /// never shows in the scene; Instantiate makes live copies of it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        /// <summary>Marks an object that stands for a piece of scene art: asked for a rendering, UI,
        /// sound or animation component it does not have, it gets a blank one, as the art would have
        /// carried it.</summary>
        public static GameObject Blank(GameObject go)
        {
            go.blank = true;
            return go;
        }

        internal static bool IsEnginePart(Type type) => type.Assembly == typeof(Engine).Assembly && !type.IsAbstract
            && typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type)
            && !typeof(Transform).IsAssignableFrom(type) && type != typeof(Camera);

        // ---- Instantiate ----

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            BeginBatch();
            try
            {
                var root = CloneObject(original, map);
                root.name = original.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component oc)
                    {
                        CopyFields(oc, (Component)pair.Value, map);
                    }
                }
                return root;
            }
            finally
            {
                EndBatch();
            }
        }

        static GameObject CloneObject(GameObject original, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name)
            {
                tag = original.tag,
                layer = original.layer,
                activeSelfValue = original.activeSelfValue,
                blank = original.blank,
            };
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AddInternal(copy);
                Created(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
            {
                var clone = CloneObject(child.gameObject, map);
                clone.transform.parentValue = go.transform;
                go.transform.children.Add(clone.transform);
            }
            return go;
        }

        static readonly HashSet<string> linkFields = new HashSet<string>
        {
            "gameObjectValue", "parentValue", "children", "awoken", "started", "coroutines", "invokes", "destroyed",
        };

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (linkFields.Contains(f.Name) || f.IsInitOnly && !engineType)
                    {
                        continue;
                    }
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    var value = f.GetValue(from);
                    if (f.IsInitOnly)
                    {
                        CopyInto(f.GetValue(to), value, map);
                        continue;
                    }
                    f.SetValue(to, Remap(value, map));
                }
            }
        }

        static void CopyInto(object target, object source, Dictionary<object, object> map)
        {
            if (target is IList tl && source is IList sl && !(target is Array))
            {
                tl.Clear();
                foreach (var v in sl)
                {
                    tl.Add(Remap(v, map));
                }
            }
            else if (target is IDictionary td && source is IDictionary sd)
            {
                td.Clear();
                foreach (DictionaryEntry e in sd)
                {
                    td[e.Key] = e.Value;
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case Events.UnityEventBase e:
                    return e.CloneWith(v => Remap(v, map));
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        arr.SetValue(Remap(arr.GetValue(i), map), i);
                    }
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var v in list)
                    {
                        copy.Add(Remap(v, map));
                    }
                    return copy;
                default:
                    // Any other reference value is shared by the original and the clone, such as
                    // an instance of a serializable class or a Dictionary in a public field.
                    // Unity's Instantiate gives the clone its own copy of serializable class
                    // values and leaves fields it cannot serialize, such as dictionaries, at their
                    // initial values.
                    return value;
            }
        }
    }
}
