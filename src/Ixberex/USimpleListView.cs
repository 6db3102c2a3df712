using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A plain list: the first child is the cell template (kept inactive); SetDataCount keeps
    /// exactly that many active copies of it under this object and has the cell renderer fill
    /// each one with its index.
    /// </summary>
    public class USimpleListView : MonoBehaviour
    {
        private readonly List<GameObject> m_Cells = new List<GameObject>();
        private Action<Transform, int> m_CellRenderer;
        private GameObject m_Template;

        public void SetCellRenderer(Action<Transform, int> renderer)
        {
            m_CellRenderer = renderer;
        }

        public void SetDataCount(int count)
        {
            if (m_Template == null)
            {
                if (transform.childCount == 0)
                {
                    Log.e("USimpleListView: {0} has no template child", name);
                    return;
                }
                m_Template = transform.GetChild(0).gameObject;
                m_Template.SetActive(false);
            }

            m_Cells.RemoveAll(cell => cell == null);
            while (m_Cells.Count > Math.Max(count, 0))
            {
                GameObject extra = m_Cells[m_Cells.Count - 1];
                m_Cells.RemoveAt(m_Cells.Count - 1);
                extra.SetActive(false);
                Destroy(extra);
            }

            while (m_Cells.Count < count)
            {
                GameObject cell = Instantiate(m_Template, transform);
                cell.name = m_Template.name;
                m_Cells.Add(cell);
            }

            for (int i = 0; i < m_Cells.Count; i++)
            {
                m_Cells[i].SetActive(true);
                if (m_CellRenderer != null)
                {
                    m_CellRenderer(m_Cells[i].transform, i);
                }
            }
        }
    }
}
