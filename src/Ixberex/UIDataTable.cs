using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// Registry of panel ids: each id (enum type and value) names the prefab that UIMgr loads
    /// with Resources.Load. The asset-bundle name and the AB mode are only recorded: every panel
    /// loads from Resources.
    /// </summary>
    public static class UIDataTable
    {
        private static readonly Dictionary<KeyValuePair<Type, int>, PanelData> m_PanelDatas =
            new Dictionary<KeyValuePair<Type, int>, PanelData>();

        private static bool m_IsABMode;

        public static void SetABMode(bool isABMode)
        {
            m_IsABMode = isABMode;
        }

        /// <summary>
        /// Registers the prefab path of a panel id. A second registration of the same id replaces
        /// the first.
        /// </summary>
        public static void AddPanelData<T>(T uiID, string abName, string prefabPath) where T : IConvertible
        {
            KeyValuePair<Type, int> key = MakeKey(uiID);
            m_PanelDatas[key] = new PanelData(prefabPath, abName, m_IsABMode);
        }

        internal static PanelData GetPanelData(KeyValuePair<Type, int> key)
        {
            PanelData data;
            return m_PanelDatas.TryGetValue(key, out data) ? data : null;
        }

        internal static KeyValuePair<Type, int> MakeKey<T>(T uiID) where T : IConvertible
        {
            return new KeyValuePair<Type, int>(typeof(T), uiID.ToInt32(CultureInfo.InvariantCulture));
        }

        internal class PanelData
        {
            public readonly string prefabPath;
            public readonly string abName;
            public readonly bool isABMode;

            public PanelData(string prefabPath, string abName, bool isABMode)
            {
                this.prefabPath = prefabPath;
                this.abName = abName;
                this.isABMode = isABMode;
            }
        }
    }
}
