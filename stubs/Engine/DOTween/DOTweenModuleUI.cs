// Stand-in for DOTween's UI module (the DOTween library is not here): colour and alpha tweens of
// UI graphics (Text, Image, RawImage).
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a),
                endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new TweenerCore<Color>(target, () => target.color, c => target.color = c, endValue, duration, Color.LerpUnclamped);
        }
    }
}
