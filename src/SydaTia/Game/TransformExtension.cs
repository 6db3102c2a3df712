using UnityEngine;

namespace SydaTia.Game
{
    public static class TransformExtension
    {
        /// <summary>
        /// The transform as a RectTransform (UI objects have one), or null.
        /// </summary>
        public static RectTransform rectTransform(this Transform trans)
        {
            RectTransform rect = trans as RectTransform;
            if (rect == null)
            {
                rect = trans.GetComponent<RectTransform>();
            }
            return rect;
        }
    }
}
