/*
 * Short-lived "+amount" gas marker that pops in, fades and rises, then recycles itself.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WorldUI_PopGas : WorldUIBindPos
    {
        [SerializeField]
        private Image m_ImgGas;
        [SerializeField]
        private Text m_TxtGas;

        void Awake()
        {
            transform.localScale = Vector3.zero;

        }

        public void Show(string str)
        {
            m_TxtGas.text = string.Format("+{0}", str);
            transform.localScale = Vector3.zero;
            m_TxtGas.DOKill();
            m_ImgGas.DOKill();
            transform.DOKill();
            FadeUp();
        }

        /// <summary>
        /// Fades in over 0.05 s and scales up in 0.3 s; then the image and text wait 0.3 s and fade
        /// out over 0.2 s while the marker rises 20 units in 0.5 s, and Hide runs at the end of the
        /// rise, about 0.8 s after Show.
        /// </summary>
        void FadeUp()
        {
            m_TxtGas.DOFade(1, 0.05f);
            m_ImgGas.DOFade(1, 0.05f);
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                m_ImgGas.DOFade(0, 0.2f).SetDelay(0.3f);
                m_TxtGas.DOFade(0, 0.2f).SetDelay(0.3f);
                transform.DOLocalMoveY(transform.localPosition.y + 20, 0.5f).OnComplete(()=>
                {
                    Hide();
                });
            });
        }

        public void Hide()
        {
            transform.DOKill();
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }
    }
}
