// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine, not rebuilt): the
// script base classes, with coroutines run on the engine stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour script) Engine.EnabledChanged(script);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Nothing checks that the object is active, while Unity refuses to start a coroutine
            // on an inactive object and logs an error.
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            // A name with no matching method throws a NullReferenceException here, where Unity
            // logs an error instead.
            object routine = Engine.Invoke(this, Engine.Method(GetType(), methodName), value);
            return Begin((IEnumerator)routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine(routine, methodName);
            routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines)
            {
                if (c.name == methodName) c.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines) c.done = true;
            routines.Clear();
        }

        internal void ResumeCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done) c.Step();
            }
            routines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine: nested IEnumerators run in place; it waits on null (a frame),
    /// WaitForSeconds (game time), WWW (its answer) or another Coroutine (its end).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly string name;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;

        internal Coroutine(IEnumerator routine, string name)
        {
            this.name = name;
            stack.Push(routine);
        }

        bool Ready()
        {
            if (waitFor is double until) return Time.now >= until - 1e-6;
            if (waitFor is WWW www) return www.isDone;
            if (waitFor is Coroutine other) return other.done;
            return true;
        }

        internal void Step()
        {
            if (!Ready()) return;
            while (stack.Count > 0)
            {
                IEnumerator current = stack.Peek();
                bool more;
                try
                {
                    more = current.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object yielded = current.Current;
                if (yielded is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = yielded is WaitForSeconds wait ? (object)(Time.now + wait.seconds) : yielded;
                return;
            }
            done = true;
        }
    }
}
