// Stand-in for the DOTween tween library (DG.Tweening), for running the game's scripts here: the
// tweens the game uses (move, jump, scale, rotate, colour, fade, shake, sequences) run over the
// engine's simulated clock, which calls DOTween.ManualUpdate once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Every tween adds itself to DOTween.active when created, and ManualUpdate advances each one
    /// by its elapsed time. Seek turns that time into a loop number and a time inside the loop, and
    /// Render applies the eased fraction through the shortcut's setter. A Sequence takes its
    /// children out of active and seeks them itself, from its own timeline. Unlike DOTween, whose
    /// ManualUpdate moves only tweens set to the manual update type, every tween here is advanced
    /// by that call. Start values are read on the first update.
    /// </summary>
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InCirc,
        OutCirc,
        OutBack,
        OutElastic,
        InOutElastic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>Advances every running tween; SetUpdate(true) tweens use the unscaled time.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                try
                {
                    t.Update(t.unscaled ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    t.Kill();
                    Engine.ReportException(e);
                }
            }
        }

        /// <summary>
        /// Unlike DOTween's KillAll, this returns nothing and has no complete flag. A tween killed
        /// here never runs its OnComplete.
        /// </summary>
        public static void KillAll()
        {
            foreach (var t in active)
            {
                t.killed = true;
            }
            active.Clear();
        }

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        internal static void Invoke(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                Engine.ReportException(e);
            }
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled;
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool killed;
        internal bool nested;
        internal bool started;

        /// <summary>Length of all loops; a tween looping forever counts one loop inside a sequence.</summary>
        internal float Span => duration * (loops < 1 ? 1 : loops);

        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        /// <summary>Puts the tween at time t of its whole run (loops included).</summary>
        internal void Seek(float t)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            if (duration <= 0f)
            {
                Render(0f);
                return;
            }
            int loop;
            float local;
            if (loops >= 0 && t >= Span)
            {
                loop = (loops < 1 ? 1 : loops) - 1;
                local = duration;
            }
            else
            {
                loop = (int)(t / duration);
                local = t - loop * duration;
            }
            Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local);
        }

        internal virtual void Update(float dt)
        {
            if (TargetGone)
            {
                Kill();
                return;
            }
            if (duration <= 0f && started)
            {
                // A zero-duration tween set its end value at creation; only OnComplete is left.
                Finish();
                return;
            }
            elapsed += dt;
            Seek(elapsed);
            if (duration <= 0f || loops >= 0 && elapsed >= Span)
            {
                Finish();
            }
        }

        void Finish()
        {
            killed = true;
            DOTween.active.Remove(this);
            DOTween.Invoke(onComplete);
        }

        /// <summary>Stops the tween where it is.</summary>
        public void Kill()
        {
            if (killed)
            {
                return;
            }
            killed = true;
            DOTween.active.Remove(this);
        }

        internal virtual void Begin()
        {
        }

        /// <summary>Shows the tween at a time inside one loop.</summary>
        internal abstract void Render(float local);
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> set;

        internal Tweener(object target, float duration, Action begin, Action<float> set)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.set = set;
            DOTween.Add(this);
            if (duration <= 0f)
            {
                // A zero duration sets the end value now; OnComplete runs at the next update.
                Seek(0f);
            }
        }

        internal override void Begin() => begin();

        internal override void Render(float local) => set(duration <= 0f ? 1f : Eases.Evaluate(ease, local / duration));
    }

    public class Sequence : Tween
    {
        sealed class Entry
        {
            internal float at;
            internal Tween tween;
            internal bool done;
        }

        readonly List<Entry> entries = new List<Entry>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || t.nested || t == this)
            {
                return this;
            }
            t.nested = true;
            DOTween.active.Remove(t);
            int i = entries.FindIndex(e => e.at > atPosition);
            entries.Insert(i < 0 ? entries.Count : i, new Entry { at = atPosition, tween = t });
            duration = Math.Max(duration, atPosition + t.Span);
            return this;
        }

        internal override void Update(float dt)
        {
            // As with a missing target on a lone tween, the whole sequence stops silently.
            if (entries.Exists(e => !e.done && !e.tween.killed && e.tween.TargetGone))
            {
                Kill();
                return;
            }
            base.Update(dt);
        }

        internal override void Render(float local)
        {
            foreach (var e in entries)
            {
                if (local < e.at || e.done || e.tween.killed)
                {
                    continue;
                }
                float t = Math.Min(local - e.at, e.tween.Span);
                e.tween.Seek(t);
                if (t >= e.tween.Span)
                {
                    e.done = true;
                    DOTween.Invoke(e.tween.onComplete);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>loops -1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>true: the tween runs on unscaled time, so it moves while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    internal static class Eases
    {
        internal static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            double pi = Math.PI;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.OutCirc:
                    return (float)Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.OutBack:
                    return 1f + (back + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + back * (t - 1f) * (t - 1f);
                case Ease.OutElastic:
                    return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * pi / 3) + 1);
                case Ease.InOutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t;
                    }
                    double s = Math.Sin((20 * t - 11.125) * 2 * pi / 4.5);
                    return (float)(t < 0.5f ? -Math.Pow(2, 20 * t - 10) * s / 2 : Math.Pow(2, -20 * t + 10) * s / 2 + 1);
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }

    /// <summary>The DO… shortcuts. Tweens capture their start value at their first update (inside a
    /// sequence: when the sequence reaches them); a zero duration applies the end value at once.</summary>
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) => a + (b - a) * k;

        static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var from = Vector3.zero;
            return new Tweener(target, duration, () => from = get(), k => set(Lerp(from, end, k)));
        }

        /// <summary>Tweens one axis (0 x, 1 y, 2 z), leaving the others as they are each frame.</summary>
        static Tweener Axis(object target, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = Get(get(), axis), k =>
            {
                var v = get();
                float value = from + (end - from) * k;
                set(new Vector3(axis == 0 ? value : v.x, axis == 1 ? value : v.y, axis == 2 ? value : v.z));
            });
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static Tweener Jump(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float power, int jumps, float duration)
        {
            var from = Vector3.zero;
            jumps = Math.Max(1, jumps);
            return new Tweener(target, duration, () => from = get(), k =>
            {
                float hop = k * jumps - (float)Math.Floor(k * jumps);
                set(Lerp(from, end, k) + new Vector3(0f, 4f * power * hop * (1f - hop), 0f));
            });
        }

        static Tweener ColorTo(object target, Func<Color> get, Action<Color> set, Color end, float duration, bool alphaOnly)
        {
            var from = Color.white;
            return new Tweener(target, duration, () => from = get(), k =>
            {
                var c = alphaOnly ? get() : new Color(from.r + (end.r - from.r) * k, from.g + (end.g - from.g) * k, from.b + (end.b - from.b) * k, 0f);
                c.a = from.a + (end.a - from.a) * k;
                set(c);
            });
        }

        // snapping is accepted for the callers' signatures; src always passes false.
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, () => t.position, v => t.position = v, 0, endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, () => t.position, v => t.position = v, 1, endValue, duration);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, () => t.localPosition, v => t.localPosition = v, 0, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, () => t.localPosition, v => t.localPosition = v, 1, endValue, duration);

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, () => t.localPosition, v => t.localPosition = v, 2, endValue, duration);

        /// <summary>Ends at endValue; on the way the height rises by up to jumpPower in each of numJumps hops.</summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, () => t.position, v => t.position = v, endValue, jumpPower, numJumps, duration);

        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, () => t.localPosition, v => t.localPosition = v, endValue, jumpPower, numJumps, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, endValue, duration);

        /// <summary>Turns the world rotation to the given euler angles (src always turns at once, with duration 0).</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            To(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);

        /// <summary>Shakes the local position in x and y by up to strength, ending back at the start.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            var points = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
            {
                float angle = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                float size = strength * (fadeOut ? 1f - (float)i / n : 1f);
                points[i] = new Vector3(Mathf.Cos(angle) * size, Mathf.Sin(angle) * size, 0f);
            }
            var from = Vector3.zero;
            return new Tweener(t, duration, () => from = t.localPosition, k =>
            {
                float x = Mathf.Clamp01(k) * n;
                int i = Math.Min((int)x, n - 1);
                t.localPosition = from + Lerp(points[i], points[i + 1], x - i);
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            ColorTo(g, () => g.color, c => g.color = c, endValue, duration, false);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            ColorTo(g, () => g.color, c => g.color = c, new Color(0f, 0f, 0f, endValue), duration, true);

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            ColorTo(r, () => r.color, c => r.color = c, endValue, duration, false);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            ColorTo(r, () => r.color, c => r.color = c, new Color(0f, 0f, 0f, endValue), duration, true);

        /// <summary>Kills the running tweens whose target is this component (a transform's moves, an
        /// image's fades…), not those inside sequences; complete is accepted for the callers'
        /// signatures: src never passes true.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var list = DOTween.active.FindAll(t => ReferenceEquals(t.target, target) && !t.killed);
            foreach (var t in list)
            {
                t.Kill();
            }
            return list.Count;
        }
    }
}
