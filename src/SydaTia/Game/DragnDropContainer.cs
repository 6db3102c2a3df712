/*
 * Manages a set of merge slots. Init collects the child DragnDropSlot components, numbers them,
 * and keeps the free ones in a list sorted by id, so the lowest free slot is handed out first.
 * Dropping one slot's item onto another does one of three things: it moves the item into an empty
 * target, merges two items with the same id into one item a level higher after a short shake, or
 * swaps two different items. Each change is mirrored into MergeMgr. Sprites come from the holding
 * panel, so SetHoldingPanel must be called before FindSprite.
 */
using DG.Tweening;
using Ixberex;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class DragnDropContainer : MonoBehaviour
    {
        AbstractPanel m_HoldingPanel;
        DragnDropSlot[] m_Slots;

        /// <summary>
        /// Keyed by the child-order index that Init passes to each slot.
        /// </summary>
        Dictionary<int , DragnDropSlot> m_DictAllSlots = new Dictionary<int, DragnDropSlot>();
        /// <summary>
        /// Free slots, re-sorted by id whenever one is returned, so index 0 is always the lowest
        /// free id.
        /// </summary>
        List<DragnDropSlot> m_LstEmpties = new List<DragnDropSlot>();
        public float dropDuration = 0.2f;	//每次掉落的持续时间

        public bool isFull
        {
            get { return m_LstEmpties.Count == 0; }
        }

        public Dictionary<int, DragnDropSlot> dictAllSlots
        {
            get
            {
                return m_DictAllSlots;
            }
        }

        /// <summary>
        /// Call only once: a second call would Add existing keys, and Dictionary.Add throws on a
        /// duplicate key.
        /// </summary>
        public void Init() {
            m_Slots = GetComponentsInChildren<DragnDropSlot>();

            for (int i = 0; i < m_Slots.Length; i++)
            {
                m_Slots[i].Init(i, this);
                m_DictAllSlots.Add(i, m_Slots[i]);
                m_LstEmpties.Add(m_Slots[i]);
            }
        }

        public void SetHoldingPanel(AbstractPanel panel)
        {
            m_HoldingPanel = panel;
        }

        public void InsertEmptySlot(DragnDropSlot slot)
        {
            // The Contains check keeps a slot that is freed twice from being listed twice.
            if (!m_LstEmpties.Contains(slot))
            {
                m_LstEmpties.Add(slot);
                // Sorting after each insert keeps PopEmptySlot() returning the lowest id. For
                // example, free ids 3 and 7 plus a returned 1 become 1, 3, 7, and the next pop
                // yields 1.
                m_LstEmpties.Sort((a, b) => a.id.CompareTo(b.id));
            }
        }

        public DragnDropSlot PopEmptySlot()
        {
            if (m_LstEmpties.Count > 0)
            {
                DragnDropSlot slot = m_LstEmpties[0];
                m_LstEmpties.RemoveAt(0);

                return slot;
            }

            // Null means the container is full, the same condition isFull reports.
            return null;
        }

        /// <summary>
        /// Claims a specific slot. Returns false if it was not free, and leaves the list untouched.
        /// </summary>
        public bool PopEmptySlot(DragnDropSlot slot)
        {
            if (m_LstEmpties.Contains(slot))
            {
                m_LstEmpties.Remove(slot);
                return true;
            }

            return false;

        }

        public void CheckSlotItems(DragnDropSlot src, DragnDropSlot des)
        {
            // src.item must be non-null, because every branch reads its itemId.
            if (des.item == null)
            {
                // 该格子没有就直接赋值，然后同步数据
                des.SetItem(src.item, src.item.itemId);
                // The target leaves the free list and the source joins it, so the free list
                // matches the new occupancy before MergeMgr syncs.
                PopEmptySlot(des);
                src.SetItem(null, -1);
                InsertEmptySlot(src);
                TSingleton<MergeMgr>.S.SwitchItemData(src, des);
            }
            else
            {
                // Equal ids merge; different ids swap.
                if (src.item.itemId == des.item.itemId)
                {
                    // 先锁定目标格子
                    des.isLocked = true;

                    // 换同步数据，再去处理合并表现
                    TSingleton<MergeMgr>.S.MergeItemData(src, des);

                    // Snapping src onto des makes both tweens start from one point, so they shake
                    // 60 units apart and return together.
                    src.item.transform.position = des.item.transform.position;

                    // Each move runs 0.15s out and 0.15s back (two yoyo loops), about 0.3s in all.
                    // Slot bookkeeping waits for OnComplete, so src stays occupied until then.
                    DOTween.Sequence()
                        .Append(des.item.transform.DOLocalMove(des.item.transform.localPosition + new Vector3(60, 0, 0), 0.15f).SetLoops(2, LoopType.Yoyo))
                        .Join(src.item.transform.DOLocalMove(src.item.transform.localPosition + new Vector3(-60, 0, 0), 0.15f).SetLoops(2, LoopType.Yoyo))
                        .OnComplete(() =>
                        {
                            // 同步之后，必定要等级提升，所以这里把ID加1
                            des.SetItem(des.item, des.item.itemId + 1);
                            // This still refers to src's item because src is cleared only on the
                            // next lines.
                            TSingleton<MergeMgr>.S.RecylePrefab(src.item);

                            // srcItem的数据置空，然后此Slot再次添加到空闲列表
                            src.SetItem(null, -1);
                            InsertEmptySlot(src);
                        });

                }
                else
                {
                    // 否则为交换两个item
                    DragnDropItem desItem = des.item;
                    // desItem is kept in a local because this SetItem replaces des.item.
                    des.SetItem(src.item, src.item.itemId);
                    src.SetItem(desItem, desItem.itemId);

                    // 交换数据
                    TSingleton<MergeMgr>.S.SwitchItemData(src, des);
                }
            }
        }

        public void DeleteSlotItem(DragnDropSlot src)
        {

            // The price lookup happens before the slot is cleared, since it needs src.item. If
            // there is no table entry, the message is skipped but the item is still removed.
            TDUpgradeItem tdLvlItem = TDUpgradeItemTable.GetLvlItem(src.item.itemId);
            if (tdLvlItem != null)
            {
                BigInteger recyclePrice = new BigInteger(tdLvlItem.priceRecycle);
                TSingleton<FloatMessage>.S.ShowMsg($"回收了{BigIntToShortHelper.BigToShortString(recyclePrice, "", BigIntToShortHelper.ShortType.ShortLine)}能量");
            }

            // The reference is kept so the item can be recycled after the slot drops it.
            DragnDropItem item = src.item;
            src.SetItem(null, -1);

            InsertEmptySlot(src);
            TSingleton<MergeMgr>.S.RemoveItemData(src);
            TSingleton<MergeMgr>.S.RecylePrefab(item, true);
            TSingleton<EventSystem>.S.Send(EventID.OnItemRecycle);
        }

        public Sprite FindSprite(int itemId)
        {
            // Ids above 50 reuse the level-50 entry's icon, so itemId 57 shows the same sprite as
            // 50.
            if(itemId > 50)
            {
                TDUpgradeItem tdUpgradeItem = TDUpgradeItemTable.GetLvlItem(50);
                return m_HoldingPanel.FindSprite(tdUpgradeItem.icon);
            }

            TDUpgradeItem tDUpgradeItem = TDUpgradeItemTable.GetLvlItem(itemId);
            if (tDUpgradeItem != null)
            {
                return m_HoldingPanel.FindSprite(tDUpgradeItem.icon);
            }

            // Null when the id has no table entry.
            return null;
        }

        public void ShowItemPopInfo()
        {
            // Staggers the pulses: the nth animated item waits n times a random 0.1 to 0.2s, so
            // items pulse one after another rather than all at once.
            int tMovePar = 0;
            foreach (var slot in m_DictAllSlots.Values)
            {
                if (slot.item != null)
                {
                    // Locked slots, such as a merge target, are skipped.
                    if (slot.isLocked)
                    {
                        continue;
                    }
                    var itemConf = TDUpgradeItemTable.GetLvlItem(slot.item.itemId);
                    if (itemConf != null)
                    {
                        slot.item.transform.DOScale(Vector3.one * 1.05f, 0.1f).SetDelay(tMovePar++ * RandomHelper.Range(0.1f, 0.2f)).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        {
                            // Shows the item's profit, doubled while GameData reports a boost; for
                            // example, a profit of 150 displays as 300.
                            WorldUIPanel.S.AllocateGas(slot.transform, BigIntToShortHelper.BigToShortString(new BigInteger(itemConf.profit) * (Ixberex.DataClassHandler<GameData>.data.IsBoost() ? 2 : 1), "", BigIntToShortHelper.ShortType.ShortLine));
                        });
                    }
                }
            }
        }
    }
}
