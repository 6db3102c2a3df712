using UnityEngine;
using UnityEngine.EventSystems;

namespace SydaTia.Game
{
    /// <summary>
    /// The recycle bin of the merge board: a car dropped here is sold back for energy through
    /// DragnDropContainer.DeleteSlotItem.
    /// </summary>
    public class DragnDropRecycle : MonoBehaviour, IDropHandler
    {
        private DragnDropContainer m_Container;

        public void Init(DragnDropContainer container)
        {
            m_Container = container;
        }

        public void OnDrop(PointerEventData eventData)
        {
            DragnDropSlot src = eventData.pointerDrag != null ? eventData.pointerDrag.GetComponent<DragnDropSlot>() : null;
            if (src == null || src.item == null || src.isLocked)
            {
                return;
            }

            m_Container.DeleteSlotItem(src);
        }
    }
}
