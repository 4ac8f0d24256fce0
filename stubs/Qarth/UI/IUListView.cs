// Stand-in for the Qarth framework's IUListView and IUListItemView: a list that makes one cell a row from its cell
// prefab under itself and hands each cell, with its index, to the cell renderer; nothing scrolls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Qarth
{
    [RequireComponent(typeof(ScrollRect))]
    public class IUListView : MonoBehaviour
    {
        [SerializeField] GameObject m_ItemPrefab;

        Action<Transform, int> m_CellRenderer;
        readonly List<GameObject> m_Cells = new List<GameObject>();
        int m_DataCount;
        float m_ScrollTarget;

        public GameObject itemPrefab
        {
            get { return m_ItemPrefab; }
            set { m_ItemPrefab = value; }
        }

        public void SetCellRenderer(Action<Transform, int> renderer) { m_CellRenderer = renderer; }

        /// <summary>Shows `count` rows at once: cells are made from the prefab as needed (spare ones hidden) and each is
        /// handed to the cell renderer with its index.</summary>
        public void SetDataCount(int count)
        {
            m_DataCount = Mathf.Max(0, count);
            m_Cells.RemoveAll(c => c == null);
            while (m_Cells.Count < m_DataCount)
            {
                if (m_ItemPrefab == null)
                {
                    Log.e("IUListView {0}: no item prefab", name);
                    m_DataCount = m_Cells.Count;
                    break;
                }
                var cell = Object.Instantiate(m_ItemPrefab, transform);
                m_Cells.Add(cell);
            }
            for (int i = 0; i < m_Cells.Count; i++)
            {
                var cell = m_Cells[i];
                bool used = i < m_DataCount;
                if (!used) { cell.SetActive(false); continue; }
                cell.name = m_ItemPrefab != null ? m_ItemPrefab.name + i : cell.name;
                cell.SetActive(true);
                if (m_CellRenderer != null)
                {
                    try { m_CellRenderer(cell.transform, i); }
                    catch (Exception e) { Debug.LogError("IUListView " + name + " cell " + i + ": " + e); }
                }
            }
        }

        public void MoveToTarget(float target) { m_ScrollTarget = Mathf.Clamp01(target); }

        public void MoveByIndex(int index) { m_ScrollTarget = Mathf.Clamp(index, 0, Mathf.Max(0, m_DataCount - 1)); }
    }

    /// <summary>The base of a list's cell component.</summary>
    public class IUListItemView : MonoBehaviour
    {
    }
}
