// Stand-in for DOTween's ShortcutExtensions (the DOTween library is not here): Transform tweens
// (move, scale, rotate) and DOKill. Each tween's target is the transform (or component) it animates.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Tweener Vector(Transform t, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
        {
            return new TweenerCore<Vector3>(t, get, set, end, duration, Vector3.LerpUnclamped);
        }

        /// <summary>
        /// This method and DOLocalMoveX and DOLocalMoveY ignore snapping. DOTween rounds the values
        /// to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<float>(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<float>(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new TweenerCore<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                Vector3.LerpUnclamped, (start, end) => RotationEnd(start, end, mode));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new TweenerCore<Vector3>(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                Vector3.LerpUnclamped, (start, end) => RotationEnd(start, end, mode));
        }

        // Fast takes the short way round; FastBeyond360 goes to the given angles as written; the
        // AxisAdd modes add the angles to the start.
        private static Vector3 RotationEnd(Vector3 start, Vector3 end, RotateMode mode)
        {
            switch (mode)
            {
                case RotateMode.FastBeyond360:
                    return end;
                // Both AxisAdd modes simply add Euler angles to the start. DOTween's LocalAxisAdd
                // turns around the local axes and WorldAxisAdd around the world axes, and this
                // stub does not tell them apart.
                case RotateMode.LocalAxisAdd:
                case RotateMode.WorldAxisAdd:
                    return start + end;
                default:
                    return new Vector3(start.x + Shortest(end.x - start.x), start.y + Shortest(end.y - start.y), start.z + Shortest(end.z - start.z));
            }
        }

        private static float Shortest(float delta)
        {
            delta %= 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }

        // Kills the tweens whose target is this component; with complete, they jump to their end first.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.KillTarget(target, complete);
        }
    }
}
