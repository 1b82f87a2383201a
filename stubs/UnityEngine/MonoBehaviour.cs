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

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, new object[m.GetParameters().Length]);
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

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                co.Stop();
            }
        }

        public void Invoke(string methodName, float time) => invokes.Add(new Engine.Invocation(methodName, Time.time + time));
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators and the condition it waits on.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> ready = () => true;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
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
                case AsyncOperation op:
                    return () => op.isDone;
                // Any other yielded value, including null or a Coroutine, waits one frame here. In
                // Unity, yielding a Coroutine holds the caller until that coroutine finishes, but
                // here the caller resumes on the next frame whatever state the other one is in.
                default:
                    return () => Time.frameCount > frame;
            }
        }
    }
}
