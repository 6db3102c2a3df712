/*
 * Top bar whose boost button opens the boost tip through TipsMgr, which opens the tips panel if
 * needed.
 */
using Ixberex;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class TopPanel : AbstractAnimPanel
	{
		[SerializeField]
		private Button m_BtnBoost;

		protected override void OnUIInit()
		{
			m_BtnBoost.onClick.AddListener(OnClickBoost);
		}

		private void OnClickBoost()
		{
			TSingleton<TipsMgr>.S.ShowTipsMsg(TipsType.Boost);
		}
    }
}
