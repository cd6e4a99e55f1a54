// Stand-in for Unity's native player loop: object registry, lifecycle messages, coroutines, invokes, destroy queue and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();        // live scene objects, in creation order
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>(); // awoken scripts, in order of Awake
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> s_DestroyQueue = new List<DestroyEntry>();
        internal static int s_DeferDepth;
        internal static bool s_PendingSweep;
        internal static bool s_InStep;
        internal static string s_PendingScene;
        static float s_FixedAccumulator;

        class InvokeEntry { public MonoBehaviour Owner; public string Name; public float At; public bool Cancelled; }
        class DestroyEntry { public Object Target; public float At; }

        static bool Deferring { get { return s_DeferDepth > 0; } }

        // ---- registry ----
        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static List<GameObject> LiveObjects() { return s_Objects; }
        internal static List<Object> FindActive(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject go in s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) result.Add(c);
            }
            return result;
        }
        internal static void MarkAsset(GameObject go)
        {
            go.m_IsAsset = true;
            s_Objects.Remove(go);
            foreach (Transform c in go.transform.m_Children) MarkAsset(c.gameObject);
        }

        // ---- components and lifecycle ----
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                Transform old = go.transform;
                if (type.IsInstanceOfType(old)) return old;
                var nt = (Transform)Activator.CreateInstance(type, true);
                nt.m_GameObject = go;
                nt.m_LocalPosition = old.m_LocalPosition; nt.m_LocalRotation = old.m_LocalRotation; nt.m_LocalScale = old.m_LocalScale;
                nt.m_Parent = old.m_Parent;
                if ((object)old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
                foreach (Transform c in old.m_Children) { c.m_Parent = nt; nt.m_Children.Add(c); }
                go.m_Components[0] = nt;
                old.m_Destroyed = true;
                return nt;
            }
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.m_GameObject = go;
            go.m_Components.Add(comp);
            var mb = comp as MonoBehaviour;
            if ((object)mb != null && !go.m_IsAsset && go.activeInHierarchy)
            {
                if (Deferring) s_PendingSweep = true;
                else AwakeAndEnable(mb);
            }
            return comp;
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void ActivateTree(GameObject go)
        {
            if (go.m_Destroyed || go.m_IsAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb == null) continue;
                AwakeAndEnable(mb);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform ch in go.transform.m_Children.ToArray()) ActivateTree(ch.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb == null) continue;
                if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
                StopCoroutines(mb);
            }
            foreach (Transform ch in go.transform.m_Children.ToArray())
                if (ch.gameObject.m_ActiveSelf) DeactivateTree(ch.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_IsAsset || go.m_Destroyed) return;
            if (!nowActive) DeactivateTree(go);
            else if (Deferring) s_PendingSweep = true;
            else ActivateTree(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if ((object)mb == null || !mb.m_Awoken || mb.m_Destroyed || mb.m_GameObject.m_IsAsset || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled && !mb.m_EnableCalled) { mb.m_EnableCalled = true; Call(mb, "OnEnable"); }
            else if (!mb.m_Enabled && mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void Sweep()
        {
            s_PendingSweep = false;
            foreach (GameObject go in s_Objects.ToArray())
                if ((object)go.transform.m_Parent == null) ActivateTree(go);
        }

        internal static void Build(Action build)
        {
            s_DeferDepth++;
            try { build(); }
            finally { s_DeferDepth--; }
            if (s_DeferDepth == 0) Sweep();
        }

        static bool Running(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_EnableCalled && !mb.m_GameObject.m_IsAsset; }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || !Running(mb)) continue;
                mb.m_Started = true;
                var r = Call(mb, "Start") as IEnumerator;
                if (r != null) StartCoroutine(mb, r);
            }
        }

        /// <summary>
        /// Scripts run in the order they awoke; Unity's script execution order settings have no
        /// effect here.
        /// </summary>
        static void RunPass(string method)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && Running(mb)) Call(mb, method);
        }

        // ---- reflection calls ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Methods.TryGetValue(type, out byName)) s_Methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] ms;
            if (!byName.TryGetValue(name, out ms))
            {
                var l = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
                byName[name] = ms = l.ToArray();
            }
            return ms;
        }

        static MethodInfo Pick(Type type, string name, object value, bool hasValue)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (zero == null) zero = m; }
                else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
            }
            if (hasValue) return one ?? zero;
            return zero ?? one;
        }

        internal static bool HasMethod(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }

        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0) return Invoke(m, mb, null);
            return null;
        }

        internal static object InvokeMethod(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = Pick(mb.GetType(), name, value, hasValue);
            if (m == null) return null;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            return Invoke(m, mb, args);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        // ---- messages ----
        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed || Pick(mb.GetType(), name, value, hasValue) == null) continue;
                received = true;
                InvokeMethod(mb, name, value, hasValue);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----
        const int PhaseUpdate = 0, PhaseEndOfFrame = 2;

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.m_GameObject.activeInHierarchy || mb.m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                var ws = y as WaitForSeconds;
                if (ws != null) co.m_ResumeAt = Time.time + ws.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, int phase)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return phase == PhaseEndOfFrame;
            if (phase != PhaseUpdate || co.m_YieldFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt;
            var other = w as Coroutine;
            if (other != null) return other.m_Done;
            return true;
        }

        static void RunCoroutines(int phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (!Object.IsAlive(co.m_Owner)) { co.m_Done = true; continue; }
                if (Ready(co, phase)) Advance(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void StopCoroutines(MonoBehaviour mb, string method = null)
        {
            foreach (Coroutine co in s_Coroutines)
                if ((object)co.m_Owner == mb && (method == null || co.m_Method == method)) co.m_Done = true;
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time)
        {
            s_Invokes.Add(new InvokeEntry { Owner = mb, Name = name, At = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name = null)
        {
            foreach (InvokeEntry e in s_Invokes)
                if ((object)e.Owner == mb && (name == null || e.Name == name)) e.Cancelled = true;
        }
        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return s_Invokes.Exists(e => (object)e.Owner == mb && e.Name == name && !e.Cancelled);
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled || !Object.IsAlive(e.Owner)) { e.Cancelled = true; continue; }
                if (Time.time < e.At) continue;
                e.Cancelled = true;
                if (!HasMethod(e.Owner, e.Name))
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
                    continue;
                }
                Call(e.Owner, e.Name);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj.m_Destroyed) return;
            GameObject owner = obj as GameObject ?? (obj is Component ? ((Component)obj).m_GameObject : null);
            if ((object)owner != null && owner.m_IsAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            s_DestroyQueue.Add(new DestroyEntry { Target = obj, At = t > 0 ? Time.time + t : float.NegativeInfinity });
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = s_DestroyQueue.FindAll(e => e.At <= Time.time || e.Target.m_Destroyed);
                if (due.Count == 0) return;
                s_DestroyQueue.RemoveAll(e => due.Contains(e));
                foreach (DestroyEntry e in due) DestroyNow(e.Target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            var go = obj as GameObject;
            if ((object)go != null)
            {
                if (!go.m_IsAsset && go.activeInHierarchy) DeactivateTree(go);
                CallOnDestroy(go);
                Transform p = go.transform.m_Parent;
                if ((object)p != null) p.m_Children.Remove(go.transform);
                MarkDestroyed(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            var comp = obj as Component;
            if ((object)comp != null)
            {
                var mb = comp as MonoBehaviour;
                if ((object)mb != null)
                {
                    if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                if ((object)comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
                comp.m_Destroyed = true;
                return;
            }
            // Other objects are only marked destroyed, with no OnDisable or OnDestroy message;
            // Unity sends both to a ScriptableObject that is destroyed.
            obj.m_Destroyed = true;
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb != null && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
            }
            foreach (Transform ch in go.transform.m_Children.ToArray()) CallOnDestroy(ch.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                var mb = c as MonoBehaviour;
                if ((object)mb != null) Forget(mb);
            }
            foreach (Transform ch in go.transform.m_Children.ToArray()) MarkDestroyed(ch.gameObject);
        }

        static void Forget(MonoBehaviour mb)
        {
            s_Behaviours.Remove(mb);
            StopCoroutines(mb);
            CancelInvoke(mb);
        }

        // ---- scenes ----
        // The game's loads take effect at the end of the frame; the host's (between frames) at once.
        internal static void LoadScene(string name, bool now = false)
        {
            if (now && !s_InStep) DoLoadScene(name);
            else s_PendingScene = name;
        }

        static void DoLoadScene(string name)
        {
            s_PendingScene = null;
            foreach (GameObject go in s_Objects.ToArray())
                if ((object)go.transform.m_Parent == null && !go.m_DontDestroy && !go.m_Destroyed) DestroyNow(go);
            Action build;
            if (!EngineHost.SceneBuilders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Build(build);
        }

        // ---- the frame ----
        internal static void Step(float dt)
        {
            if (s_InStep) return;
            s_InStep = true;
            try
            {
                Time.Advance(dt);
                Input.BeginFrame();
                if (s_PendingSweep) Sweep();
                RunStarts();
                s_FixedAccumulator += Time.deltaTime;
                while (Time.fixedDeltaTime > 0 && s_FixedAccumulator >= Time.fixedDeltaTime)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    Time.s_InFixedStep = true;
                    Time.s_FixedTime += Time.fixedDeltaTime;
                    try
                    {
                        RunPass("FixedUpdate");
                        Physics.Simulate(Time.fixedDeltaTime);
                    }
                    finally { Time.s_InFixedStep = false; }
                }
                if (s_PendingSweep) Sweep();
                RunStarts();
                RunPass("Update");
                RunInvokes();
                RunCoroutines(PhaseUpdate);
                RunPass("LateUpdate");
                RunCoroutines(PhaseEndOfFrame);
                ProcessDestroys();
                if (s_PendingScene != null) DoLoadScene(s_PendingScene);
            }
            finally { s_InStep = false; }
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && (object)go.transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_DeferDepth = 0;
            s_PendingSweep = false;
            s_PendingScene = null;
            s_FixedAccumulator = 0f;
            Time.ResetTime();
            Input.ResetInput();
            PlayerPrefs.Unload();
        }
    }
}
