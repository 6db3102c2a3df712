/*
 * Rules popup shown over a background mask. The close button plays the hide animation, and the
 * panel closes itself only once that animation completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using Random = System.Random;

namespace SydaTia.Game
{
	public class RulePanel : AbstractAnimPanel
	{
		[SerializeField]
		private Button m_BtnClose;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnClose.onClick.AddListener(OnClickClose);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
		}

		protected override void OnClose()
		{
			base.OnClose();
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
		}

		private void OnClickClose()
		{
			HideSelfWithAnim();
		}
	}
}
