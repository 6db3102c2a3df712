using UnityEngine;
using UnityEngine.EventSystems;

namespace SydaTia.Game
{
    /// <summary>
    /// One place on the merge board. It holds at most one car (a DragnDropItem child) and takes
    /// the drag input: a car dragged from one slot and dropped on another goes to
    /// DragnDropContainer.CheckSlotItems (move, merge or swap).
    /// </summary>
    public class DragnDropSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    {
        private int m_Id;
        private DragnDropContainer m_Container;
        private DragnDropItem m_Item;
        private bool m_IsLocked;
        private bool m_IsDragging;

        public int id
        {
            get { return m_Id; }
        }

        public DragnDropItem item
        {
            get { return m_Item; }
        }

        /// <summary>
        /// Set while a merge into or out of this slot plays. A locked slot neither starts nor
        /// takes a drag; the next SetItem unlocks it.
        /// </summary>
        public bool isLocked
        {
            get { return m_IsLocked; }
            set { m_IsLocked = value; }
        }

        public void Init(int id, DragnDropContainer container)
        {
            m_Id = id;
            m_Container = container;
        }

        /// <summary>
        /// Puts item (a car of level itemId) in this slot: under it, centred, with the level's
        /// icon and number. null only empties the slot; the car that was here is left to the
        /// caller. Either way a merge lock ends.
        /// </summary>
        public void SetItem(DragnDropItem item, int itemId)
        {
            m_Item = item;
            m_IsLocked = false;
            if (item == null)
            {
                return;
            }

            item.transform.parent = transform;
            item.transform.localPosition = Vector3.zero;
            item.itemId = itemId;
            item.SetIcon(m_Container.FindSprite(itemId));
            item.SetLv(itemId);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            m_IsDragging = m_Item != null && !m_IsLocked;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (m_IsDragging && m_Item != null)
            {
                m_Item.transform.position = eventData.position;
            }
        }

        /// <summary>
        /// A car dragged from another slot lands here. When that starts a merge, the source slot
        /// is locked too until the merge ends.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            DragnDropSlot src = eventData.pointerDrag != null ? eventData.pointerDrag.GetComponent<DragnDropSlot>() : null;
            if (src == null || src == this || src.item == null || src.isLocked || m_IsLocked)
            {
                return;
            }

            m_Container.CheckSlotItems(src, this);
            if (m_IsLocked)
            {
                src.isLocked = true;
            }
        }

        /// <summary>
        /// A car not taken by a drop (or swapped in) goes back to the centre of the slot.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (m_IsDragging && m_Item != null && !m_IsLocked)
            {
                m_Item.transform.localPosition = Vector3.zero;
            }
            m_IsDragging = false;
        }
    }
}
