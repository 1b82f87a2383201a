// Stand-in for Unity's rendering, sound, animation and 2D physics components. Nothing is drawn or
// heard: the components keep their values. Animator plays the clips of its controller and calls
// their animation events on the object's scripts at their times; colliders are boxes used for taps
// (Physics2D.Raycast).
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

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 6.4f;

        /// <summary>The first live camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera") && c.isActiveAndEnabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip c)
        {
        }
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

        void Play(string stateName) => Play(controller?.animationClips.FirstOrDefault(c => c.name == stateName));

        void Play(AnimationClip clip)
        {
            state = clip;
            stateTime = 0f;
        }

        /// <summary>
        /// A trigger switches at once to the clip of that name, with no transition. A name that
        /// matches no clip leaves no state, so Advance does nothing until another state is played.
        /// Unity instead warns about a parameter that does not exist.
        /// </summary>
        public void SetTrigger(string name) => Play(name);

        public void SetBool(string name, bool value)
        {
            if (value)
            {
                Play(name);
            }
        }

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
        public Vector2 size { get; set; } = Vector2.one;

        /// <summary>
        /// The box is axis-aligned around the transform's position, sized by size times lossyScale,
        /// with no offset. Rotation is ignored, unlike Unity, where a BoxCollider2D turns with its
        /// object.
        /// </summary>
        internal bool Contains(Vector2 p)
        {
            var s = transform.lossyScale;
            var c = (Vector2)transform.position;
            var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            var (min, max) = (c - half, c + half);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The topmost (last made) active collider that holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, 0f);

        /// <summary>
        /// Direction and distance are ignored: only colliders that contain the origin point count.
        /// Unity casts along the direction and reports the first collider the ray meets.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = Engine.Live<Collider2D>().LastOrDefault(c => c.isActiveAndEnabled && c.Contains(origin));
            return new RaycastHit2D { collider = hit };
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
