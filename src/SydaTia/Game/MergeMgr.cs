using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The merge board's data (the level per slot, kept in GameData) behind DragnDropContainer,
    /// the profit of the cars on it and the energy they earn: every second the profit is added to
    /// the energy, and every few seconds the cars show what they earn.
    /// </summary>
    public class MergeMgr : TSingleton<MergeMgr>
    {
        private const string ITEM_PREFAB_PATH = "Game/DragnDropItem";
        /// <summary>
        /// Seconds between two rounds of the earnings pop-ups over the cars.
        /// </summary>
        private const int POP_INFO_INTERVAL = 5;
        /// <summary>
        /// Seconds of profit offered when energy runs short and the creditConst table has no
        /// GAS_DURATION row.
        /// </summary>
        private const int DEFAULT_GAS_SUPPLY_SECONDS = 300;

        /// <summary>
        /// Energy earned per second: the Profit of every car on the board, doubled while a
        /// boost runs.
        /// </summary>
        public BigInteger curProfit = 0;

        private DragnDropContainer m_Container;
        private GameObject m_ItemPrefab;
        private int m_TickTimer = -1;
        private int m_TickCount = 0;

        /// <summary>
        /// True while there is no free slot, or no board yet.
        /// </summary>
        public bool isFull
        {
            get { return m_Container == null || m_Container.isFull; }
        }

        /// <summary>
        /// Takes the board of the merge panel (its slots already Init), puts the saved cars on it
        /// and starts earning energy.
        /// </summary>
        public void SetContainer(DragnDropContainer container)
        {
            m_Container = container;
            GameData data = DataClassHandler<GameData>.data;
            foreach (DragnDropSlot slot in container.dictAllSlots.Values)
            {
                int level = data.GetSlotLevel(slot.id);
                if (level > 0 && container.PopEmptySlot(slot))
                {
                    slot.SetItem(CreateItem(), level);
                }
            }

            CalcCurProfit();
            if (m_TickTimer < 0)
            {
                m_TickTimer = TMonoSingleton<Timer>.S.Post2Really(OnTick, 1f, -1);
            }
        }

        public void CalcCurProfit()
        {
            GameData data = DataClassHandler<GameData>.data;
            BigInteger profit = 0;
            for (int i = 0; i < data.slotLevels.Count; i++)
            {
                if (data.slotLevels[i] <= 0)
                {
                    continue;
                }

                TDUpgradeItem conf = TDUpgradeItemTable.GetLvlItem(data.slotLevels[i]);
                if (conf != null)
                {
                    profit += new BigInteger(conf.profit);
                }
            }

            curProfit = data.IsBoost() ? profit * 2 : profit;
        }

        /// <summary>
        /// Energy offered when the player cannot afford the buy button: GAS_DURATION seconds
        /// (creditConst) of the current profit, and never less than the price of that car.
        /// </summary>
        public BigInteger GetGasSupplyVal()
        {
            CalcCurProfit();
            int seconds = TDCreditConstTable.GetKeyInt(CreditDefine.GAS_DURATION);
            BigInteger supply = curProfit * (seconds > 0 ? seconds : DEFAULT_GAS_SUPPLY_SECONDS);
            BigInteger price = PlayerInfoMgr.GetBuyGasPrice(PlayerInfoMgr.GetCurrentID());
            return supply >= price ? supply : price;
        }

        /// <summary>
        /// Puts a new car of level on the lowest free slot. Returns false, with a message, when
        /// the board is full.
        /// </summary>
        public bool AddItem(int level)
        {
            DragnDropSlot slot = m_Container != null ? m_Container.PopEmptySlot() : null;
            if (slot == null)
            {
                TSingleton<FloatMessage>.S.ShowMsg("车位已满,请合成或回收汽车");
                return false;
            }

            slot.SetItem(CreateItem(), level);
            DataClassHandler<GameData>.data.SetSlotLevel(slot.id, level);
            CalcCurProfit();
            return true;
        }

        /// <summary>
        /// A car moved from src to des, or the two swapped: their levels swap in the data.
        /// </summary>
        public void SwitchItemData(DragnDropSlot src, DragnDropSlot des)
        {
            GameData data = DataClassHandler<GameData>.data;
            int srcLevel = data.GetSlotLevel(src.id);
            data.SetSlotLevel(src.id, data.GetSlotLevel(des.id));
            data.SetSlotLevel(des.id, srcLevel);
        }

        /// <summary>
        /// The car of src merges into the equal car of des, which goes one level up. A new
        /// highest level raises GameData.maxLevel and sends EventID.OnMaxLvlUp and the
        /// CheckMaxLvlUp task trigger.
        /// </summary>
        public void MergeItemData(DragnDropSlot src, DragnDropSlot des)
        {
            GameData data = DataClassHandler<GameData>.data;
            int level = des.item.itemId + 1;
            data.SetSlotLevel(src.id, 0);
            data.SetSlotLevel(des.id, level);
            CalcCurProfit();

            if (level > data.maxLevel)
            {
                data.maxLevel = level;
                data.SetDataDirty();
                TSingleton<EventSystem>.S.Send(EventID.OnMaxLvlUp);
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckMaxLvlUp);
            }
        }

        public void RemoveItemData(DragnDropSlot slot)
        {
            DataClassHandler<GameData>.data.SetSlotLevel(slot.id, 0);
            CalcCurProfit();
        }

        /// <summary>
        /// Destroys a car taken off the board. With recycle its PriceRecycle is paid in energy.
        /// </summary>
        public void RecylePrefab(DragnDropItem item, bool recycle = false)
        {
            if (recycle)
            {
                TDUpgradeItem conf = TDUpgradeItemTable.GetLvlItem(item.itemId);
                if (conf != null)
                {
                    PlayerInfoMgr.AddGas(new BigInteger(conf.priceRecycle));
                }
            }

            GameObject.Destroy(item.gameObject);
        }

        private DragnDropItem CreateItem()
        {
            if (m_ItemPrefab == null)
            {
                m_ItemPrefab = Resources.Load<GameObject>(ITEM_PREFAB_PATH);
            }

            return GameObject.Instantiate(m_ItemPrefab).GetComponent<DragnDropItem>();
        }

        /// <summary>
        /// Once a second: note the time for the offline reward, add the profit to the energy and,
        /// every POP_INFO_INTERVAL seconds, show the earnings over the cars (when the world UI is
        /// open).
        /// </summary>
        private void OnTick(int count)
        {
            DataClassHandler<GameData>.data.lastQuitTimeStamp = GameData.NowTimeStamp();
            CalcCurProfit();
            PlayerInfoMgr.AddGas(curProfit);

            m_TickCount++;
            if (m_TickCount % POP_INFO_INTERVAL == 0 && m_Container != null && WorldUIPanel.S != null)
            {
                m_Container.ShowItemPopInfo();
            }
        }
    }
}
