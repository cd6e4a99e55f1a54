// Stand-in for UnityEngine's Resources: Load returns what the host registered under a path, else a blank placeholder asset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        /// <summary>What Load(path) returns from now on. A GameObject becomes a prefab asset (out of the scene).</summary>
        public static void Register(string path, Object asset)
        {
            var go = asset as GameObject;
            if ((object)go != null && !go.m_IsAsset) Engine.MarkAsset(go);
            s_Assets[path] = asset;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        internal static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (s_Assets.TryGetValue(path, out o)) return systemTypeInstance.IsInstanceOfType(o) ? o : null;
            Type t = systemTypeInstance;
            if (t == typeof(Object) || t == typeof(GameObject) || t.IsAbstract || typeof(Component).IsAssignableFrom(t)) return null;
            o = (Object)Activator.CreateInstance(t, true);
            int slash = path.LastIndexOf('/');
            o.name = slash >= 0 ? path.Substring(slash + 1) : path;
            s_Assets[path] = o;
            return o;
        }
    }
}
