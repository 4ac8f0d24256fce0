// Stand-in for Unity's player loop (no Unity counterpart by this name): the host calls Frame() about 60 times a second.
// It runs the MonoBehaviour life cycle, coroutines, Invoke and Destroy at frame end, and makes up scene objects' parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static readonly Assembly s_StubAssembly = typeof(EngineLoop).Assembly;
        static int s_FillDepth;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float rate; }

        internal static void AddRoot(GameObject go) { if (!Roots.Contains(go)) Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { Roots.Remove(go); }

        /// <summary>Runs one frame: time, FixedUpdate, Start, Update, Invoke, coroutines, LateUpdate, end of frame, Destroy.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (var b in Running()) Call(b, "FixedUpdate");
            }
            RunStarts();
            foreach (var b in Running()) if (b.m_Started) Call(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (var b in Running()) if (b.m_Started) Call(b, "LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            Input.EndFrame();
        }

        /// <summary>What a phone does when the app goes to the background (true) and comes back (false).</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (var b in Running()) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Sends OnApplicationQuit to every running behaviour.</summary>
        public static void Quit()
        {
            foreach (var b in Running()) Call(b, "OnApplicationQuit");
        }

        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (var root in Roots.ToArray()) Collect(root, list);
            return list;
        }
        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components)
                if (c is MonoBehaviour mb && mb.m_Enabled && mb.m_Awoken) list.Add(mb);
            foreach (var child in go.transform.m_Children.ToArray()) Collect(child.gameObject, list);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = Running().Where(b => !b.m_Started).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (b.m_Started || !b.isActiveAndEnabled) continue;
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args = 0)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (s_Methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            s_Methods[key] = m;
            return m;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            if (b.m_Destroyed) return;
            var m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, args.Length == 0 ? null : args);
                // Any message that returns an enumerator is run as a coroutine here, Update
                // included, whereas Unity runs Start this way but rejects an Update coroutine with
                // a script error.
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }

        internal static void AwakeComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy && !mb.m_Destroyed)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray()) AwakeComponent(c);
            foreach (var child in go.transform.m_Children.ToArray()) Awaken(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    Call(mb, "OnDisable");
                    StopCoroutines(mb, null);
                }
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        internal static void OnActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) Awaken(go);
            else Deactivate(go);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) AwakeComponent(mb);
            else if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            Step(co);
            if (!co.m_Done) s_Coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (co.m_Stack.Count > 0)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.m_Done = true; return; }
                if (!moved) { co.m_Stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
            co.m_Done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            if (w is Coroutine other) return other.m_Done;
            if (w is AsyncOperation op) return op.isDone;
            return Time.frameCount > co.m_WaitFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Stopped || co.m_Owner == null) { co.m_Done = true; s_Coroutines.Remove(co); continue; }
                if (!Ready(co, endOfFrame)) continue;
                Step(co);
                if (co.m_Done) s_Coroutines.Remove(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Owner, owner) && (routine == null || co.m_Stack.Contains(routine)))
                {
                    co.m_Stopped = true;
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }
        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.owner == null) { s_Invokes.Remove(e); continue; }
                if (Time.time < e.time || !s_Invokes.Contains(e)) continue;
                if (e.rate > 0f) e.time += e.rate; else s_Invokes.Remove(e);
                Call(e.owner, e.method);
            }
        }

        // ---- Destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        static void ProcessDestroys()
        {
            foreach (var d in s_Destroys.ToArray())
            {
                if (Time.time < d.Value) continue;
                s_Destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            // A Transform passed in destroys its whole object here, whereas Unity refuses to
            // destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                Roots.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                    StopCoroutines(mb, null);
                }
                c.gameObject?.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
            foreach (var child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb, null); }
            go.m_Destroyed = true;
        }

        // ---- made-up objects ----
        /// <summary>
        /// Fills each serialized field of a game class that holds a Unity object and is still null: the object of that name
        /// below it, else a made-up child named after the field (with the component the field asks for), or a blank
        /// asset; lists and arrays start empty, or hold the children of the object named after the field below it.
        /// </summary>
        internal static void FillMadeUp(Component c)
        {
            // Unity leaves an unassigned object field null, but here it gets a found, made-up or
            // blank object, so null checks in game code see a value. The depth guard lets at most
            // five fills nest, because each made-up child fills its own components in turn.
            if (s_FillDepth > 4) return;
            s_FillDepth++;
            try
            {
                foreach (var f in Object.SerializedFields(c.GetType()))
                {
                    if (f.DeclaringType.Assembly == s_StubAssembly || f.GetValue(c) != null) continue;
                    var fieldType = f.FieldType;
                    object value = null;
                    if (fieldType == typeof(GameObject)) value = MadeUpChild(c, f.Name).gameObject;
                    else if (fieldType == typeof(Transform) || fieldType == typeof(RectTransform)) value = MadeUpChild(c, f.Name);
                    else if (typeof(Component).IsAssignableFrom(fieldType))
                    {
                        if (!fieldType.IsAbstract && !IsSingleton(fieldType)) value = MadeUpChild(c, f.Name).gameObject.GetComponent(fieldType);
                    }
                    else if (typeof(Object).IsAssignableFrom(fieldType))
                    {
                        if (!fieldType.IsAbstract) { var asset = (Object)Activator.CreateInstance(fieldType, true); asset.name = f.Name; value = asset; }
                    }
                    else if (fieldType.IsArray) value = DescribedList(c, f.Name, fieldType.GetElementType(), true);
                    else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>)) value = DescribedList(c, f.Name, fieldType.GetGenericArguments()[0], false);
                    if (value != null) f.SetValue(c, value);
                }
            }
            finally { s_FillDepth--; }
        }
        /// <summary>A list or array field: empty, or, when an object named after the field stands below, its children
        /// in order (for a component element type, each child's component of that type).</summary>
        static object DescribedList(Component c, string name, Type elementType, bool array)
        {
            var items = new List<object>();
            var holder = typeof(Object).IsAssignableFrom(elementType) ? FindDescendant(c.transform, name) : null;
            if (holder != null)
                foreach (var child in holder.m_Children)
                {
                    if (elementType == typeof(GameObject)) items.Add(child.gameObject);
                    else if (elementType == typeof(Transform) || elementType == typeof(RectTransform)) items.Add(child);
                    else if (typeof(Component).IsAssignableFrom(elementType) && !elementType.IsAbstract) items.Add(child.gameObject.GetComponent(elementType));
                }
            if (array)
            {
                var arr = Array.CreateInstance(elementType, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            foreach (var item in items) list.Add(item);
            return list;
        }
        static Transform MadeUpChild(Component c, string name)
        {
            return FindDescendant(c.transform, name) ?? GameObject.MakeUp(name, c.transform).transform;
        }
        static Transform FindDescendant(Transform t, string name)
        {
            foreach (var child in t.m_Children) if (child.name == name) return child;
            foreach (var child in t.m_Children)
            {
                var hit = FindDescendant(child, name);
                if (hit != null) return hit;
            }
            return null;
        }
        static bool IsSingleton(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.IsGenericType && t.Name.StartsWith("TMonoSingleton")) return true;
            return false;
        }
    }
}
