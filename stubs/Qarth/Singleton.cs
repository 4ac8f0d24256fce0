// Stand-in for the Qarth framework's singletons: TSingleton (plain object) and TMonoSingleton (a component on its own
// object, made at the path its TMonoSingletonAttribute names, else the scene's object, made up where it is not written).
using System;
using UnityEngine;

namespace Qarth
{
    public interface ISingleton
    {
        void OnSingletonInit();
    }

    public abstract class TSingleton<T> : ISingleton where T : TSingleton<T>, new()
    {
        static T s_Instance;
        static readonly object s_Lock = new object();

        public static T S
        {
            get
            {
                lock (s_Lock)
                {
                    if (s_Instance == null)
                    {
                        s_Instance = new T();
                        s_Instance.OnSingletonInit();
                    }
                    return s_Instance;
                }
            }
        }

        public virtual void OnSingletonInit() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TMonoSingletonAttribute : Attribute
    {
        public string AbsolutePath { get; private set; }
        public TMonoSingletonAttribute(string relativePath) { AbsolutePath = relativePath; }
    }

    public abstract class TMonoSingleton<T> : MonoBehaviour, ISingleton where T : TMonoSingleton<T>
    {
        static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null) s_Instance = Create();
                return s_Instance;
            }
        }

        static T Create()
        {
            var attr = (TMonoSingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TMonoSingletonAttribute));
            // Without a path it is the scene's object: found, or made up by the engine where the scene is not written.
            var instance = attr == null ? FindObjectOfType<T>() : AtPath(attr.AbsolutePath);
            s_Instance = instance;
            instance.OnSingletonInit();
            return instance;
        }

        static T AtPath(string path)
        {
            GameObject go = null;
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = null;
                if (go == null)
                {
                    foreach (var root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                        if (root.name == part) { next = root.transform; break; }
                }
                else
                {
                    foreach (Transform child in go.transform)
                        if (child.name == part) { next = child; break; }
                }
                if (next == null)
                {
                    var made = new GameObject(part);
                    if (go != null) made.transform.SetParent(go.transform, false);
                    else DontDestroyOnLoad(made);
                    next = made.transform;
                }
                go = next.gameObject;
            }
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        public virtual void OnSingletonInit() { }

        protected virtual void OnDestroy()
        {
            if (ReferenceEquals(s_Instance, this)) s_Instance = null;
        }
    }
}
