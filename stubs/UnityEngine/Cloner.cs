// Stand-in for the Unity engine (not Unity itself): Instantiate as a deep copy of an object, its
// children and its components' serialized fields (a script's public ones, as
// Unity copies them; an engine component's state). References into the copied hierarchy point at
// the copies; collections are copied, not shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go) return CloneTree(go, parent);
            if (original is Component c) return CloneTree(c.gameObject, parent).GetComponent(c.GetType());
            // An asset's copy keeps the original's name; Unity's Instantiate adds "(Clone)" to it.
            if (original is Asset a) return a.Copy();
            return original;
        }

        static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(original, map);
            copy.activeSelfFlag = false;
            if (parent != null) copy.transform.SetParent(parent, false); else Engine.AddRoot(copy);
            copy.transform.localPosition = original.transform.localPosition;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (original.activeSelfFlag) copy.SetActive(true);
            return copy;
        }

        static GameObject CopyObjects(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name + (map.Count == 0 ? "(Clone)" : ""), false);
            copy.tag = original.tag;
            copy.activeSelfFlag = original.activeSelfFlag;
            map[original] = copy;
            Transform from = original.transform, to = copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform rf && to is RectTransform rt)
            {
                rt.sizeDelta = rf.sizeDelta;
            }
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from.children)
            {
                GameObject cc = CopyObjects(child.gameObject, map);
                cc.transform.SetParentRaw(to);
            }
            return copy;
        }

        static readonly HashSet<string> internals = new HashSet<string> { "owner", "awoken", "started", "destroyed" };

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = GameObject.IsEngineType(from.GetType());
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (internals.Contains(f.Name) || f.IsInitOnly && f.FieldType.IsValueType) continue;
                    // Only a script's public fields are copied here, even where a private field
                    // carries SerializeField; Unity also copies private fields marked
                    // SerializeField.
                    if (!engine && !f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object n) ? n : o;
                case string _: return value;
                // A UnityEvent field of the copy is a new event with no listeners, whereas Unity's
                // Instantiate keeps the listeners set in the Inspector.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    {
                        var b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++) b.SetValue(Copy(a.GetValue(i), map), i);
                        return b;
                    }
                case ArrayList al:
                    {
                        var b = new ArrayList();
                        foreach (object x in al) b.Add(Copy(x, map));
                        return b;
                    }
                case IList l when value.GetType().IsGenericType:
                    {
                        var b = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object x in l) b.Add(Copy(x, map));
                        return b;
                    }
                // Generic dictionaries are copied here, though Unity does not serialize them, so
                // its copy keeps whatever the new script's field initializer set.
                case IDictionary d when value.GetType().IsGenericType:
                    {
                        var b = (IDictionary)Activator.CreateInstance(value.GetType());
                        foreach (DictionaryEntry e in d) b[Copy(e.Key, map)] = Copy(e.Value, map);
                        return b;
                    }
                default: return value;
            }
        }
    }
}
