// Stand-in for Unity's engine (not Unity's code): Component (a part attached to a GameObject) and
// Behaviour (a component that can be enabled/disabled).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        // Set by GameObject.AddComponent while it constructs the component, so that even field
        // initializers and constructors see their gameObject.
        [ThreadStatic] internal static GameObject constructingOwner;

        internal GameObject owner;

        public Component() { owner = constructingOwner; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner?.transform; } }

        public override string name
        {
            get { return owner?.name; }
            set { if (owner != null) owner.name = value; }
        }

        public string tag
        {
            get { return owner?.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

        // The old shortcut properties.
        public Animation animation { get { return owner?.animation; } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Scene.Sync(mb);
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
