// Stand-in for the Unity engine (not Unity itself): what a scene's Inspector would have filled.
// When the host or a prefab creates a component, each public field of an engine type that is
// still null gets a blank object named after the field; null arrays and lists become empty and
// null strings "", as Unity's serializer leaves them.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    static class Blanks
    {
        internal static void Fill(Component c)
        {
            if (GameObject.IsEngineType(c.GetType())) return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsInitOnly || !f.IsPublic) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(c) != null) continue;
                    object v = Make(f.FieldType, f.Name, c.gameObject);
                    if (v != null) f.SetValue(c, v);
                }
        }

        static object Make(Type type, string name, GameObject owner)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            if (!GameObject.IsEngineType(type) || type.IsInterface) return null;
            if (typeof(Asset).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var a = (Asset)Activator.CreateInstance(type, true);
                a.name = name;
                return a;
            }
            if (type == typeof(GameObject)) return Blank(name, owner);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Blank(name, owner);
                if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
                return go.GetComponent(type);
            }
            return null;
        }

        // A prefab's blanks are its children, so that its copies carry their own; a scene
        // object's blanks stand beside it, so that its children keep their order.
        static GameObject Blank(string name, GameObject owner)
        {
            if (owner.transform.root.gameObject.isAsset) return owner.transform.AddBlank(name).gameObject;
            var go = new GameObject(name, false);
            Engine.AddRoot(go);
            return go;
        }
    }
}
