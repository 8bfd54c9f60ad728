// Stand-in for the Unity engine (not Unity itself): Resources. A sprite, clip or texture is a
// blank placeholder named after its path; a prefab is the object described by
// Resources/<path>.prefab beside the program (one component type name a line, or "!name" for an
// object of the prefab that starts hidden), else null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            GameObject prefab = Prefab(path);
            if (prefab != null && type.IsAssignableFrom(typeof(GameObject))) return prefab;
            if (prefab != null && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
            if (!typeof(Asset).IsAssignableFrom(type) || type.IsAbstract) type = typeof(Sprite);
            var asset = (Asset)Activator.CreateInstance(type, true);
            asset.name = path;
            return asset;
        }

        static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject cached) && cached != null) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            var go = new GameObject(Path.GetFileName(path), false);
            go.isAsset = true;
            foreach (string line in File.ReadAllLines(file))
            {
                string typeName = line.Trim();
                if (typeName.Length == 0 || typeName.StartsWith("#")) continue;
                if (typeName.StartsWith("!")) { go.transform.Find(typeName.Substring(1)).gameObject.SetActive(false); continue; }
                Engine.Attach(go, FindType(typeName), true);
            }
            prefabs[path] = go;
            return go;
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (string n in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name })
                {
                    Type t = asm.GetType(n);
                    if (t != null) return t;
                }
            throw new TypeLoadException("No component type " + name);
        }
    }
}
