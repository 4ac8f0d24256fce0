// Stand-in for Unity's UnityEngine.Object: names, destruction (a destroyed object equals null) and Instantiate as a deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextID = 1;
        readonly int m_InstanceID = s_NextID++;
        internal bool m_Destroyed;

        string m_Name = "";
        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && m_Destroyed; }
        public override int GetHashCode() { return m_InstanceID; }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }
        /// <summary>
        /// Does nothing here. In Unity it keeps the object alive when another scene loads, and this
        /// stub has only one scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in FindObjectsOfType(type)) return o;
            // Scenes are not written: a scene object that is not there is made up at the root.
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            var go = GameObject.MakeUp(type.Name, null);
            return go.AddComponent(type);
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var root in EngineLoop.Roots.ToArray())
                foreach (var c in root.GetComponentsInChildren(type, false)) list.Add(c);
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        /// <summary>
        /// worldPositionStays is ignored: the copy is always placed relative to the parent, as with
        /// false, whereas Unity with true keeps the original's world position.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = (T)Instantiate((Object)original, null);
            TransformOf(copy).position = position;
            TransformOf(copy).rotation = rotation;
            return copy;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = (T)Instantiate((Object)original, parent);
            TransformOf(copy).position = position;
            TransformOf(copy).rotation = rotation;
            return copy;
        }
        public static Object Instantiate(Object original) { return Instantiate(original, (Transform)null); }

        static Transform TransformOf(Object o) { return o is GameObject g ? g.transform : ((Component)o).transform; }

        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // an asset (sprite, texture, ...): a plain copy
                var asset = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, asset, new Dictionary<Object, Object>());
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (parent == null) EngineLoop.AddRoot(copy);
            EngineLoop.Awaken(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.m_MadeUp = src.m_MadeUp;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(componentCopy);
                if (c is Behaviour b) ((Behaviour)componentCopy).m_Enabled = b.m_Enabled;
                map[c] = componentCopy;
            }
            foreach (var child in src.transform.m_Children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
                childCopy.transform.CopyFrom(child);
            }
            return go;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
            to.name = from.name;
        }

        /// <summary>
        /// Only arrays and generic lists are copied element by element, with engine objects
        /// remapped to their clones. Any other reference value is handed back as it is, so an
        /// instance of a plain serializable class is shared between original and clone, while
        /// Unity's Instantiate gives the clone its own copy.
        /// </summary>
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array arr)
            {
                var arrayCopy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) arrayCopy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return arrayCopy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var listCopy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) listCopy.Add(CopyValue(e, map));
                return listCopy;
            }
            return v;
        }
    }

    /// <summary>
    /// Only two flags are defined, where Unity's HideFlags has more.
    /// </summary>
    [Flags]
    public enum HideFlags { None = 0, HideAndDontSave = 61 }
}
