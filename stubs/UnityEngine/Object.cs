// Stand-in for the Unity engine (UnityEngine.dll): the scene graph of objects, components and
// transforms that the scripts use, kept as plain state; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Like Unity: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = source.CloneTree(null, position - source.transform.position, map);
            copy.name = source.name + "(Clone)";
            copy.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>())
                Remap(c, map);
            Engine.AddRoot(copy);
            Engine.AwakeTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        // Fields that point inside the original point inside the copy, as Unity's Instantiate does.
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++)
                            if (n.GetValue(i) != null && map.TryGetValue(n.GetValue(i), out object m)) n.SetValue(m, i);
                        f.SetValue(c, n);
                    }
                    else if (v is Object && map.TryGetValue(v, out object mapped))
                        f.SetValue(c, mapped);
                }
        }

        /// <summary>
        /// Destruction takes effect at once here, where Unity waits until the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) { c.destroyed = true; c.gameObject?.components.Remove(c); }
            else obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform tr;
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tr = new Transform { go = this };
            components.Add(tr);
            if (inScene) Engine.AddRoot(this);
        }

        public Transform transform { get { return tr; } }
        public string tag { get; set; } = "Untagged";
        public bool activeInHierarchy
        {
            get
            {
                Transform t = tr;
                while (t.parent != null) { if (!t.go.active) return false; t = t.parent; }
                return t.go.active && Engine.IsRoot(t.go);
            }
        }
        /// <summary>
        /// A missing Renderer is added on first use here, where Unity's renderer property gives
        /// null.
        /// </summary>
        public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<Renderer>(); } }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in tr.children.ToArray()) child.go.SetActiveRecursively(state);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Register(b);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t) return t;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            if (activeInHierarchy) Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found) where T : class
        {
            if (!active) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in tr.children) child.go.Collect(found);
        }

        // "/A/B" from a root, "A/B" or "B" anywhere; active objects only.
        public static GameObject Find(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in Engine.AllObjects())
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) break;
                }
                if (i < 0 && (!rooted || t.parent == null)) return g;
            }
            return null;
        }

        /// <summary>
        /// No receiver means nothing happens here, where Unity by default logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal GameObject CloneTree(Transform parent, Vector3 offset, Dictionary<object, object> map)
        {
            var copy = new GameObject(name, false) { tag = tag, active = active };
            map[this] = copy;
            map[tr] = copy.tr;
            copy.tr.position = tr.position + offset;
            copy.tr.rotation = tr.rotation;
            copy.tr.localScale = tr.localScale;
            copy.tr.SetParent(parent);
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = c.Copy();
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in tr.children) child.go.CloneTree(copy.tr, offset, map);
            return copy;
        }

        internal void DestroyTree()
        {
            if (tr.parent != null) tr.parent.children.Remove(tr);
            Engine.RemoveRoot(this);
            MarkDestroyed();
        }

        void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in tr.children) child.go.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go?.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Renderer renderer { get { return go.renderer; } }

        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }

        /// <summary>
        /// A plain member copy: every field, private and unserialized ones too, is copied, and
        /// lists or arrays not holding Unity objects stay shared with the original, where Unity's
        /// Instantiate copies only serialized fields and gives the copy its own collections.
        /// </summary>
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p)
        {
            if (ReferenceEquals(parentTransform, p)) return;
            if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
            else Engine.RemoveRoot(go);
            parentTransform = p;
            if (!ReferenceEquals(p, null)) p.children.Add(this);
            else Engine.AddRoot(go);
        }

        public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(routine); }
    }

    public sealed class Coroutine { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
