// Stand-in for DOTween's TweenExtensions (the DOTween library is not here): controlling a tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // A killed tween does nothing more; with complete it first jumps to its end (OnComplete runs).
        public static void Kill(this Tween t, bool complete = false)
        {
            t.KillNow(complete);
        }

        public static void Complete(this Tween t)
        {
            t.KillNow(true);
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && !t.m_Killed;
        }
    }
}
