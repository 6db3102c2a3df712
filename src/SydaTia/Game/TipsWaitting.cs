/*
 * Busy indicator: a parent transform spins a full turn every 2 s forever while a timer re-runs a
 * staggered spin of the child transforms. Init cancels any earlier timer and tweens before
 * starting, and RecycleSelf cancels them again so a pooled indicator leaves nothing running.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TipsWaitting : TipsBase
    {
        [SerializeField]
        private Transform m_TrsParent;
        [SerializeField]
        private Transform[] m_ArrChildTrs;
        [SerializeField]
        private Image m_Bg;

        /// <summary>
        /// Timer id from Post2Scale, or -1 when no timer is active.
        /// </summary>
        private int m_Timers = -1;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void Init(TipsMsgPanel TipsMsgPanel, params object[] args)
        {
            base.Init(TipsMsgPanel, args);
            // Any argument beyond the type makes the background fully transparent; otherwise it
            // dims to 0.4 alpha black.
            m_Bg.color = new Color(0.0f, 0.0f, 0.0f, args.Length > 1 ? 0.0f : 0.4f);
            CancleTimer();
            DOKillChildTrs();
            m_TrsParent.DOKill();
            m_TrsParent.DOLocalRotate(new Vector3(0, 0, 360), 2, RotateMode.LocalAxisAdd).SetLoops(-1);
            SetChildRot(0);
            m_Timers = TMonoSingleton<Timer>.S.Post2Scale((a)=> { SetChildRot(a); }, 2.4f, -1);
        }

        private void DOKillChildTrs()
        {
            for (int i = 0; i < m_ArrChildTrs.Length; i++)
            {
                m_ArrChildTrs[i].DOKill();
            }
        }

        private void CancleTimer()
        {
            if (m_Timers != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_Timers);
                m_Timers = -1;
            }
        }

        private void SetChildRot(int a)
        {
            float delay = 0.0f;
            DOKillChildTrs();
            for (int i = 0; i < m_ArrChildTrs.Length; i++)
            {
                m_ArrChildTrs[i].DOLocalRotate(new Vector3(0, 0, 360), 1.3f, RotateMode.FastBeyond360).SetEase(Ease.InOutQuad).SetDelay(delay);
                // Each child starts 0.1 s after the previous; with four children the last starts
                // at 0.3 s and ends at 1.6 s.
                delay += 0.1f;
            }
        }

        public override void RecycleSelf()
        {

            CancleTimer();
            DOKillChildTrs();
            m_TrsParent.DOKill();
            base.RecycleSelf();
        }
    }
}
