// Stands in for the ad SDK's manager: it answers ready ad units and placements for any name.
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Hands out one cached handle per name, made on first request and reused after; a null name
    /// shares the empty string's entry, and every handle reports ready.
    /// </summary>
    public class AdsMgr : TSingleton<AdsMgr>
    {
        private readonly Dictionary<string, AdInterface> m_Interfaces = new Dictionary<string, AdInterface>();
        private readonly Dictionary<string, AdPlacement> m_Placements = new Dictionary<string, AdPlacement>();

        public AdInterface GetAdInterface(string name)
        {
            string key = name ?? "";
            AdInterface adInterface;
            if (!m_Interfaces.TryGetValue(key, out adInterface))
            {
                Debug.Log("[SDK stand-in: ads] ad unit " + key + " is ready");
                adInterface = new AdInterface();
                m_Interfaces.Add(key, adInterface);
            }
            return adInterface;
        }

        /// <summary>
        /// The index-th ad unit of the placement.
        /// </summary>
        public AdInterface GetAdInterfaceByPlacementID(string placementId, int index)
        {
            return GetAdInterface((placementId ?? "") + "#" + index);
        }

        public AdPlacement GetAdPlacement(string placementId)
        {
            string key = placementId ?? "";
            AdPlacement placement;
            if (!m_Placements.TryGetValue(key, out placement))
            {
                placement = new AdPlacement();
                m_Placements.Add(key, placement);
            }
            return placement;
        }
    }
}
