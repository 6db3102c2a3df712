using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Saved state of the merge game (PlayerInfoMgr loads and saves it as JSON). Everything saved
    /// is a plain public field, so the JSON mapper can write and read it back.
    /// </summary>
    public class GameData : IDataClass
    {
        /// <summary>
        /// Boosts allowed per day, counted by AddBoostEndTimeStamp.
        /// </summary>
        private const int DAILY_BOOST_LIMIT = 5;
        /// <summary>
        /// Energy of a new game when the creditConst table has no INIT_GAS row.
        /// </summary>
        private const string DEFAULT_INIT_GAS = "1000";

        /// <summary>
        /// Highest car level reached by merging; starts at 1.
        /// </summary>
        public int maxLevel = 1;

        /// <summary>
        /// Energy ("gas"), a whole decimal number kept as text for BigInteger.
        /// </summary>
        public string gas = "0";

        /// <summary>
        /// Unix seconds when the current boost ends; 0 or past means no boost.
        /// </summary>
        public long boostEndTimeStamp;

        /// <summary>
        /// Day (yyyyMMdd) that boostCount counts.
        /// </summary>
        public string boostDate;
        public int boostCount;

        /// <summary>
        /// The board: the car level of each slot, indexed by slot id; 0 is an empty slot.
        /// </summary>
        public List<int> slotLevels;

        /// <summary>
        /// Unix seconds of the last energy tick, the last moment the game was running. The
        /// offline reward counts from here.
        /// </summary>
        public long lastQuitTimeStamp;

        public GameData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
            maxLevel = 1;
            string initGas = TDCreditConstTable.GetKeyStr(CreditDefine.INIT_GAS);
            gas = string.IsNullOrEmpty(initGas) ? DEFAULT_INIT_GAS : initGas;
            boostEndTimeStamp = 0;
            boostDate = string.Empty;
            boostCount = 0;
            slotLevels = new List<int>();
            lastQuitTimeStamp = 0;
            SetDataDirty();
        }

        public override void OnDataLoadFinish()
        {
            if (slotLevels == null)
            {
                slotLevels = new List<int>();
            }

            if (string.IsNullOrEmpty(gas))
            {
                gas = "0";
            }

            if (maxLevel < 1)
            {
                maxLevel = 1;
            }
        }

        public static long NowTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Level of the car in a slot, 0 when the slot is empty.
        /// </summary>
        public int GetSlotLevel(int slotId)
        {
            return slotId >= 0 && slotId < slotLevels.Count ? slotLevels[slotId] : 0;
        }

        public void SetSlotLevel(int slotId, int level)
        {
            while (slotLevels.Count <= slotId)
            {
                slotLevels.Add(0);
            }

            slotLevels[slotId] = level;
            SetDataDirty();
        }

        /// <summary>
        /// Extends the boost by seconds, from now or from the end of a boost still running, and
        /// counts one boost for today.
        /// </summary>
        public void AddBoostEndTimeStamp(int seconds)
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            if (boostDate != today)
            {
                boostDate = today;
                boostCount = 0;
            }

            boostCount++;
            boostEndTimeStamp = Math.Max(NowTimeStamp(), boostEndTimeStamp) + seconds;
            SetDataDirty();
        }

        public bool IsBoost()
        {
            return NowTimeStamp() < boostEndTimeStamp;
        }

        /// <summary>
        /// Whether a boost may still be taken today.
        /// </summary>
        public bool IsShowBoost()
        {
            return boostDate != DateTime.Now.ToString("yyyyMMdd") || boostCount < DAILY_BOOST_LIMIT;
        }
    }
}
