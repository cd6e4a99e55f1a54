// Stand-in for Unity's Instantiate machinery: deep copy of a hierarchy with its serialized fields, inner references pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }


        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(new RefEq());
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)original).gameObject;
            if ((object)src == null)
            {
                var copy = (Object)original.ShallowCopy();
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject root;
            var pairs = new List<KeyValuePair<Component, Component>>();
            Engine.s_DeferDepth++;
            try
            {
                root = CopyTree(src, map, pairs);
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                root.name = src.name + "(Clone)";
                Transform rt = root.transform;
                if ((object)parent != null)
                {
                    rt.m_Parent = parent;
                    parent.m_Children.Add(rt);
                    if (parent.gameObject.m_IsAsset) Engine.MarkAsset(root);
                }
                if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
            }
            finally { Engine.s_DeferDepth--; }
            if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform st = src.transform;
            Transform t = st.GetType() == typeof(Transform) ? go.transform : (Transform)go.AddComponent(st.GetType());
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            map[st] = t;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.m_Components.Add(n);
                var b = c as Behaviour;
                if ((object)b != null) ((Behaviour)n).m_Enabled = b.m_Enabled;
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform ch in st.m_Children)
            {
                GameObject cg = CopyTree(ch.gameObject, map, pairs);
                cg.transform.m_Parent = t;
                t.m_Children.Add(cg.transform);
            }
            return go;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static bool IsCoreBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
        }

        static bool Unityish(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        // Copies the fields of src into dst, type by type down to the engine's own base classes. The game's
        // scripts give their serialized fields (public or [SerializeField]); the engine's own components (the
        // stand-ins, which keep in fields what Unity keeps natively) give every field of a copyable type but [NonSerialized] ones.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !IsCoreBase(t); t = t.BaseType)
                CopyDeclared(t, src, dst, IsEngineType(t), map);
        }

        static void CopyDeclared(Type t, object src, object dst, bool lenient, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (lenient ? f.IsNotSerialized || !Copyable(f.FieldType, true) : !Serialized(f)) continue;
                object v = CloneValue(f.GetValue(src), map, lenient);
                try { f.SetValue(dst, v); } catch (FieldAccessException) { }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return Copyable(f.FieldType, false);
        }

        static bool Copyable(Type t, bool lenient)
        {
            // Any value type is copied whole here, while Unity only serializes custom structs
            // marked [Serializable], so in Unity a clone leaves other struct fields at their
            // initial values.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested collections such as int[][] or List<List<int>> pass this check and are
            // copied, though Unity's serializer does not serialize them.
            if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType(), lenient);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0], lenient);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                return lenient && Copyable(t.GetGenericArguments()[0], true) && Copyable(t.GetGenericArguments()[1], true);
            if (typeof(Delegate).IsAssignableFrom(t)) return lenient;
            if (t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            return Unityish(t) || (t.IsSerializable && t.Assembly != typeof(object).Assembly);
        }

        static object CloneClosure(object closure, Dictionary<object, object> map)
        {
            object copy;
            if (map.TryGetValue(closure, out copy)) return copy;
            copy = RuntimeHelpers.GetUninitializedObject(closure.GetType());
            map[closure] = copy;
            foreach (FieldInfo f in closure.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = f.GetValue(closure), mapped;
                if (value != null && map.TryGetValue(value, out mapped)) value = mapped;
                else if (value != null && value.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) value = CloneClosure(value, map);
                f.SetValue(copy, value);
            }
            return copy;
        }

        static object CloneValue(object v, Dictionary<object, object> map, bool lenient)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            object mapped;
            // The map makes two fields that refer to one plain object share a single copy; Unity
            // serializes such objects inline, so its clone gets separate copies.
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Object) return v;
            var del = v as Delegate;
            if (del != null)
            {
                // a listener on a copied object is pointed at the copy; so is a lambda's, through a copy of
                // what it captured (the scene's listener with its argument)
                object target;
                if (del.Target != null && !del.Method.IsStatic && map.TryGetValue(del.Target, out target))
                    return Delegate.CreateDelegate(t, target, del.Method);
                if (del.Target != null && !del.Method.IsStatic && del.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                    return Delegate.CreateDelegate(t, CloneClosure(del.Target, map), del.Method);
                return v;
            }
            var arr = v as Array;
            if (arr != null)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), map, lenient), i);
                return na;
            }
            if (v is IList)
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(CloneValue(e, map, lenient));
                return nl;
            }
            if (v is IDictionary)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in (IDictionary)v) nd[CloneValue(e.Key, map, lenient)] = CloneValue(e.Value, map, lenient);
                return nd;
            }
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
            map[v] = copy;
            bool lax = lenient || Unityish(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType) CopyDeclared(bt, v, copy, lax, map);
            return copy;
        }
    }
}
