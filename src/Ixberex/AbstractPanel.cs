using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of every panel that UIMgr opens. UIMgr calls OnUIInit once per instance, then OnOpen
    /// and OnPanelOpen(args) when the panel is created, and OnPanelOpen(args) again whenever an
    /// open panel is opened once more. Closing calls OnClose, drops every handler added through
    /// RegisterEvent, closes the depend panels and destroys the object.
    /// </summary>
    public class AbstractPanel : MonoBehaviour
    {
        private readonly List<EventEntry> m_Events = new List<EventEntry>();
        private readonly List<AbstractPanel> m_DependPanels = new List<AbstractPanel>();
        private KeyValuePair<Type, int> m_PanelKey;
        private AbstractPanel m_MasterPanel;
        private bool m_IsTopPanel;
        private bool m_IsInited;
        private bool m_IsClosed;
        private int m_OpenOrder;

        /// <summary>
        /// Panels with a higher index are kept above panels with a lower one, whatever the layer.
        /// </summary>
        public virtual int sortIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// The default panel leaves the back key to the panels below it.
        /// </summary>
        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NOT_PROCESS;
        }

        public void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        /// <summary>
        /// A blank placeholder sprite named after the picture (the pictures are not shipped).
        /// </summary>
        public Sprite FindSprite(string spriteName)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }
            return Resources.Load<Sprite>(spriteName);
        }

        /// <summary>
        /// Registers the handler on the shared EventSystem for as long as this panel stays open.
        /// </summary>
        public void RegisterEvent<T>(T key, OnEvent fun) where T : IConvertible
        {
            if (fun == null)
            {
                return;
            }

            KeyValuePair<Type, int> id = new KeyValuePair<Type, int>(typeof(T), key.ToInt32(CultureInfo.InvariantCulture));
            for (int i = 0; i < m_Events.Count; i++)
            {
                if (m_Events[i].key.Equals(id) && m_Events[i].fun == fun)
                {
                    return;
                }
            }

            TSingleton<EventSystem>.S.Register(key, fun);
            m_Events.Add(new EventEntry(id, fun, () => TSingleton<EventSystem>.S.UnRegister(key, fun)));
        }

        /// <summary>
        /// Opens the panel right below this one; it is closed together with this one.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID) where T : IConvertible
        {
            TMonoSingleton<UIMgr>.S.OpenDependPanel(this, uiID);
        }

        /// <summary>
        /// Called once per instance, before the first OnOpen. The base has nothing to set up.
        /// </summary>
        protected virtual void OnUIInit()
        {
        }

        /// <summary>
        /// Called when the instance is created and shown. The base has nothing to do.
        /// </summary>
        protected virtual void OnOpen()
        {
        }

        /// <summary>
        /// Called with the open arguments on every open, also when the panel was already open.
        /// The base has nothing to do with them.
        /// </summary>
        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        /// <summary>
        /// Called when the panel closes, before its handlers are dropped. The base has nothing to
        /// release.
        /// </summary>
        protected virtual void OnClose()
        {
        }

        internal KeyValuePair<Type, int> panelKey
        {
            get { return m_PanelKey; }
            set { m_PanelKey = value; }
        }

        internal AbstractPanel masterPanel
        {
            get { return m_MasterPanel; }
            set { m_MasterPanel = value; }
        }

        internal List<AbstractPanel> dependPanels
        {
            get { return m_DependPanels; }
        }

        internal bool isTopPanel
        {
            get { return m_IsTopPanel; }
            set { m_IsTopPanel = value; }
        }

        internal bool isClosed
        {
            get { return m_IsClosed; }
            set { m_IsClosed = value; }
        }

        internal int openOrder
        {
            get { return m_OpenOrder; }
            set { m_OpenOrder = value; }
        }

        internal void DoFirstOpen(object[] args)
        {
            if (!m_IsInited)
            {
                m_IsInited = true;
                OnUIInit();
            }

            if (m_IsClosed)
            {
                return;
            }
            OnOpen();

            if (m_IsClosed)
            {
                return;
            }
            OnPanelOpen(args);
        }

        internal void DoReopen(object[] args)
        {
            OnPanelOpen(args);
        }

        internal void DoClose()
        {
            OnClose();
        }

        internal void UnRegisterAllEvents()
        {
            EventEntry[] entries = m_Events.ToArray();
            m_Events.Clear();
            for (int i = 0; i < entries.Length; i++)
            {
                entries[i].unRegister();
            }
        }

        private class EventEntry
        {
            public readonly KeyValuePair<Type, int> key;
            public readonly OnEvent fun;
            public readonly Action unRegister;

            public EventEntry(KeyValuePair<Type, int> key, OnEvent fun, Action unRegister)
            {
                this.key = key;
                this.fun = fun;
                this.unRegister = unRegister;
            }
        }
    }
}
