/*
 * Settings panel. It shows the app version, opens the FAQ and agreement URLs in the browser, and
 * opens the logout panel on top. The close button and the back key both close it directly, without
 * an animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using Random = System.Random;

namespace SydaTia.Game
{
	public class SettingPanel : AbstractPanel
	{
		[SerializeField]
		private Button m_BtnClose;

		[SerializeField]
		private Button m_BtnQA;

		[SerializeField]
		private Button m_BtnUA;

		[SerializeField]
		private Button m_BtnPA;

		[SerializeField]
		private Button m_BtnLogout;

		[SerializeField]
		private Text m_TxtVer;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnClose.onClick.AddListener(OnClickClose);
			m_BtnQA.onClick.AddListener(OnClickQA);
			m_BtnUA.onClick.AddListener(OnClickUA);
			m_BtnPA.onClick.AddListener(OnClickPA);
			m_BtnLogout.onClick.AddListener(OnClickLogout);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			// The version text is refreshed on every open.
			m_TxtVer.text = Application.version;
		}

		protected override void OnClose()
		{
			base.OnClose();
			// This is sent from OnClose, so closing by button or by back key both notify
			// listeners.
			TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditSettingBack);
		}

		private void OnClickClose()
		{
			CloseSelfPanel();
		}

		private void OnClickQA()
		{
			Application.OpenURL(CreditHttpConfig.FAQ);
		}

		private void OnClickUA()
		{
			Application.OpenURL(CreditHttpConfig.userAgreement);
		}

		private void OnClickPA()
		{
			Application.OpenURL(CreditHttpConfig.privacyAgreement);
		}

		private void OnClickLogout()
		{
			TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditLogoutPanel);
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			// The back key is handled the same way as the close button.
			OnClickClose();
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}
	}
}
