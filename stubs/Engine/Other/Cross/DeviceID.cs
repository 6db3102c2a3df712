// Stand-in for the Cross plugin's DeviceID (the plugin is not here): a stable id for this
// install, made on first use (a new Guid) and kept in PlayerPrefs.
using System;
using UnityEngine;

namespace Cross
{
    public static class DeviceID
    {
        private const string Key = "Cross.DeviceID";

        public static string Get()
        {
            string id = PlayerPrefs.GetString(Key, "");
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(Key, id);
            }
            return id;
        }
    }
}
