// Stand-in for UnityEngine.EventSystems' BaseEventData, PointerEventData and RaycastResult (the
// Unity engine is not here): what the host's click and drag commands hand to the handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        private bool m_Used;

        public bool used { get { return m_Used; } }

        public void Use()
        {
            m_Used = true;
        }

        public void Reset()
        {
            m_Used = false;
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
    }

    /// <summary>
    /// Built without arguments here, whereas Unity's PointerEventData constructor takes the
    /// EventSystem. Unity members such as pointerId and scrollDelta are absent.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject rawPointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
    }
}
