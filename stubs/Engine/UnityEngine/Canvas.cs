// Stand-in for UnityEngine's Canvas (the Unity engine is not here). The host's screen shows the
// children of active root objects that carry one, in sortingOrder.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField]
        private int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
