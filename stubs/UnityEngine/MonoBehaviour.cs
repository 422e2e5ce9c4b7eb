// Stand-in for Unity's engine (not Unity's code): MonoBehaviour, the base of game scripts, with
// coroutines (stepped once per frame by Engine.Frame after Update) and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Life-cycle bookkeeping (reset on clones).
        internal bool awoken, started, enableCalled;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<InvokeTimer> invokes = new List<InvokeTimer>();

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutineCore(routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Scene.FindMessageMethod(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            return StartCoroutineCore(routine, methodName);
        }

        internal Coroutine StartCoroutineCore(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (gameObject == null || !gameObject.activeInHierarchy || destroyed)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            coroutines.Add(c);
            c.Step();   // runs at once up to its first yield, as in the engine
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList()) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList()) c.Stop();
        }

        // rate < 0: once.
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeTimer { methodName = methodName, due = Time.time + Math.Max(0f, time), rate = repeatRate });
        }

        public void CancelInvoke() { invokes.Clear(); }

        internal void ResetEngineState()
        {
            awoken = started = enableCalled = false;
            coroutines = new List<Coroutine>();
            invokes = new List<InvokeTimer>();
        }
    }

    internal class InvokeTimer
    {
        public string methodName;
        public float due, rate;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine. It waits on what it last yielded: null or anything unknown (one frame),
    // WaitForSeconds (game time), another Coroutine or IEnumerator (until it ends),
    // or an object with a bool isDone (WWW, AssetBundleCreateRequest, AsyncOperation).
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        internal int lastStepFrame = -1;
        object waitingOn;
        float resumeAt;
        readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal void Stop()
        {
            if (done) return;
            done = true;
            owner.coroutines.Remove(this);
            waiters.Clear();   // as in the engine, a coroutine waiting on a stopped one is left waiting
        }

        internal bool Ready()
        {
            if (done || lastStepFrame == Time.frameCount) return false;
            switch (waitingOn)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= resumeAt;
                case Coroutine c: return c.done;
            }
            // An object of any type with a public bool isDone holds the coroutine here until that
            // is true, while in Unity an object of a type the engine does not know waits only one
            // frame.
            PropertyInfo isDone = waitingOn.GetType().GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
            if (isDone != null && isDone.PropertyType == typeof(bool)) return (bool)isDone.GetValue(waitingOn);
            return true;
        }

        internal void Step()
        {
            if (done) return;
            lastStepFrame = Time.frameCount;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more) { Finish(); return; }

            object y = routine.Current;
            waitingOn = y;
            if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator nested)
            {
                waitingOn = owner.StartCoroutineCore(nested, null);
                if (waitingOn == null) waitingOn = null;
            }
            if (waitingOn is Coroutine child)
            {
                if (child.done) { waitingOn = null; Step(); return; }   // ended at once: go on
                child.waiters.Add(this);
            }
        }

        void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
            // whoever waits on this one resumes in the same frame, as in the engine
            foreach (Coroutine w in waiters.ToList())
                if (!w.done && ReferenceEquals(w.waitingOn, this)) { w.waitingOn = null; w.Step(); }
            waiters.Clear();
        }
    }
}
