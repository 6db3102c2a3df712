/*
 * Shows a popup for a received reward: the type and amount come in through the open arguments, and
 * the panel sets the title, the icon, the text and an optional button that doubles the reward by
 * watching an ad. On open it shows one of two banner ad views. A static counter and remote
 * settings decide which one is used. When the double button is visible, the close button stays
 * locked behind a countdown timer. Choosing to double hands a reward holder to GetPropertyMgr,
 * plays a rewarded ad whose callback goes to that manager, and closes the panel at once. Closing
 * the normal way plays the hide animation and may request a full-screen ad.
 */
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The panel's state is filled on each open by OnPanelOpen and DealWithArgs, and read later by
    /// the button handlers, so those handlers rely on the values from the most recent open.
    /// </summary>
    public class GetPropertyPanel : AbstractAnimPanel
    {
        /// <summary>
        /// Indexed by the integer value of PropertyType. The entry whose index equals the current
        /// type is the only one shown, so the array order must follow the enum order.
        /// </summary>
        [SerializeField] private Image[] m_ImgIcons;
        
        [SerializeField] private Button m_BtnDouble;
        
        [SerializeField] private Text m_TxtMainValue;
        [SerializeField] private Text m_TxtFormula;
        [SerializeField] private Text m_TxtBtnWord;
        
        [SerializeField] private Text m_TxtClose;
        [SerializeField] private Button m_BtnClose;
        
        [SerializeField] private AdMixViewView m_AdView;
        [SerializeField] private AdMixViewView m_AdViewFake;

        [SerializeField] private Image m_ImgTitleBg;

        /// <summary>
        /// Set from args[0] on open, before the ad view is picked, because IsGasTaken reads it.
        /// </summary>
        private PropertyType m_Type;

        /// <summary>
        /// Amount for non-piece types, parsed from args[1] as a BigInteger.
        /// </summary>
        private BigInteger m_Reward;

        /// <summary>
        /// Amount for the piece types, parsed from args[1] as a double.
        /// </summary>
        private double m_RewardDouble;
        
        private string m_IconName;

        private string m_MissionId;
        
        private string m_DoubleId;

        private bool m_ShowDouble;

        /// <summary>
        /// Id of the close countdown timer. The code treats a value above zero as a live timer and
        /// -1 as none.
        /// </summary>
        private int m_CloseTimer = -1;
        /// <summary>
        /// Number of ticks the close button stays locked. It is also the first number shown on the
        /// close text.
        /// </summary>
        private int m_CloseDuration = 3;

        private int m_DoubleRate = 1;

        /// <summary>
        /// Format strings keyed by the integer value of PropertyType. {0} receives the formatted
        /// amount. A type with no entry shows the bare amount.
        /// </summary>
        private Dictionary<int, string> m_MainWords;
        private Dictionary<int, string> m_BtnWords;
        /// <summary>
        /// Static, so it is shared by every instance and survives reopening. It counts opens and
        /// drives the choice of ad view.
        /// </summary>
        public static int count = 0;
        /// <summary>
        /// The ad view shown on this open, so that the close and double handlers hide the right
        /// one.
        /// </summary>
        private AdMixViewView m_CuurrentView = null;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnDouble.onClick.AddListener(OnClickDouble);

            m_MainWords = new Dictionary<int, string>();
            m_MainWords.Add((int)PropertyType.Upgrade, TDCreditLanguageTable.Get("GetProperty_Upgrade"));
            m_MainWords.Add((int)PropertyType.Coin, TDCreditLanguageTable.Get("GetProperty_Coin"));
            m_MainWords.Add((int)PropertyType.GameToken, TDCreditLanguageTable.Get("GetProperty_GameToken"));
            m_MainWords.Add((int)PropertyType.IphonePiece, TDCreditLanguageTable.Get("GetProperty_PhonePiece"));
            m_MainWords.Add((int)PropertyType.IphoneSuperPiece, TDCreditLanguageTable.Get("GetProperty_PhonePiece"));
            m_MainWords.Add((int)PropertyType.CoinBagPiece, TDCreditLanguageTable.Get("GetProperty_CoinBag"));
            m_MainWords.Add((int)PropertyType.TvPiece, TDCreditLanguageTable.Get("GetProperty_TVPiece"));
            m_MainWords.Add((int)PropertyType.TvSuperPiece, TDCreditLanguageTable.Get("GetProperty_TVPiece"));
            m_MainWords.Add((int)PropertyType.GameTokenWork, "恭喜获得奖励<color=#E65D27FF>{0}</color>能量值");

            m_BtnWords = new Dictionary<int, string>();
            m_BtnWords.Add((int)PropertyType.Upgrade, TDCreditLanguageTable.Get("GetPropertyBtn_DoubleItem"));
            m_BtnWords.Add((int)PropertyType.Coin, TDCreditLanguageTable.Get("GetPropertyBtn_DoubleCoin"));
            m_BtnWords.Add((int)PropertyType.GameToken, TDCreditLanguageTable.Get("GetPropertyBtn_GameToken"));
            m_BtnWords.Add((int)PropertyType.IphonePiece, TDCreditLanguageTable.Get("GetPropertyBtn_DoublePiece"));
            m_BtnWords.Add((int)PropertyType.IphoneSuperPiece, TDCreditLanguageTable.Get("GetPropertyBtn_DoublePiece"));
            m_BtnWords.Add((int)PropertyType.CoinBagPiece, TDCreditLanguageTable.Get("GetPropertyBtn_DoublePiece"));
            m_BtnWords.Add((int)PropertyType.TvPiece, TDCreditLanguageTable.Get("GetPropertyBtn_DoublePiece"));
            m_BtnWords.Add((int)PropertyType.TvSuperPiece, TDCreditLanguageTable.Get("GetPropertyBtn_DoublePiece"));
            m_BtnWords.Add((int)PropertyType.GameTokenWork, "看视频奖励翻倍");

            m_AdView.BindAdInterface("MainMixView");
            m_AdViewFake.BindAdInterface("FakeMixView");
        }

        /// <summary>
        /// args[0] must be the name of a PropertyType, because it is read here without a length
        /// check.
        /// </summary>
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            RegisterEvent<CreditEventID>(CreditEventID.OnOfflineBack, OnOfflineBack);
            RegisterEvent<CreditEventID>(CreditEventID.OnCreditPtUpdate, UpdateFormula);
            RegisterEvent<SDKEventID>(SDKEventID.OnMixViewViewClicked, OnClick);
            m_Type = args[0].ToString().GetStringEnum<PropertyType>();
            // Picks the other view when count modulo ctrUpDuration equals ctrUpStart. For example,
            // with duration 3 and start 1, opens with count 1, 4, 7 use m_AdViewFake. The duration
            // > 0 test guards the modulo against a zero divisor. IsGasTaken makes GameToken opens
            // skip this branch until the double button has been used once for that type.
            if (IsGasTaken() && TSingleton<CreditRemoteConfMgr>.S.coinCtrHandler.ctrUpDuration > 0 && count % TSingleton<CreditRemoteConfMgr>.S.coinCtrHandler.ctrUpDuration == TSingleton<CreditRemoteConfMgr>.S.coinCtrHandler.ctrUpStart)
            {
                m_CuurrentView = m_AdViewFake;
                // The ad is placed below the top edge by the negated anchored y, truncated to an
                // int. For example, y = -120.5 gives 120.
                var height = (int) (m_AdViewFake.GetComponent<RectTransform>().anchoredPosition.y * -1);
                m_AdViewFake.ShowAd(0, height, TaurusXAdSdk.Api.AdPosition.Top);
            }
            else
            {
                m_CuurrentView = m_AdView;
                var height = (int) (m_AdView.GetComponent<RectTransform>().anchoredPosition.y * -1);
                m_AdView.ShowAd(0, height, TaurusXAdSdk.Api.AdPosition.Top);
            }

            // Incremented after the view is chosen, so the first open of the app session uses
            // count 0.
            count++;
            // The double flag, the button and the ids are reset before DealWithArgs, so values
            // from an earlier open do not carry over when args are shorter this time.
            m_DoubleRate = 1;
            m_ShowDouble = false;
            m_BtnDouble.gameObject.SetActive(m_ShowDouble);
            m_MissionId = m_IconName = m_DoubleId = null;

            DealWithArgs(args);


            // Tells GetPropertyMgr whether this open offers doubling. The value is the flag as
            // DealWithArgs left it.
            TSingleton<GetPropertyMgr>.S.SetUnDoubleState(m_ShowDouble);
        }

        /// <summary>
        /// Runs when any mixed ad view reports a click. It leaves the ads alone while
        /// CreditMixAdDisplayPanel is the top panel.
        /// </summary>
        private void OnClick(int key, params object[] param)
        {
            if (TMonoSingleton<UIMgr>.S.FindTopPanel<int>() == (int)CreditUI.CreditMixAdDisplayPanel)
            {
                return;
            }
            
            HideMixAds();
        }

        /// <summary>
        /// Expected layout of args: [0] type name, [1] amount, [2] bool to show the double button,
        /// [3] mission id, [4] double record id, [5] icon sprite name, [6] bool to append "*2".
        /// Everything after [1] is optional. With fewer than two arguments, only the close-button
        /// setup at the end runs.
        /// </summary>
        private void DealWithArgs(params object[] args)
        {
            if (null != args && args.Length > 1)
            {
                m_Type = args[0].ToString().GetStringEnum<PropertyType>();
                
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GetProperty",m_Type.ToString());

                var index = (int) m_Type;

                switch (m_Type)
                {
                    case PropertyType.Item:
                        m_ImgTitleBg.sprite = FindSprite("PopHint_Title_NewCar");
                        break;
                    case PropertyType.GameToken:
                        m_ImgTitleBg.sprite = FindSprite("PopHint_Title_NowGet");
                        break;
                    default:
                        m_ImgTitleBg.sprite = FindSprite("PopHint_Title_Get");
                        break;
                }
                

                for (var i = 0; i < m_ImgIcons.Length; i++)
                {
                    m_ImgIcons[i].gameObject.SetActive(i == index);
                }

                // Piece types keep a fractional amount and show it unshortened. All other types go
                // through BigInteger and the short-number formatter.
                if (m_Type == PropertyType.IphonePiece || m_Type == PropertyType.IphoneSuperPiece || m_Type == PropertyType.TvPiece ||
                    m_Type == PropertyType.TvSuperPiece || m_Type == PropertyType.CoinBagPiece)
                {
                    m_RewardDouble = double.Parse(args[1].ToString());
                    m_TxtMainValue.text = m_MainWords.ContainsKey(index)
                        ? string.Format(m_MainWords[index], m_RewardDouble.ToString())
                        : m_RewardDouble.ToString();
                }
                else
                {
                    m_Reward = new BigInteger(args[1].ToString());
                    var strReward = BigIntToShortHelper.BigToShortString(m_Reward, ",",
                        BigIntToShortHelper.ShortType.ShortLine);
                    m_TxtMainValue.text = m_MainWords.ContainsKey(index)
                        ? string.Format(m_MainWords[index], strReward)
                        : strReward;
                    if(m_Type == PropertyType.Coin){
                        TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_GetCoin();
                    }
                }

                if (m_BtnWords.ContainsKey(index))
                {
                    m_TxtBtnWord.text = m_BtnWords[index];
                }

                // GameToken and GameTokenWork hide the points formula. Every other type shows it
                // and fills it right away instead of waiting for the update event.
                if (m_Type == PropertyType.GameToken || m_Type == PropertyType.GameTokenWork)
                {
                    m_TxtFormula.gameObject.SetActive(false);
                }
                else
                {
                    m_TxtFormula.gameObject.SetActive(true);
                    UpdateFormula(0);
                }

                if (args.Length > 2)
                {
                    m_ShowDouble = (bool) args[2];
                    m_BtnDouble.gameObject.SetActive(m_ShowDouble);
                }

                // Both ids are kept only when [3] and [4] are both present and non-null. Otherwise
                // they stay null from the reset in OnPanelOpen.
                if (args.Length > 4 && null != args[3] && null != args[4])
                {
                    m_MissionId = args[3].ToString();
                    m_DoubleId = args[4].ToString();
                }

                if (args.Length > 5 && null != args[5])
                {
                    // Only these types accept a custom icon. The sprite replaces the one on the
                    // icon chosen by type index, and it is resized to the sprite's native size.
                    if (m_Type == PropertyType.Item || m_Type == PropertyType.TvPiece || m_Type == PropertyType.IphonePiece ||
                        m_Type == PropertyType.TvSuperPiece || m_Type == PropertyType.IphoneSuperPiece || m_Type == PropertyType.CoinBagPiece)
                    {
                        m_IconName = args[5].ToString();
                        
                        m_ImgIcons[index].sprite = FindSprite(m_IconName);
                        m_ImgIcons[index].SetNativeSize();
                    }
                }

                if(args.Length > 6 && (bool)args[6])
                {
                    m_TxtMainValue.text = m_TxtMainValue.text + "*2";
                }
            }

            // The close button is locked exactly while the double button is active. A running
            // countdown is cancelled before a new one starts, so repeated opens never leave two
            // timers feeding OnCloseTick.
            m_BtnClose.interactable = !m_BtnDouble.gameObject.activeSelf;
            if (!m_BtnClose.interactable)
            {
                if (m_CloseTimer > 0)
                {
                    TMonoSingleton<Timer>.S.Cancel(m_CloseTimer);
                    m_CloseTimer = -1;
                }

                m_CloseTimer = TMonoSingleton<Timer>.S.Post2Really(OnCloseTick, 1f, m_CloseDuration);
                m_TxtClose.text = m_CloseDuration.ToString();
            }
            else
            {
                m_TxtClose.text = "X";
            }
        }

        /// <summary>
        /// Cancels any countdown so OnCloseTick cannot touch the panel after it closes. It then
        /// broadcasts OnCreditGetPropClosed and clears the un-double state in GetPropertyMgr.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            
            if (m_CloseTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CloseTimer);
                m_CloseTimer = -1;
            }

            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditGetPropClosed);
            
            TSingleton<GetPropertyMgr>.S.SetUnDoubleState(false);
        }

        /// <summary>
        /// The panel is destroyed only after the hide animation finishes, which is why OnClickClose
        /// only starts the animation.
        /// </summary>
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        /// <summary>
        /// Hides the current banner. When that banner is m_AdViewFake the method returns early, so
        /// no full-screen ad is requested. Otherwise, including when no view was set, it asks
        /// GetPropertyMgr for a full-screen ad.
        /// </summary>
        private void OnClickClose()
        {
            HideSelfWithAnim();
            
            if (m_CuurrentView != null)
            {
                m_CuurrentView.HideAd();
                if (m_CuurrentView == m_AdViewFake)
                {
                    return;
                }
            }
            
            TSingleton<GetPropertyMgr>.S.ShowFullscreenViewAd();
        }

        /// <summary>
        /// The holder is handed to GetPropertyMgr before the ad plays, so the ad callback can grant
        /// the doubled reward after this panel has closed. Piece types use the double-valued holder
        /// and OnDoublePropertyAdFinishSuccess. The rest use the BigInteger holder and
        /// OnPropertyAdFinishSuccess. The panel closes immediately without the hide animation.
        /// </summary>
        private void OnClickDouble()
        {
            if (m_CuurrentView != null)
            {
                m_CuurrentView.HideAd();
            }
            
            if (m_Type == PropertyType.IphonePiece || m_Type == PropertyType.IphoneSuperPiece || m_Type == PropertyType.CoinBagPiece
                || m_Type == PropertyType.TvPiece || m_Type == PropertyType.TvSuperPiece)
            {
                TSingleton<GetPropertyMgr>.S.SetHolderDouble(SetPropertyHolderOfDouble());
                GameExtensions.PlayAd("DoubleProperty_" + m_Type.ToString(), (isSuccess) => { TSingleton<GetPropertyMgr>.S.OnDoublePropertyAdFinishSuccess(isSuccess); }, "Reward0");
            }
            else
            {
                TSingleton<GetPropertyMgr>.S.SetHolder(SetPropertyHolder());
                GameExtensions.PlayAd("DoubleProperty_" + m_Type.ToString(), (isSuccess) => { TSingleton<GetPropertyMgr>.S.OnPropertyAdFinishSuccess(isSuccess); }, "Reward0");
            }

            TSingleton<GetPropertyMgr>.S.SetUnDoubleState(false);
            
            // Records that GameToken doubling was used, so later GameToken opens become eligible
            // for the alternate ad view.
            JudgeTakeGas();

            CloseSelfPanel();
        }

        /// <summary>
        /// Builds the reward holder for the BigInteger types. Coin and Item carry the mission and
        /// record ids, and Item also carries the icon. Both GameToken kinds only carry the amount.
        /// Any other type, such as Upgrade, gets null.
        /// </summary>
        private IGetPropertyHolder SetPropertyHolder()
        {
            switch (m_Type)
            {
                case PropertyType.Coin:
                    return new GetCoinPropertyHolder
                    {
                        reward = m_Reward,
                        missionId = m_MissionId,
                        recordId = m_DoubleId,
                    };
                case PropertyType.Item:
                    return new GetItemPropertyHolder
                    {
                        reward = m_Reward,
                        missionId = m_MissionId,
                        recordId = m_DoubleId,
                        icon = m_IconName
                    };
                case PropertyType.GameToken:
                    return new GetGasPropertyHolder
                    {
                        reward = m_Reward,
                    };
                case PropertyType.GameTokenWork:
                    return new GetGasPropertyHolder
                    {
                        reward = m_Reward,
                    };
            }

            return null;
        }

        /// <summary>
        /// Builds the holder for the piece types. The Iphone and Tv variants share a holder class
        /// per tier. Any other type gets null.
        /// </summary>
        private IGetPropertyHolderOfDouble SetPropertyHolderOfDouble()
        {
            switch (m_Type)
            {
                case PropertyType.IphonePiece:
                case PropertyType.TvPiece:
                    return new GetIphonePiecePropertyHolder
                    {
                        reward = m_RewardDouble,
                    };
                case PropertyType.IphoneSuperPiece:
                case PropertyType.TvSuperPiece:
                    return new GetIphoneSuperPiecePropertyHolder
                    {
                        reward = m_RewardDouble,
                    };
                case PropertyType.CoinBagPiece:
                    return new GetCoinBagPiecePropertyHolder()
                    {
                        reward = m_RewardDouble,
                    };
            }

            return null;
        }

        /// <summary>
        /// The remaining count is the duration minus the tick count, floored at 0. With duration 3,
        /// tick counts 1 and 2 show "2" and "1". Tick count 3 shows "X", unlocks the button and
        /// cancels the timer.
        /// </summary>
        private void OnCloseTick(int count)
        {
            var tick = Mathf.Max(0, m_CloseDuration - count);
            if (tick <= 0)
            {
                m_TxtClose.text = "X";
                m_BtnClose.interactable = true;

                TMonoSingleton<Timer>.S.Cancel(m_CloseTimer);
                m_CloseTimer = -1;
            }
            else
            {
                m_TxtClose.text = tick.ToString();
            }
        }

        private void OnAdFinishSuccess(bool isClick)
        {
        }

        /// <summary>
        /// Also the handler for OnCreditPtUpdate. It does nothing while the formula text is hidden.
        /// When withdrawal is enabled it appends the money value, which is strPt divided by
        /// todayRatio with two decimals. For example, "5000" with ratio 10000 shows 0.50.
        /// </summary>
        private void UpdateFormula(int key, params object[] args)
        {
            if (m_TxtFormula.gameObject.activeSelf)
            {
                if (TSingleton<CreditRemoteConfMgr>.S.withdrawHandler.hasWithdraw)
                {
                    m_TxtFormula.text = string.Format("{0} ≈ {1:N2}元",
                        BigIntToShortHelper.BigToShortString(
                            DataClassHandler<CreditLocalData>.data.GetPts() , ",",
                            BigIntToShortHelper.ShortType.ShortLine),
                        float.Parse(DataClassHandler<CreditLocalData>.data.strPt) / DataClassHandler<CreditLocalData>.data.withdrawData.todayRatio);
                }
                else
                {
                    m_TxtFormula.text = string.Format("{0}",
                        BigIntToShortHelper.BigToShortString(DataClassHandler<CreditLocalData>.data.GetPts(),
                            ",",
                            BigIntToShortHelper.ShortType.ShortLine));
                }
            }
        }

        private void OnOfflineBack(int key, params object[] args)
        {
            HideMixAds();
        }



        /// <summary>
        /// Hides the current view and both fields, so no banner stays up whichever one was shown.
        /// </summary>
        private void HideMixAds()
        {
            if (m_CuurrentView != null)
            {
                m_CuurrentView.HideAd();
            }

            if (m_AdView != null)
            {
                m_AdView.HideAd();
            }

            if (m_AdViewFake != null)
            {
                m_AdViewFake.HideAd();
            }
        }



        /// <summary>
        /// Returns false only for a GameToken reward before the "player_ad_take_gas" preference has
        /// been set above zero. Every other case returns true.
        /// </summary>
        private bool IsGasTaken()
        {
            if (m_Type == PropertyType.GameToken)
            {
                if (PlayerPrefs.GetInt("player_ad_take_gas", 0) <= 0)
                {
                    return false;
                }
            }

            return true;
        }

        private void JudgeTakeGas()
        {
            if (m_Type == PropertyType.GameToken)
            {
                PlayerPrefs.SetInt("player_ad_take_gas", 1);
            }
        }
    }
}
