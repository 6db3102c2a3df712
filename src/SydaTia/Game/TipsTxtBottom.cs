/*
 * Floating text toast: Init takes the message from the second argument, then HandleMove slides the
 * child up 200 units in 0.3 s, waits a second, fades the text to 0.15 alpha and the background to
 * zero over 0.5 s, and recycles itself when the background fade ends, about 1.5 s in total.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class TipsTxtBottom : TipsBase
    {
        [SerializeField]
        private Text m_TxtSum;
        [SerializeField]
        private Image m_ImgBg;
        [SerializeField]
        private Transform m_TrsChild;

        private float OriginChildY;
        /// <summary>
        /// Guards base.Awake so Init can run it when Awake has not yet been called, without running
        /// it twice.
        /// </summary>
        private bool m_IsInit;
        protected override void Awake()
        {
            if (!m_IsInit)
            {
                m_IsInit = true;
                base.Awake();
            }
        }

        public override void Trick()
        {

        }

        public override void Init(TipsMsgPanel TipsMsgPanel, params object[] parm)
        {
            if (!m_IsInit)
            {
                Awake();
            }
            base.Init(TipsMsgPanel, parm);
            // The start height is read from the y of the host panel's rect on each Init.
            OriginChildY = m_TipsMsgPanel.transform.rectTransform().rect.y;
            string str = parm[1].ToString();
            m_TxtSum.text = str;
            HandleMove();
        }

        private void HandleMove()
        {
            //增加动画效果
            m_ImgBg.color = Color.white;
            m_TxtSum.color = new Color(m_TxtSum.color.r, m_TxtSum.color.g, m_TxtSum.color.b, 1.0f);
            m_TrsChild.rectTransform().localPosition = new Vector3(0.0f, OriginChildY);
            m_ImgBg.DOKill();
            m_TrsChild.DOKill();
            m_TxtSum.DOKill();
            m_TrsChild.DOLocalMoveY(OriginChildY + 200.0f, 0.3f);
            m_TxtSum.DOColor(new Color(m_TxtSum.color.r, m_TxtSum.color.g, m_TxtSum.color.b, 0.15f), 0.5f).SetDelay(1.0f);
            m_ImgBg.DOFade(0.0f, 0.5f).SetDelay(1.0f).OnComplete(() =>
            {
                RecycleSelf();
            });
                        
        }
    }
}
