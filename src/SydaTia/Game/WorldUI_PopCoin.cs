/*
 * Collectable coin marker: Show pops it in and then bobs it, and a click submits the reward once
 * and recycles it.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WorldUI_PopCoin : WorldUIBindPos
    {
        [SerializeField]
        private Button m_BtnCoin;
        [SerializeField]
        private Text m_TxtGas;

        /// <summary>
        /// Set on the first click and cleared by Show, so a pooled coin pays out at most once per
        /// showing.
        /// </summary>
        private bool m_Clicked = false;
        private int m_Reward = 0;

        void Awake()
        {
            transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// The listener is added on enable and all are removed on disable, so a pooled coin never
        /// holds duplicate click handlers.
        /// </summary>
        void OnEnable()
        {
            m_BtnCoin.onClick.AddListener(OnClickCoin);
        }

        void OnDisable()
        {
            m_BtnCoin.onClick.RemoveAllListeners();
        }

        public void Show(int count)
        {
            m_Reward = count;
            m_Clicked = false;
            m_TxtGas.text = string.Format("+{0}", count);
            transform.localScale = Vector3.zero;
            m_TxtGas.DOKill();
            transform.DOKill();
            m_TxtGas.DOFade(1, 0.05f);
            transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                // After the 0.5 s pop, bobs 10 units up and back each second forever until Hide
                // kills it.
                transform.DOLocalMove(transform.localPosition + Vector3.up * 10, 1).SetLoops(-1, LoopType.Yoyo);
            });
        }

        public void Hide()
        {
            transform.DOKill();
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }

        void OnClickCoin()
        {
            if (m_Clicked)
                return;
            m_Clicked = true;
            TSingleton<CreditServerMgr>.S.MissionSubmit(CreditUtils.GetStagedMissionId("daily_dropcoin"), m_Reward, 0, 1);
            TSingleton<DropCoinMgr>.S.AddDropGetCount(this);
            Hide();
        }
    }
}
