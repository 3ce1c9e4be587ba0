// Stand-in for the Unity engine's player loop: Awake, Start once before the first Update, FixedUpdate
// and Update (FixedUpdate not while Time.timeScale is 0), Invoke on scaled time and coroutines.
// The start program (host/) calls Frame() sixty times a second of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly HashSet<GameObject> rootSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public const float FrameTime = 1f / 60f;

        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        internal static void AddRoot(GameObject g) { if (rootSet.Add(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { if (rootSet.Remove(g)) roots.Remove(g); }
        internal static bool IsRoot(GameObject g) { return rootSet.Contains(g); }

        // Takes an object out of the scene so that it serves as a prefab.
        public static void MakePrefab(GameObject g) { RemoveRoot(g); }

        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                yield return g;
                for (int i = g.transform.children.Count - 1; i >= 0; i--) stack.Push(g.transform.children[i].gameObject);
            }
        }

        internal static void Register(MonoBehaviour b) { behaviours.Add(b); }

        internal static void AwakeTree(GameObject g)
        {
            foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>()) Awake(b);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, Any, null, Type.EmptyTypes, null);
            if (m != null) Safely(() => m.Invoke(b, null));
        }

        // The last exception a script threw; like Unity, the frame goes on after logging it.
        public static Exception LastError;

        public static void Safely(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                LastError = e is TargetInvocationException t ? t.InnerException : e;
                Debug.Log(LastError);
            }
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

        public static void Frame()
        {
            Time.Advance();
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all) if (Live(b)) Awake(b);
            foreach (MonoBehaviour b in all)
                if (Live(b) && b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, at the frame rate, where Unity runs it
            // zero or more times per frame on its own fixed timestep.
            if (Time.timeScale > 0)
                foreach (MonoBehaviour b in all) if (b.started && b.enabled && Live(b)) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in all) if (b.started && b.enabled && Live(b)) Call(b, "Update");
            // Every coroutine is stepped once each frame whatever it yields, so a yielded
            // WaitForSeconds does not delay it, unlike Unity; and coroutines go on after their
            // behaviour's object is destroyed or made inactive, where Unity stops them.
            foreach (IEnumerator c in coroutines.ToArray())
                Safely(() => { if (!c.MoveNext()) coroutines.Remove(c); });
            RunInvokes();
            Input.EndFrame();
        }

        static void RunInvokes()
        {
            while (true)
            {
                Invocation next = invocations.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                if (next.repeat > 0) next.due += next.repeat; else invocations.Remove(next);
                if (next.target.destroyed) { invocations.Remove(next); continue; }
                Safely(() => next.target.GetType().GetMethod(next.method, Any, null, Type.EmptyTypes, null).Invoke(next.target, null));
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == target && i.method == method);
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Safely(() => { if (routine.MoveNext()) coroutines.Add(routine); });
            return new Coroutine();
        }

        // Empties the scene and the engine's state (a new start of the program).
        public static void Reset()
        {
            roots.Clear();
            rootSet.Clear();
            behaviours.Clear();
            invocations.Clear();
            coroutines.Clear();
            Time.Reset();
            Input.EndFrame();
            Resources.Clear();
            Application.quitRequested = false;
            LastError = null;
        }
    }
}
