/*
 * Keeps the open panels under one canvas object, made on first use, and keeps their drawing order
 * in line with their state. Opening turns the id into a type-and-value key, reuses the open panel
 * with that key or builds one from the prefab registered in UIDataTable, then re-sorts before and
 * after the panel's own open code runs. Depend panels are kept only in their master's dependPanels
 * list, not in m_Panels, so the lookups by id see master panels only. Closing marks the panel
 * closed, detaches it, runs its close code, closes its depends and destroys it. The back key goes
 * to event listeners first and then to the panels from the top down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens, orders and closes the panels. Every panel is a child of the `UIRoot` canvas. Opening
    /// an id that is already open reuses that panel. Children are ordered by sortIndex, then top
    /// panels above normal ones, then the most recently opened above the rest; a depend panel sits
    /// right below its master.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private const string UI_ROOT_NAME = "UIRoot";
        private const string MASK_PANEL_PATH = "Engine/MaskPanel";

        /// <summary>
        /// Shared empty array, so DoFirstOpen and DoReopen get an empty array instead of null when
        /// no args are given.
        /// </summary>
        private static readonly object[] m_NoArgs = new object[0];

        private readonly List<AbstractPanel> m_Panels = new List<AbstractPanel>();
        private GameObject m_UIRoot;
        /// <summary>
        /// Grows by one on every open or reopen, so among panels with the same sortIndex and top
        /// flag, the one opened last sorts highest.
        /// </summary>
        private int m_OpenOrder;

        /// <summary>
        /// The canvas object that holds every panel.
        /// </summary>
        public Transform uiRoot
        {
            // Goes through GetUIRoot, so it works even before OnSingletonInit and after the root
            // was destroyed.
            get { return GetUIRoot().transform; }
        }

        public override void OnSingletonInit()
        {
            // Registers MaskPanel under its Resources path with no bundle name, so it can be
            // opened like any other id.
            UIDataTable.AddPanelData(EngineUI.MaskPanel, null, MASK_PANEL_PATH);
            GetUIRoot();
        }

        public void OpenPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            // The id's name is used only in the error logs of CreatePanel.
            Open(UIDataTable.MakeKey(uiID), uiID.ToString(), false, null, args);
        }

        public void OpenPanel<T>(T uiID, Action<AbstractPanel> callback, params object[] args) where T : IConvertible
        {
            Open(UIDataTable.MakeKey(uiID), uiID.ToString(), false, callback, args);
        }

        public void OpenTopPanel<T>(T uiID) where T : IConvertible
        {
            Open(UIDataTable.MakeKey(uiID), uiID.ToString(), true, null, m_NoArgs);
        }

        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> callback, params object[] args) where T : IConvertible
        {
            Open(UIDataTable.MakeKey(uiID), uiID.ToString(), true, callback, args);
        }

        /// <summary>
        /// The open panel of this id, or null.
        /// </summary>
        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            return FindOpenPanel(UIDataTable.MakeKey(uiID));
        }

        /// <summary>
        /// The id of the top-most open panel as T (a number type), or default(T) when no panel is
        /// open.
        /// </summary>
        public T FindTopPanel<T>()
        {
            // The sorted list ends with the top-most master panel; its key holds the id as an int,
            // converted here to T (value 5 with T int gives 5).
            List<AbstractPanel> ordered = GetOrderedPanels();
            if (ordered.Count == 0)
            {
                return default(T);
            }

            return (T)Convert.ChangeType(ordered[ordered.Count - 1].panelKey.Value, typeof(T));
        }

        /// <summary>
        /// The back key: EngineEventID.BackKeyDown goes to its listeners (the tips above every
        /// panel); with none, the open panels from the top down are offered OnBackKeyDown until
        /// one takes it. Returns whether anything took the key.
        /// </summary>
        public bool OnBackKeyDown()
        {
            if (TSingleton<EventSystem>.S.Send(EngineEventID.BackKeyDown))
            {
                return true;
            }

            List<AbstractPanel> ordered = GetOrderedPanels();
            // Panels are asked from the highest sort position down; only PROCESS_AND_BLOCK stops
            // the loop, and any other answer passes the key to the panel below.
            for (int i = ordered.Count - 1; i >= 0; i--)
            {
                if (ordered[i].OnBackKeyDown() == BackKeyCodeResult.PROCESS_AND_BLOCK)
                {
                    return true;
                }
            }
            return false;
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            // Depend panels are not in m_Panels, so their ids are not found here.
            AbstractPanel panel = FindOpenPanel(UIDataTable.MakeKey(uiID));
            if (panel != null)
            {
                ClosePanel(panel);
            }
        }

        internal void ClosePanel(AbstractPanel panel)
        {
            // The isClosed check makes a second close of the same panel do nothing.
            if (panel == null || panel.isClosed)
            {
                return;
            }

            // Set before DoClose, so FindOpenPanel skips the panel and a nested ClosePanel on it
            // returns at once.
            panel.isClosed = true;
            // A depend panel is only in its master's list; a master panel is only in m_Panels.
            if (panel.masterPanel != null)
            {
                panel.masterPanel.dependPanels.Remove(panel);
            }
            else
            {
                m_Panels.Remove(panel);
                Log.i("UIMgr: close {0}", panel.name);
            }

            // The finally block unregisters events, closes depends and destroys the object even if
            // DoClose throws; the exception still goes on to the caller.
            try
            {
                panel.DoClose();
            }
            finally
            {
                panel.UnRegisterAllEvents();
                // Iterates over a copy, because each nested ClosePanel removes that depend from
                // panel.dependPanels.
                AbstractPanel[] depends = panel.dependPanels.ToArray();
                for (int i = 0; i < depends.Length; i++)
                {
                    ClosePanel(depends[i]);
                }

                // Hidden at once; the object itself goes at the end of the frame.
                panel.gameObject.SetActive(false);
                Destroy(panel.gameObject);
            }
        }

        internal void OpenDependPanel<T>(AbstractPanel master, T uiID) where T : IConvertible
        {
            // A closed or missing master gets no depend.
            if (master == null || master.isClosed)
            {
                return;
            }

            KeyValuePair<Type, int> key = UIDataTable.MakeKey(uiID);
            AbstractPanel depend = null;
            // A master holds at most one depend per key made here: an existing one is reopened,
            // not duplicated; destroyed entries read as null and are skipped.
            for (int i = 0; i < master.dependPanels.Count; i++)
            {
                if (master.dependPanels[i] != null && master.dependPanels[i].panelKey.Equals(key))
                {
                    depend = master.dependPanels[i];
                    break;
                }
            }

            if (depend != null)
            {
                depend.DoReopen(m_NoArgs);
                SortPanels();
                return;
            }

            depend = CreatePanel(key, uiID.ToString());
            if (depend == null)
            {
                return;
            }

            // The depend is linked to its master before SortPanels, which places it just below the
            // master; it never gets an openOrder of its own.
            depend.masterPanel = master;
            master.dependPanels.Add(depend);
            SortPanels();
            depend.DoFirstOpen(m_NoArgs);
        }

        private void Open(KeyValuePair<Type, int> key, string idName, bool isTop, Action<AbstractPanel> callback, object[] args)
        {
            if (args == null)
            {
                args = m_NoArgs;
            }

            AbstractPanel panel = FindOpenPanel(key);
            if (panel != null)
            {
                // A reopen can raise a panel to top but never lowers it: a top panel reopened with
                // OpenPanel stays top.
                panel.isTopPanel = panel.isTopPanel || isTop;
                panel.openOrder = ++m_OpenOrder;
                SortPanels();
                panel.DoReopen(args);
            }
            else
            {
                // When the panel can't be built, the reason is logged and the callback is not
                // called.
                panel = CreatePanel(key, idName);
                if (panel == null)
                {
                    return;
                }

                panel.isTopPanel = isTop;
                panel.openOrder = ++m_OpenOrder;
                // The panel is in the list before DoFirstOpen, so FindPanel called during its open
                // code finds it.
                m_Panels.Add(panel);
                Log.i("UIMgr: open {0}", panel.name);
                SortPanels();
                panel.DoFirstOpen(args);
            }

            // Sorts again after the panel's open code, which can open or close panels; the
            // callback is skipped if the panel closed itself meanwhile.
            SortPanels();
            if (callback != null && !panel.isClosed)
            {
                callback(panel);
            }
        }

        private AbstractPanel CreatePanel(KeyValuePair<Type, int> key, string idName)
        {
            UIDataTable.PanelData data = UIDataTable.GetPanelData(key);
            if (data == null)
            {
                Log.e("UIMgr: panel {0}.{1} is not registered", key.Key.Name, idName);
                return null;
            }

            // Loads from Resources even in AB mode; the bundle name is not used.
            GameObject prefab = Resources.Load<GameObject>(data.prefabPath);
            if (prefab == null)
            {
                Log.e("UIMgr: prefab {0} of panel {1} not found", data.prefabPath, idName);
                return null;
            }

            if (prefab.GetComponent<AbstractPanel>() == null)
            {
                Log.e("UIMgr: prefab {0} of panel {1} has no AbstractPanel", data.prefabPath, idName);
                return null;
            }

            // Instantiated under the root and renamed to the prefab's name, so the object carries
            // no "(Clone)" suffix; it is activated even if the prefab is saved inactive.
            GameObject go = Instantiate(prefab, uiRoot);
            go.name = prefab.name;
            go.SetActive(true);
            AbstractPanel panel = go.GetComponent<AbstractPanel>();
            panel.panelKey = key;
            return panel;
        }

        private GameObject GetUIRoot()
        {
            // Unity's null check is also true for a destroyed root, and then a new one is made;
            // DontDestroyOnLoad keeps it through scene loads.
            if (m_UIRoot == null)
            {
                m_UIRoot = new GameObject(UI_ROOT_NAME);
                m_UIRoot.AddComponent<Canvas>();
                DontDestroyOnLoad(m_UIRoot);
            }
            return m_UIRoot;
        }

        private AbstractPanel FindOpenPanel(KeyValuePair<Type, int> key)
        {
            // Removes destroyed panels first; closed panels stay skipped until they are removed.
            RemoveDestroyed();
            for (int i = 0; i < m_Panels.Count; i++)
            {
                if (!m_Panels[i].isClosed && m_Panels[i].panelKey.Equals(key))
                {
                    return m_Panels[i];
                }
            }
            return null;
        }

        private void RemoveDestroyed()
        {
            // A panel object destroyed from outside UIMgr reads as null here.
            m_Panels.RemoveAll(p => p == null);
        }

        private List<AbstractPanel> GetOrderedPanels()
        {
            RemoveDestroyed();
            List<AbstractPanel> ordered = new List<AbstractPanel>(m_Panels);
            ordered.Sort(ComparePanels);
            return ordered;
        }

        private static int ComparePanels(AbstractPanel a, AbstractPanel b)
        {
            // Sorts by sortIndex ascending, then normal before top (false before true), then by
            // openOrder. With the same sortIndex, a top panel with order 3 ends after a normal
            // panel with order 7.
            int result = a.sortIndex.CompareTo(b.sortIndex);
            if (result != 0)
            {
                return result;
            }

            result = a.isTopPanel.CompareTo(b.isTopPanel);
            if (result != 0)
            {
                return result;
            }
            return a.openOrder.CompareTo(b.openOrder);
        }

        private void SortPanels()
        {
            List<AbstractPanel> ordered = GetOrderedPanels();
            // Gives the sorted panels sibling indices from 0 up, with each master's depends placed
            // just before it. Masters M1 (depend D1) and M2 give D1=0, M1=1, M2=2, and the higher
            // index draws on top.
            int index = 0;
            for (int i = 0; i < ordered.Count; i++)
            {
                List<AbstractPanel> depends = ordered[i].dependPanels;
                for (int j = 0; j < depends.Count; j++)
                {
                    if (depends[j] != null)
                    {
                        depends[j].transform.SetSiblingIndex(index++);
                    }
                }
                ordered[i].transform.SetSiblingIndex(index++);
            }
        }
    }
}
