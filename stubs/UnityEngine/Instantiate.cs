// Stand-in for Unity's engine (not Unity's code): what Object.Instantiate does. A GameObject tree is
// copied with its components (MemberwiseClone, life-cycle state reset); fields of the copies that
// point at objects inside the copied tree are re-pointed to the copies, arrays, List<T> fields and
// [Serializable] classes' objects are copied so that clone and original do not share them, and a
// field holding an unserialized class's object gets the copy's own constructor value. The copy joins the scene at the root
// and then gets Awake/OnEnable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcRoot, null, map);
            root.name = srcRoot.name + "(Clone)";
            if (position.HasValue) root.transform.localPosition = position.Value;
            if (rotation.HasValue) root.transform.localRotation = rotation.Value;

            foreach (Object copy in map.Values.ToList())
                if (copy is Component c && !(c is Transform)) Repoint(c, map);

            List<GameObject> tree = Scene.Subtree(root).ToList();
            foreach (GameObject g in tree) Scene.Register(g);
            Scene.SyncTree(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform newParent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            g.activeSelfFlag = src.activeSelfFlag;
            g.transform.CopyLocalFrom(src.transform, newParent);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components.ToList())
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)c.CloneShallow();
                copy.owner = g;
                if (copy is MonoBehaviour mb) { mb.ResetEngineState(); FreshUnserialized(mb, g); }
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.ChildList())
                CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        // A field holding an object of a class the engine does not serialize (no [Serializable]) is not
        // copied: the copy gets what its own constructor gives (its own state machine, not the original's).
        static void FreshUnserialized(MonoBehaviour copy, GameObject owner)
        {
            Component fresh = null;
            for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v == null || v is Object || v is string || v is Array || v is Delegate || v is IList) continue;
                    Type vt = v.GetType();
                    if (!vt.IsClass || vt.IsSerializable) continue;
                    if (fresh == null)
                    {
                        GameObject previous = Component.constructingOwner;
                        Component.constructingOwner = owner;
                        try { fresh = (Component)Activator.CreateInstance(copy.GetType()); }
                        finally { Component.constructingOwner = previous; }
                    }
                    f.SetValue(copy, f.GetValue(fresh));
                }
        }

        static void Repoint(Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v == null) continue;
                    object nv = Map(v, map);
                    if (!ReferenceEquals(nv, v)) f.SetValue(copy, nv);
                }
            }
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
            if (v is Array arr)
            {
                var a = (Array)arr.Clone();
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) a.SetValue(me, i);
                return a;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v)
                    list.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
                return list;
            }
            if (vt.IsClass && vt.IsSerializable && !(v is Delegate) && !(vt.Namespace ?? "").StartsWith("System"))
            {
                // an object of a [Serializable] class is serialized with the component: a copy of its own,
                // whose fields are re-pointed too
                object copy = MemberwiseCloneMethod.Invoke(v, null);
                for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is object fv && !f.IsInitOnly) f.SetValue(copy, Map(fv, map));
                return copy;
            }
            return v;
        }

        static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
