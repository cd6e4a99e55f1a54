// Stand-in for UnityEngine's Resources: Load returns what the host registered under a path, else null (as for a missing asset).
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

        public static Object Load(string path)
        {
            Object o;
            return s_Assets.TryGetValue(path, out o) ? o : null;
        }
    }
}
