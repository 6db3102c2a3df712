// Part of the Unity engine stand-in: pointer input for the host's click and drag commands. As in
// Unity's event system, each event goes to the nearest object (itself or an ancestor) that has an
// active, enabled handler for it, and to every such handler on that object.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.StandIn
{
    internal static class Pointer
    {
        public static GameObject HandlerObject<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            List<T> list = new List<T>();
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is T handler && !c.m_Destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    list.Add(handler);
                }
            }
            return list;
        }

        private static void Send<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
        {
            if (target == null)
            {
                return;
            }
            foreach (T handler in Handlers<T>(target))
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static PointerEventData Press(GameObject go)
        {
            // The object's transform position stands in for the screen position; Unity takes
            // position from real screen coordinates and finds the object by raycast.
            Vector2 at = go.transform.position;
            RaycastResult hit = new RaycastResult { gameObject = go, worldPosition = go.transform.position, screenPosition = at };
            return new PointerEventData
            {
                position = at,
                pressPosition = at,
                button = PointerEventData.InputButton.Left,
                pointerEnter = go,
                rawPointerPress = go,
                pointerCurrentRaycast = hit,
                pointerPressRaycast = hit,
                eligibleForClick = true,
                clickTime = Time.unscaledTime
            };
        }

        // Pointer down, up and click on the object.
        public static void Click(GameObject go)
        {
            PointerEventData data = Press(go);
            GameObject down = HandlerObject<IPointerDownHandler>(go);
            GameObject click = HandlerObject<IPointerClickHandler>(go);
            data.pointerPress = down ?? click;
            Send<IPointerDownHandler>(down, h => h.OnPointerDown(data));
            // Pointer up goes to the nearest up handler from the object, while Unity sends it only
            // to the pointerPress object.
            Send<IPointerUpHandler>(HandlerObject<IPointerUpHandler>(go), h => h.OnPointerUp(data));
            data.clickCount = 1;
            Send<IPointerClickHandler>(click, h => h.OnPointerClick(data));
        }

        // Press on from, begin drag, drag to to, release: pointer up, drop on to, end drag.
        public static void Drag(GameObject from, GameObject to, GameObject dragged)
        {
            PointerEventData data = Press(from);
            GameObject down = HandlerObject<IPointerDownHandler>(from);
            data.pointerPress = down;
            data.pointerDrag = dragged;
            data.eligibleForClick = false;
            Send<IPointerDownHandler>(down, h => h.OnPointerDown(data));
            Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
            data.dragging = true;

            Vector2 target = to.transform.position;
            data.delta = target - data.position;
            data.position = target;
            data.pointerEnter = to;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = to, worldPosition = to.transform.position, screenPosition = target };
            // One OnDrag carries the whole move, with no drag threshold or
            // OnInitializePotentialDrag; Unity sends drag events frame by frame as the pointer
            // moves.
            Send<IDragHandler>(dragged, h => h.OnDrag(data));

            Send<IPointerUpHandler>(HandlerObject<IPointerUpHandler>(from), h => h.OnPointerUp(data));
            Send<IDropHandler>(HandlerObject<IDropHandler>(to), h => h.OnDrop(data));
            data.dragging = false;
            Send<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
        }
    }
}
