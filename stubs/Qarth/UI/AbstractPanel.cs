// Stand-in for the Qarth framework's AbstractPanel: a screen opened by UIMgr, with its life cycle (OnUIInit once,
// OnPanelOpen(args) on each open, OnOpen, OnClose, BeforDestroy), depend panels such as the mask, and sprite lookup.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public abstract class AbstractPanel : MonoBehaviour
    {
        PanelKey m_Key;
        PanelData m_PanelData;
        bool m_IsOpen;
        bool m_Inited;
        readonly List<PanelKey> m_DependPanels = new List<PanelKey>();

        public PanelKey panelKey { get { return m_Key; } }
        public bool isOpen { get { return m_IsOpen; } }

        protected virtual void OnUIInit() { }
        protected virtual void OnPanelOpen(params object[] args) { }
        protected virtual void OnOpen() { }
        protected virtual void OnClose() { }
        protected virtual void BeforDestroy() { }

        public void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        /// <summary>Opens a panel this one needs (the mask) below it; it stays open while any panel still depends on it.</summary>
        public void OpenDependPanel<T>(T uiID) where T : IConvertible
        {
            var key = PanelKey.Of(uiID);
            bool added = !m_DependPanels.Contains(key);
            if (added) m_DependPanels.Add(key);
            TMonoSingleton<UIMgr>.S.OpenDepend(this, key, added);
        }

        public void CloseDependPanel<T>(T uiID) where T : IConvertible
        {
            var key = PanelKey.Of(uiID);
            if (!m_DependPanels.Remove(key)) return;
            TMonoSingleton<UIMgr>.S.ReleaseDepend(key);
        }

        /// <summary>A sprite by name (blank placeholder carrying the name); global: from the shared sprites, else the panel's.</summary>
        public Sprite FindSprite(string spriteName, bool global = false)
        {
            return ResLoader.LoadSpriteByName(global ? null : (m_PanelData != null ? m_PanelData.panelName : null), spriteName);
        }

        // ---- called by UIMgr ----
        internal void Bind(PanelKey key, PanelData data)
        {
            m_Key = key;
            m_PanelData = data;
        }

        internal void DoOpen(object[] args, bool first)
        {
            m_IsOpen = true;
            if (first && !m_Inited)
            {
                m_Inited = true;
                Run(OnUIInit, "OnUIInit");
            }
            Run(() => OnPanelOpen(args ?? new object[0]), "OnPanelOpen");
            if (first) Run(OnOpen, "OnOpen");
            OnOpenedByMgr(first);
        }

        internal void DoClose()
        {
            if (!m_IsOpen) return;
            m_IsOpen = false;
            OnClosedByMgr();
            Run(OnClose, "OnClose");
            Run(BeforDestroy, "BeforDestroy");
            var depends = m_DependPanels.ToArray();
            m_DependPanels.Clear();
            foreach (var key in depends) TMonoSingleton<UIMgr>.S.ReleaseDepend(key);
        }

        internal virtual void OnOpenedByMgr(bool first) { }
        internal virtual void OnClosedByMgr() { }

        internal void Run(Action step, string what)
        {
            try { step(); }
            catch (Exception e)
            {
                Debug.LogError(GetType().Name + "." + what + ": " + e);
            }
        }
    }

    /// <summary>The panel component given to a prefab that holds no panel class (logo, mask, ...).</summary>
    public sealed class PlainPanel : AbstractPanel
    {
    }
}
