// Stand-in for the Qarth framework's UIMgr: opens the panel registered for an id (prefab from Resources under the UI
// root, its panel component's life cycle run with the open arguments), finds it, brings it to the top, closes it.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Qarth
{
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        readonly Dictionary<PanelKey, AbstractPanel> m_Panels = new Dictionary<PanelKey, AbstractPanel>();
        readonly Dictionary<PanelKey, int> m_DependRefs = new Dictionary<PanelKey, int>();

        public AbstractPanel OpenPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            return Open(PanelKey.Of(uiID), null, args);
        }

        public AbstractPanel OpenPanel<T>(T uiID, Action<AbstractPanel> listener, params object[] args) where T : IConvertible
        {
            return Open(PanelKey.Of(uiID), listener, args);
        }

        /// <summary>Opens the panel above every other one.</summary>
        public AbstractPanel OpenTopPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            return Open(PanelKey.Of(uiID), null, args);
        }

        public AbstractPanel OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener, params object[] args) where T : IConvertible
        {
            return Open(PanelKey.Of(uiID), listener, args);
        }

        /// <summary>The open panel of that id, else null.</summary>
        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            return Find(PanelKey.Of(uiID));
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            ClosePanel(Find(PanelKey.Of(uiID)));
        }

        /// <summary>Runs the panel's OnClose and BeforDestroy, releases its depend panels and destroys it.</summary>
        public void ClosePanel(AbstractPanel panel)
        {
            if (ReferenceEquals(panel, null) || !panel.isOpen) return;
            AbstractPanel kept;
            if (m_Panels.TryGetValue(panel.panelKey, out kept) && ReferenceEquals(kept, panel)) m_Panels.Remove(panel.panelKey);
            m_DependRefs.Remove(panel.panelKey);
            Log.i("UIMgr: close {0}", panel.panelKey);
            panel.DoClose();
            if (panel != null)
            {
                panel.gameObject.SetActive(false);
                Object.Destroy(panel.gameObject);
            }
        }

        AbstractPanel Find(PanelKey key)
        {
            AbstractPanel panel;
            if (!m_Panels.TryGetValue(key, out panel)) return null;
            if (panel == null) { m_Panels.Remove(key); return null; }
            return panel;
        }

        AbstractPanel Open(PanelKey key, Action<AbstractPanel> listener, object[] args)
        {
            if (args == null) args = new object[0];
            var panel = Find(key);
            if (panel != null)
            {
                // already open: on top again, and the new arguments
                panel.transform.SetAsLastSibling();
                panel.DoOpen(args, false);
                listener?.Invoke(panel);
                return panel;
            }

            var data = UIDataTable.Get(key);
            if (data == null)
            {
                Log.e("UIMgr: no panel registered for {0}", key);
                return null;
            }
            var prefab = Resources.Load<GameObject>(data.resourcesPath);
            if (prefab == null)
            {
                Log.e("UIMgr: no prefab at {0} for {1}", data.resourcesPath, key);
                return null;
            }
            var root = UIRoot.S;
            var go = Object.Instantiate(prefab, root.panelRoot);
            go.name = data.panelName;
            panel = FindPanelComponent(go, data);
            panel.Bind(key, data);
            m_Panels[key] = panel;
            go.transform.SetAsLastSibling();
            Log.i("UIMgr: open {0} ({1})", key, panel.GetType().Name);
            panel.DoOpen(args, true);
            if (panel != null && panel.isOpen) listener?.Invoke(panel);
            return panel;
        }

        static AbstractPanel FindPanelComponent(GameObject go, PanelData data)
        {
            AbstractPanel panel = null;
            if (data.panelClassType != null && typeof(AbstractPanel).IsAssignableFrom(data.panelClassType))
            {
                panel = go.GetComponent(data.panelClassType) as AbstractPanel;
                if (panel == null && !data.panelClassType.IsAbstract) panel = (AbstractPanel)go.AddComponent(data.panelClassType);
            }
            if (panel == null) panel = go.GetComponent<AbstractPanel>();
            if (panel == null) panel = go.AddComponent<PlainPanel>();
            return panel;
        }

        // ---- depend panels (the mask below the panels that need it) ----
        internal void OpenDepend(AbstractPanel owner, PanelKey key, bool addRef)
        {
            var dep = Find(key);
            if (dep == null)
            {
                dep = Open(key, null, new object[0]);
                if (dep == null) return;
                m_DependRefs[key] = 0;
            }
            int refs;
            m_DependRefs.TryGetValue(key, out refs);
            if (addRef || refs == 0) m_DependRefs[key] = refs + 1;
            if (owner != null && owner.transform.parent == dep.transform.parent)
            {
                int ownerIndex = owner.transform.GetSiblingIndex();
                int dependIndex = dep.transform.GetSiblingIndex();
                dep.transform.SetSiblingIndex(dependIndex < ownerIndex ? ownerIndex - 1 : ownerIndex);
            }
        }

        internal void ReleaseDepend(PanelKey key)
        {
            int refs;
            if (!m_DependRefs.TryGetValue(key, out refs)) return;
            refs--;
            if (refs > 0) { m_DependRefs[key] = refs; return; }
            m_DependRefs.Remove(key);
            ClosePanel(Find(key));
        }
    }
}
