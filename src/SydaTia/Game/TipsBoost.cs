/*
 * Boost offer tip with two options. The first requires a daily boost to be available and at least
 * m_CostCoin points, then opens the waiting tip; the second requires the daily boost and plays an
 * ad whose callback adds 200 to the boost end time and closes the tip. The first button's
 * interactable state follows the point balance through the OnGasAdd event.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TipsBoost : TipsBase
    {
        [SerializeField]
        private Transform m_TrsScale;
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Button m_BtnSpeed01;
        [SerializeField]
        private Button m_BtnSpeed02;

        /// <summary>
        /// Point cost checked by the first option; with 300, a balance of 299 disables the button
        /// and 300 enables it.
        /// </summary>
        private int m_CostCoin = 300;

        protected override void Awake()
        {
            base.Awake();
            m_BtnClose.onClick.AddListener(() =>
            {
                CloseSelf();
            });
            m_BtnClose.onClick.AddListener(() =>
            {
                CloseSelf();
            });

            m_BtnSpeed01.onClick.AddListener(() =>
            {
                var data = DataClassHandler<GameData>.data;                
                // Both options check the daily boost allowance before anything else, showing a
                // floating message and returning when it is used up.
                if (data.IsShowBoost() == false)
                {
                    TSingleton<FloatMessage>.S.ShowMsg("今日加速次数已用完");
                    return;
                }

                var credit = DataClassHandler<CreditLocalData>.data;
                if (credit.GetPts() < m_CostCoin)
                {
                    TSingleton<FloatMessage>.S.ShowMsg("金币不足");
                    return;
                }

                TSingleton<TipsMgr>.S.WaitingOpen();
            });

            m_BtnSpeed02.onClick.AddListener(() =>
            {
                var data = DataClassHandler<GameData>.data;
                if (data.IsShowBoost() == false)
                {
                    TSingleton<FloatMessage>.S.ShowMsg("今日加速次数已用完");
                    return;
                }

                GameExtensions.PlayAd("tips_boost",click =>
                {
                    AddBoostTime(200);
                    CloseSelf();
                });
            });

            // Registered in Awake and removed in OnDestroy, so the subscription lasts for the
            // pooled object's whole life rather than one showing; the direct call sets the button
            // state at creation.
            TSingleton<EventSystem>.S.Register(EventID.OnGasAdd, OnGasUpdate);
            OnGasUpdate(0, "");
        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnGasAdd, OnGasUpdate);
        }

        private void AddBoostTime(int time)
        {
            GameData data = DataClassHandler<GameData>.data;
            data.AddBoostEndTimeStamp(time);
        }

        public override void Init(TipsMsgPanel TipsMsgPanel, params object[] parm)
        {
            base.Init(TipsMsgPanel, parm);
            SetScaleChange(m_TrsScale, 0.0f, 1.0f);
            // Back-key listening is per showing: registered here, removed in CloseSelf.
            EventSystem.S.Register(EngineEventID.BackKeyDown, OnBackKeyDownEvent);
        }

        private void OnGasUpdate(int key, params object[] args)
        {
            var data = DataClassHandler<CreditLocalData>.data;
            var pts = data.GetPts();
            m_BtnSpeed01.interactable = pts >= m_CostCoin;
        }

        private void OnBackKeyDownEvent(int key, params object[] parms)
        {
            CloseSelf();
        }

        private void CloseSelf()
        {
            EventSystem.S.UnRegister(EngineEventID.BackKeyDown, OnBackKeyDownEvent);
            SetScaleChange(m_TrsScale, 1.0f, 0.0f, () =>
            {
                RecycleSelf();
            });
        }
    }
}
