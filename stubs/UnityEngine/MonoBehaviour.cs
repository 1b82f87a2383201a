// Stand-in for Unity's MonoBehaviour: coroutines (by enumerator or by method name, private ones
// too), Invoke by name, and the yield instructions the scripts wait on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var co = StartCoroutine(routine);
            co.methodName = methodName;
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var co in coroutines.FindAll(c => c.methodName == methodName))
            {
                co.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in coroutines.FindAll(c => c.root == routine))
            {
                co.Stop();
            }
        }

        public void StopCoroutine(Coroutine co) => co?.Stop();

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                co.Stop();
            }
        }

        public void Invoke(string methodName, float time) => invokes.Add(new Engine.Invocation(methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float rate) => invokes.Add(new Engine.Invocation(methodName, Time.time + time, rate));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking(string methodName) => invokes.Exists(i => i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>A running coroutine: a stack of enumerators and the condition it waits on.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> ready = () => true;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal bool Ready => !done && ready();

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        internal void Step()
        {
            while (!done)
            {
                bool moved;
                try
                {
                    moved = stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Stop();
                    Engine.ReportException(e);
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                var y = stack.Peek().Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                ready = Wait(y);
                return;
            }
        }

        static Func<bool> Wait(object y)
        {
            long frame = Time.frameCount;
            switch (y)
            {
                case WaitForSeconds w:
                    float until = Time.time + w.seconds;
                    return () => Time.time >= until - 1e-5f;
                case WaitForSecondsRealtime r:
                    float realUntil = Time.realtimeSinceStartup + r.seconds;
                    return () => Time.realtimeSinceStartup >= realUntil - 1e-5f;
                case Coroutine c:
                    return () => c.done;
                case AsyncOperation op:
                    return () => op.isDone;
                case WaitUntil u:
                    return u.predicate;
                default:
                    return () => Time.frameCount > frame;
            }
        }
    }
}
