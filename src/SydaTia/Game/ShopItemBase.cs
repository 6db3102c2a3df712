/*
 * One row of the shop list. ShopPanel passes it a table index, and the row shows that upgrade
 * item's icon, name and level. Its buy button is enabled and priced only when the unlock data for
 * the highest reached level allows buying that item level. Gas changes re-run the same check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using Random = System.Random;
using DG.Tweening;

namespace SydaTia.Game
{
	public class ShopItemBase : IUListItemView
	{
		[SerializeField]
		private Image m_ImgIcon;

		[SerializeField]
		private Text m_TxtLvl;

		[SerializeField]
		private Text m_TxtName;

		[SerializeField]
		private Button m_BtnBuy;

		[SerializeField]
		private Image m_ImgCoinBuy;

		[SerializeField]
		private Image m_ImgGasBuy;

		[SerializeField]
		private Text m_TxtBuy;

		private Image[] m_ImgList;
		private TDUpgradeItem m_Conf;
		private UpgradeItemData m_Data;
		private PopButton m_PopCtrl;

		private void Awake() {
			// Collected once in Awake. GetComponentsInChildren skips inactive objects by default,
			// so only images active at that moment are tinted by ModifyEffect.
			m_ImgList = GetComponentsInChildren<Image>();
			m_ImgCoinBuy.gameObject.SetActive(false);
			m_BtnBuy.onClick.AddListener(OnClickBuy);
			m_PopCtrl = m_BtnBuy.GetComponent<PopButton>();
		}

		public void SetItem(AbstractPanel panel, int id) {
			// Registered on the panel each time the row is set, so gas changes refresh this row.
			panel.RegisterEvent<EventID>(EventID.OnGasAdd, OnGasAdd);

			// id is a row index into dataList, while player data is looked up by the item's level.
			m_Conf = TDUpgradeItemTable.dataList[id];
			m_ImgIcon.sprite = panel.FindSprite(m_Conf.icon);
			m_ImgIcon.SetNativeSize();

			m_TxtName.text = TDLanguageTable.Get(m_Conf.name);
			m_Data = PlayerInfoMgr.GetUpgradeItemData(m_Conf.level);
			RefreshUI();
			m_TxtLvl.text = "Lv." + m_Conf.level;
		}

		private void OnGasAdd(int key, params object[] param)
		{
			RefreshUI();
		}
		
		private void RefreshUI() {

			var lvlconf = TDUnlockLevelTable.GetData(DataClassHandler<GameData>.data.maxLevel);
			// With level_Buy_Cash 8, items of level 8 and below are priced and white, and level 9
			// is grey and locked.
			if (lvlconf.level_Buy_Cash >= m_Conf.level)
			{
				ModifyEffect(Color.white);
				m_TxtBuy.text = BigIntToShortHelper.BigToShortString(PlayerInfoMgr.GetBuyGasPrice(m_Conf.level));
				m_ImgGasBuy.gameObject.SetActive(true);
				m_BtnBuy.interactable = true;
				if (m_PopCtrl != null)
				{
					m_PopCtrl.enabled = true;
				}
			}
			else
			{
				m_TxtBuy.text = "未解锁";
				m_ImgGasBuy.gameObject.SetActive(false);
				m_BtnBuy.interactable = false;
				ModifyEffect(Color.grey);
				if (m_PopCtrl != null)
				{
					m_PopCtrl.enabled = false;
				}
			}
		}
 
		private void ModifyEffect(Color color) {
			for (int i = 0;i < m_ImgList.Length;i++) {
				m_ImgList[i].color = color;
			}
		}

		private void OnClickBuy() {
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			m_Data?.GetHandler().ProcessClickAction(ButtonState.CostCoin);
			// The price text is re-read after buying, since the gas price for the level can
			// change.
			m_TxtBuy.text = BigIntToShortHelper.BigToShortString(PlayerInfoMgr.GetBuyGasPrice(m_Conf.level));
			
		}
	}
}
