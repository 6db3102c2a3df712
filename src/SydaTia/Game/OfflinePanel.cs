/*
 * Offline-earnings popup. On open it caps the elapsed seconds passed in args[0] at six hours and
 * sets the reward to curProfit times those seconds, halved. The close button grants the reward
 * once, while confirm plays a rewarded ad and grants it twice.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using Random = System.Random;

namespace SydaTia.Game
{
	public class OfflinePanel : AbstractAnimPanel
	{
		[SerializeField]
		private Text m_TxtReward;

		[SerializeField]
		private Button m_BtnClose;

		[SerializeField]
		private Button m_BtnConfirm;

		[SerializeField]
		private Text m_TxtCount;

		private BigInteger m_Reward;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnClose.onClick.AddListener(OnClickClose);
			m_BtnConfirm.onClick.AddListener(OnClickConfirm);
			m_TxtCount.gameObject.SetActive(false);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			TSingleton<EventSystem>.S.Send(CreditEventID.OnOfflineBack);

			if (args != null && args.Length > 0)
			{
				// args[0] is parsed as whole seconds. For example, 30000 is capped to 21600, and
				// with a curProfit of 10 the reward is 10 * 21600 / 2 = 108000.
				long time = long.Parse(args[0].ToString());
				if (time >= 6 * 3600)
				{
					time = 6 * 3600; //离线收益最大为6小时
				}

				// Profit must be recalculated before curProfit is read below.
				TSingleton<MergeMgr>.S.CalcCurProfit();
			
				m_Reward = TSingleton<MergeMgr>.S.curProfit * time / 2 ;
				m_TxtReward.text = $"+{BigIntToShortHelper.BigToShortString(m_Reward)}";
			}
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
		}

		protected override void OnClose()
		{
			base.OnClose();
		}

		private void GetReward(int rate = 1) {
			PlayerInfoMgr.AddGas(m_Reward * rate);
			HideSelfWithAnim();
		}

		private void OnClickConfirm() {
			// The double reward is granted only inside the ad callback.
			GameExtensions.PlayAd("OfflineReward", click => {
				GetReward(2);
			}, "Reward0");
		}

		private void OnClickClose() {
			GetReward();
		}
	}
}
