// Stand-in for Unity's engine (not Unity's code): GameObject, a named node holding components.
// It keeps its active state; activating/deactivating runs Awake/OnEnable/OnDisable on the
// behaviours below it. SendMessage finds methods by reflection on every MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroyOnLoad;
        internal bool isAsset;      // a prefab loaded through Resources: outside the scene, no life cycle
        internal bool inScene;      // registered in the scene (clones join once fully built)
        Transform tr;

        /// <summary>
        /// Here tag is a plain field that takes any string, but in Unity it is a property, and
        /// setting a tag that is not defined in the Tag Manager throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        // register = false builds a detached object (used while cloning); Scene.Register follows.
        internal GameObject(string name, bool register)
        {
            this.name = name;
            isAsset = Engine.loadingAsset > 0;
            tr = (Transform)CreateComponent(typeof(Transform));
            if (register) Scene.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tr; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Scene.SyncTree(this);
        }

        internal Component CreateComponent(Type type)
        {
            GameObject previous = Component.constructingOwner;
            Component.constructingOwner = this;
            try
            {
                var c = (Component)Activator.CreateInstance(type, true);
                c.owner = this;
                components.Add(c);
                return c;
            }
            finally { Component.constructingOwner = previous; }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return tr;
            Component c;
            try { c = CreateComponent(componentType); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            if (c is MonoBehaviour mb) Scene.Sync(mb);
            return c;
        }

        IEnumerable<Component> Live() { return components.Where(c => !c.destroyed); }

        public T GetComponent<T>() { return Live().OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return Live().FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return Live().OfType<T>().ToArray(); }

        // Depth first, this object first; inactive objects are skipped unless asked for.
        internal IEnumerable<Component> ComponentsInChildren(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (Component c in Live().ToList()) yield return c;
            foreach (Transform child in tr.ChildList())
                foreach (Component c in child.gameObject.ComponentsInChildren(includeInactive))
                    yield return c;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return ComponentsInChildren(includeInactive).OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ComponentsInChildren(includeInactive).OfType<T>().ToArray(); }

        // The old shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        // Calls methodName on each MonoBehaviour (enabled or not) of this active object.
        internal bool Deliver(string methodName, object value)
        {
            if (destroyed || !activeInHierarchy) return false;
            bool received = false;
            foreach (MonoBehaviour mb in Live().OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Scene.FindMessageMethod(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null
                    : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                Scene.Invoke(mb, m, args);
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Scene.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }
}
