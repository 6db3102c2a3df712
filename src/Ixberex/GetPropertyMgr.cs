/*
 * Holds the reward that is waiting on a rewarded ad, and decides which fullscreen ad follows a
 * coin close. SetHolder or SetHolderDouble stores a pending reward, which the matching ad-success
 * call applies once and then clears. ShowFullscreenViewAd first offers a daily pop prize. If the
 * undouble state is set and the cooldown has passed, it then picks an interstitial, a fullscreen
 * mix view or a mix interstitial from two counters and remote config, and starts a cooldown timer.
 */
using UnityEngine;
using SydaTia.Game;

namespace Ixberex
{
    public class GetPropertyMgr : TSingleton<GetPropertyMgr>
    {
        /// <summary>
        /// Coins of one pop-prize coin before the coin damping of CreditUtils.GetStagedRewardAmount.
        /// </summary>
        const int POP_REWARD = 50;

        IGetPropertyHolder m_Holder;
        IGetPropertyHolderOfDouble m_HolderDouble;
        /// <summary>
        /// Read from the const table in Init. Before Init it is 0, so ShowPopPrize returns at once.
        /// </summary>
        int m_MaxPopCount;
        bool m_UnDouble;
        /// <summary>
        /// Both ad counters start at 0 and advance together on every branch of
        /// ShowFullscreenViewAd, so they always hold the same value; each is tested against its own
        /// config.
        /// </summary>
        int m_FullscreenAdCounter;
        int m_InterAdCounter;
        /// <summary>
        /// -1 means no cooldown timer is pending. CleanShowFullTimer cancels only handles above 0.
        /// </summary>
        int m_ShowFullTimer = -1;
        bool m_CanShowFull = true;

        public void Init()
        {
            m_MaxPopCount = TDCreditConstTable.GetKeyInt(CreditDefine.DAILY_POP_COUNT);
            m_CanShowFull = true;
        }

        public void SetHolder(IGetPropertyHolder holder)
        {
            this.m_Holder = holder;
        }

        public void SetHolderDouble(IGetPropertyHolderOfDouble holder)
        {
            this.m_HolderDouble = holder;
        }

        public void OnPropertyAdFinishSuccess(bool isClick)
        {
            // A second success call finds the holder cleared and does nothing, so each stored
            // reward is applied at most once.
            if (m_Holder == null) return;
            m_Holder.ShowPropertyPanel();
            m_Holder = null;
        }

        public void OnDoublePropertyAdFinishSuccess(bool isClick)
        {
            if (m_HolderDouble == null) return;
            m_HolderDouble.ShowPropertyPanel();
            m_HolderDouble = null;
        }


        public void SetUnDoubleState(bool state)
        {
            this.m_UnDouble = state;
        }

        public void ShowFullscreenViewAd()
        {
            ShowPopPrize();
            if (m_UnDouble && m_CanShowFull)
            {
                // inter
                if (TSingleton<CreditRemoteConfMgr>.S.interHandler.ctrUpDuration > 0 && m_InterAdCounter % TSingleton<CreditRemoteConfMgr>.S.interHandler.ctrUpDuration == TSingleton<CreditRemoteConfMgr>.S.interHandler.ctrUpStart || CustomExtensions.GetSDKChannel() == "ios")
                {
                    // The condition reads as (duration above 0 and counter mod duration equal to
                    // start) or iOS channel. With duration 3 and start 0, counters 0, 3 and 6 take
                    // this branch, and iOS always does. The counters advance even when Inter0 is
                    // not ready.
                    m_InterAdCounter++;
                    m_FullscreenAdCounter++;
                    if (TSingleton<AdsMgr>.S.GetAdInterface("Inter0").isAdReady)
                    {
                        AdDisplayer.Builder().
                            SetOnAdShowResultCallback((bool isShowSuccess,
                            bool isRewardSuccess,
                            bool isClickAd,
                            string rewardID) => {
                            })
                            .SetForceShow(true)
                            .SetPlacementID(Define.AD_PLACEMENT_INTER)
                            .Show("CoinClose-Inter");
                    }
                }
                // fullscreen
                else if (TSingleton<CreditRemoteConfMgr>.S.fullCtrHandler.ctrUpDuration > 0 && m_FullscreenAdCounter % TSingleton<CreditRemoteConfMgr>.S.fullCtrHandler.ctrUpDuration == TSingleton<CreditRemoteConfMgr>.S.fullCtrHandler.ctrUpStart)
                {
                    // Reached when the inter test fails and the fullscreen counter lands on its
                    // start. The mix panel opens with true only if the mix view is ready, and the
                    // counters advance either way.
                    if (SydaTia.Game.GameExtensions.IsMixViewAdReady("FullscreenMixView"))
                    {
                        TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditMixAdDisplayPanel, null, true);
                    }
                    m_FullscreenAdCounter++;
                    m_InterAdCounter++;
                }
                // mix inter
                else if (SydaTia.Game.GameExtensions.IsMixViewAdReady("FullscreenMixView"))
                {
                    // Otherwise a ready mix view opens with false.
                    TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditMixAdDisplayPanel, null, false);
                    m_FullscreenAdCounter++;
                    m_InterAdCounter++;
                }
                // nothing to show
                else
                {
                    m_FullscreenAdCounter++;
                    m_InterAdCounter++;
                }
                // Every path through the gated block starts a new cooldown of adCD. Further
                // fullscreen ads stay blocked until OnShowFullTimerTick sets m_CanShowFull back to
                // true.
                CleanShowFullTimer();
                m_ShowFullTimer = TMonoSingleton<Timer>.S.Post2Scale(OnShowFullTimerTick, TSingleton<CreditRemoteConfMgr>.S.fullAdHandler.adCD);
                this.m_CanShowFull = false;
            }
        }

        /// <summary>
        /// Pops a coin to tap, while today's pops are below DAILY_POP_COUNT.
        /// </summary>
        void ShowPopPrize()
        {
            // Stops once today's count reaches the const-table limit. The count is bumped before
            // the panel opens, and POP_REWARD is passed through the staged reward scaling.
            if (DataClassHandler<CreditLocalData>.data.popBonusCount >= m_MaxPopCount) return;
            DataClassHandler<CreditLocalData>.data.DoPopBonus();
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditPopPrizePanel, null, CreditUtils.GetStagedRewardAmount(POP_REWARD));
        }

        void OnShowFullTimerTick(int count)
        {
            this.m_CanShowFull = true;
            CleanShowFullTimer();
        }

        void CleanShowFullTimer()
        {
            if (this.m_ShowFullTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(this.m_ShowFullTimer);
            }
        }
    }
}
