/*
 * Shop popup listing every upgrade item. The renderer set in OnUIInit fills each cell through
 * ShopItemBase, and each open sets the row count to the size of the upgrade table. The close
 * button and the back key both play the hide animation, and the panel closes once it ends.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Ixberex;
using Random = System.Random;
using Object = System.Object;

namespace SydaTia.Game
{
	public class ShopPanel : AbstractAnimPanel
	{
		[SerializeField]
		private Text m_TxtTitle;

		[SerializeField]
		private Button m_BtnClose;

		[SerializeField]
		private ScrollRect m_Scroll;

		[SerializeField]
		private USimpleListView m_LstView;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnClose.onClick.AddListener(OnClickClose);
			//初始化列表方式
			m_LstView.SetCellRenderer(OnCellRenderer);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
			// Row indices run from 0 to count minus 1 and are passed to SetItem as indices into
			// the table's data list.
			m_LstView.SetDataCount(TDUpgradeItemTable.count);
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

		private void OnClickClose()
		{
			HideSelfWithAnim();
		}

		private void OnCellRenderer(Transform trsRoot, int index)
		{
			ShopItemBase item = trsRoot.GetComponent<ShopItemBase>();
			// Cells without a ShopItemBase are left as they are.
			if (item == null)
			{
				return;
			}

			item.SetItem(this, index);
		}
		
		public override BackKeyCodeResult OnBackKeyDown()
		{
			OnClickClose();
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}
	}
}
