// Stand-in for the Qarth framework's AbstractModuleMgr: a singleton object holding one module of each type, which it
// creates on AddCom, finds on GetCom and updates every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public abstract class AbstractModuleMgr<T> : TMonoSingleton<T> where T : AbstractModuleMgr<T>
    {
        readonly List<AbstractModule> m_ModuleList = new List<AbstractModule>();
        readonly Dictionary<Type, AbstractModule> m_ModuleMap = new Dictionary<Type, AbstractModule>();

        public M AddCom<M>() where M : AbstractModule, new()
        {
            AbstractModule old;
            if (m_ModuleMap.TryGetValue(typeof(M), out old)) return (M)old;

            var com = new M();
            m_ModuleMap.Add(typeof(M), com);
            m_ModuleList.Add(com);
            Log.i("AddCom[{0}]", typeof(M).Name);
            com.AwakeCom(this);
            return com;
        }

        public M GetCom<M>() where M : AbstractModule
        {
            AbstractModule com;
            if (m_ModuleMap.TryGetValue(typeof(M), out com)) return (M)com;
            foreach (var m in m_ModuleList)
                if (m is M found) return found;
            return null;
        }

        protected virtual void Update()
        {
            float dt = Time.deltaTime;
            foreach (var com in m_ModuleList.ToArray())
            {
                try { com.OnComUpdate(dt); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        protected virtual void LateUpdate()
        {
            float dt = Time.deltaTime;
            foreach (var com in m_ModuleList.ToArray())
            {
                try { com.OnComLateUpdate(dt); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
