// Stand-in for Unity's rendering, sound, animation and 2D physics components. Nothing is drawn or
// heard: the components keep their values. Animator plays the clips of its controller and calls
// their animation events on the object's scripts at their times; colliders are boxes used for taps
// (Physics2D.Raycast) and trigger overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 6.4f;
        public bool orthographic { get; set; } = true;
        public Color backgroundColor { get; set; } = Color.black;

        /// <summary>The first live camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera") && c.isActiveAndEnabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;

        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        float endTime;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        /// <summary>The clip last played, one-shots included: what a listener would hear.</summary>
        public AudioClip lastPlayed { get; private set; }

        public bool isPlaying => lastPlayed != null && (loop || Time.unscaledTime < endTime);

        public void Play()
        {
            lastPlayed = clip;
            endTime = Time.unscaledTime + (clip?.length ?? 0f);
        }

        public void PlayOneShot(AudioClip c)
        {
            lastPlayed = c;
            endTime = Time.unscaledTime + (c?.length ?? 0f);
        }

        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);

        public void Stop() => lastPlayed = null;
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool loop;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public AnimationClip() { }

        public AnimationClip(string name, float length, bool loop, params (float time, string function)[] events)
        {
            this.name = name;
            this.length = length;
            this.loop = loop;
            this.events.AddRange(events.Select(e => new AnimationEvent { time = e.time, functionName = e.function }));
        }
    }

    /// <summary>States by name; the first is the default state, a trigger or bool of a state's name
    /// plays it.</summary>
    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimationClip> animationClips = new List<AnimationClip>();

        public RuntimeAnimatorController() { }

        public RuntimeAnimatorController(string name, params AnimationClip[] clips)
        {
            this.name = name;
            animationClips.AddRange(clips);
        }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        AnimationClip state;
        float stateTime;
        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                controller = value;
                Rebind();
            }
        }

        public string CurrentState => state?.name;

        public void Rebind() => Play(controller?.animationClips.FirstOrDefault());

        public void Play(string stateName) => Play(controller?.animationClips.FirstOrDefault(c => c.name == stateName));

        void Play(AnimationClip clip)
        {
            state = clip;
            stateTime = 0f;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Play(name);
        }

        public void ResetTrigger(string name) => parameters.Remove(name);

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            if (value)
            {
                Play(name);
            }
        }

        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;

        /// <summary>Moves the state on by one frame and sends the events that fall inside it.</summary>
        internal void Advance()
        {
            if (state == null || !isActiveAndEnabled)
            {
                return;
            }
            float from = stateTime;
            stateTime += Time.deltaTime * speed;
            foreach (var e in state.events)
            {
                bool ends = stateTime >= state.length && e.time <= state.length;
                if (e.time >= from && (e.time < stateTime || ends) || from == 0f && e.time == 0f)
                {
                    gameObject.SendMessage(e.functionName);
                }
            }
            if (stateTime >= state.length)
            {
                if (state.loop)
                {
                    stateTime -= state.length;
                }
                else
                {
                    var first = controller?.animationClips.FirstOrDefault();
                    Play(first != state ? first : null);
                }
            }
        }
    }

    public class Collider2D : Behaviour
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = Vector2.one;

        internal bool Contains(Vector2 p)
        {
            var (min, max) = Box();
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        internal (Vector2 min, Vector2 max) Box()
        {
            var s = transform.lossyScale;
            var c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (c - half, c + half);
        }

        /// <summary>Sends OnTriggerEnter2D when two active colliders, one a trigger, start to overlap.</summary>
        internal static void CheckTriggers()
        {
            var live = Engine.Live<Collider2D>().Where(c => c.isActiveAndEnabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
            {
                var (amin, amax) = live[i].Box();
                for (int j = i + 1; j < live.Length; j++)
                {
                    if (!live[i].isTrigger && !live[j].isTrigger)
                    {
                        continue;
                    }
                    var (bmin, bmax) = live[j].Box();
                    if (amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y)
                    {
                        var pair = (live[i], live[j]);
                        now.Add(pair);
                        if (!overlaps.Contains(pair))
                        {
                            live[i].gameObject.SendMessage("OnTriggerEnter2D", live[j]);
                            live[j].gameObject.SendMessage("OnTriggerEnter2D", live[i]);
                        }
                    }
                }
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The topmost (last made) active collider that holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, 0f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = Engine.Live<Collider2D>().LastOrDefault(c => c.isActiveAndEnabled && c.Contains(origin));
            return new RaycastHit2D { collider = hit, point = origin };
        }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>The scripts only import this namespace.</summary>
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
