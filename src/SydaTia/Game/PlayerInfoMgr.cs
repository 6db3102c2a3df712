using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Loads and saves GameData (construct it once, after the tables are loaded) and gives the
    /// static energy and buying API of the merge game.
    /// </summary>
    public class PlayerInfoMgr : DataClassHandler<GameData>
    {
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        private static Dictionary<int, UpgradeItemData> m_DictUpgradeItems = new Dictionary<int, UpgradeItemData>();

        public PlayerInfoMgr()
        {
            Load();
            EnableAutoSave();
        }

        /// <summary>
        /// The level the main buy button sells: the highest level energy can buy at the current
        /// max level (Level_Buy_Cash of unlockLevel, as in the shop), or max level - 2 without a
        /// row. Always between 1 and the max level.
        /// </summary>
        public static int GetCurrentID()
        {
            int maxLevel = DataClassHandler<GameData>.data.maxLevel;
            TDUnlockLevel conf = TDUnlockLevelTable.GetData(maxLevel);
            int level = conf != null ? conf.level_Buy_Cash : maxLevel - 2;
            return Mathf.Clamp(level, 1, maxLevel);
        }

        private static BigInteger GetGas()
        {
            return new BigInteger(DataClassHandler<GameData>.data.gas);
        }

        public static bool CanBuybyGas(int lvl)
        {
            return GetGas() >= GetBuyGasPrice(lvl);
        }

        /// <summary>
        /// Adds delta (negative to spend) to the energy. Refuses and returns false when the energy
        /// would fall below 0; otherwise saves it and sends EventID.OnGasAdd.
        /// </summary>
        public static bool AddGas(BigInteger delta)
        {
            BigInteger result = GetGas() + delta;
            if (result < 0)
            {
                return false;
            }

            DataClassHandler<GameData>.data.gas = result.ToString();
            DataClassHandler<GameData>.data.SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnGasAdd);
            return true;
        }

        /// <summary>
        /// Energy price of one car of level lvl (the Price column of upgradeItem).
        /// </summary>
        public static BigInteger GetBuyGasPrice(int lvl)
        {
            return GetUpgradeItemData(lvl).GetIntPrice();
        }

        public static UpgradeItemData GetUpgradeItemData(int lvl)
        {
            UpgradeItemData itemData;
            if (!m_DictUpgradeItems.TryGetValue(lvl, out itemData))
            {
                itemData = new UpgradeItemData(lvl);
                m_DictUpgradeItems.Add(lvl, itemData);
            }

            return itemData;
        }
    }
}
