// Stand-in for the Qarth framework's AbstractModule: a plain object kept by a module manager, which is its actor (the
// MonoBehaviour it runs coroutines on) and passes it the frame updates.
using UnityEngine;

namespace Qarth
{
    public abstract class AbstractModule
    {
        MonoBehaviour m_Actor;

        public MonoBehaviour actor { get { return m_Actor; } }

        internal void AwakeCom(MonoBehaviour owner)
        {
            m_Actor = owner;
            OnComAwake();
        }

        protected virtual void OnComAwake() { }

        public virtual void OnComUpdate(float dt) { }

        public virtual void OnComLateUpdate(float dt) { }
    }
}
