// Stand-in for Unity 4's Instantiate: copies a hierarchy, points references into it at the copies,
// and wakes the copies once all of them exist.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = Engine.loading;
            Engine.loading = true;
            GameObject root;
            try { root = Copy(source, map); }
            finally { Engine.loading = wasLoading; }
            root.name = source.name + "(Clone)";
            foreach (Object copy in map.Values)
                if (copy is MonoBehaviour behaviour) Remap(behaviour, map);
            root.transform.position = position;
            root.transform.rotation = rotation;
            if (!wasLoading) Engine.Walk(root, g => { if (g.activeInHierarchy) Engine.Activate(g); });
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            g.activeSelfFlag = source.activeSelfFlag;
            g.components.Clear();
            map[source] = g;
            foreach (Component c in source.components)
            {
                Component copy = c.CloneTo(g);
                g.components.Add(copy);
                map[c] = copy;
                Engine.Added(copy);
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = Copy(child.gameObject, map).transform;
                t.parentTransform = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }

        static void Remap(MonoBehaviour copy, Dictionary<Object, Object> map)
        {
            // Only public fields declared on the script's own classes are remapped, along with
            // Object elements of arrays and generic lists. A private [SerializeField] field, or a
            // reference inside a nested serializable class, keeps pointing at the original.
            // Unity's Instantiate remaps those too.
            for (Type t = copy.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    object v = f.GetValue(copy);
                    if (v is Object o) f.SetValue(copy, Map(o, map));
                    else if (v is Array a)
                    {
                        var n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++) if (n.GetValue(i) is Object e) n.SetValue(Map(e, map), i);
                        f.SetValue(copy, n);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        var n = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) n.Add(e is Object u ? Map(u, map) : e);
                        f.SetValue(copy, n);
                    }
                }
        }

        static Object Map(Object o, Dictionary<Object, Object> map)
        {
            Object m;
            return map.TryGetValue(o, out m) ? m : o;
        }
    }
}
