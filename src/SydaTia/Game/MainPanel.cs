/*
 * Main game screen panel. It shows coins, sign state, portrait, highest level and a quick-buy
 * button, and its buttons play a click sound and open other panels. OnUIInit runs once to add
 * listeners and set up the buy button. OnPanelOpen registers the event handlers and then calls
 * each of them once, so the screen matches current data before any event arrives. The buy level in
 * m_CurrentBuyLvl is shared by the buy-button display and OnClickBuy, and is re-read from
 * PlayerInfoMgr when the buy event fires.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using Random = System.Random;

namespace SydaTia.Game
{
	public class MainPanel : AbstractPanel
	{
		[SerializeField]
		private Image m_ImgWithdraw;

		[SerializeField]
		private Button m_BtnPlayerInfo;

		[SerializeField]
		private Button m_BtnDraw;

		[SerializeField]
		private Button m_BtnRule;

		[SerializeField]
		private Button m_BtnTask;

		[SerializeField]
		private Button m_BtnSign;

		[SerializeField]
		private Toggle m_ToggleSound;
		
		[SerializeField]
		private Button m_BtnShop;

		[SerializeField]
		private Button m_BtnBuy;

		[SerializeField]
		private Button m_BtnGasNotEnough;
		
		[SerializeField]
		private Button m_BtnCollection;

		[SerializeField]
		private Button m_BtnMine;
		
		[SerializeField]
		private Text m_TxtCoins;

		[SerializeField]
		private Text m_TxtBuyLvl;

		[SerializeField]
		private Text m_TxtBuyCost;

		[SerializeField]
		private NetImageView m_ImgPortrait;

		[SerializeField]
		private Image m_ImgUnSign;
		
		[SerializeField]
		private GameObject m_ObjRedpointTask;
		
		[SerializeField]
		private Button m_BtnAct;
		
		[SerializeField]
		private Text m_Txtlvl;

		[SerializeField]
		private Button m_WorkBtn;

		[SerializeField]
		private NoticeScrollBar m_NoticeBar;
		
		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnPlayerInfo.onClick.AddListener(OnClickPlayerInfo);
			m_BtnDraw.onClick.AddListener(OnClickDraw);
			m_BtnRule.onClick.AddListener(OnClickRule);
			m_BtnSign.onClick.AddListener(OnClickSign);
			m_BtnTask.onClick.AddListener(OnClickTask);
			m_ToggleSound.onValueChanged.AddListener(OnToggleSound);
			m_BtnShop.onClick.AddListener(OnClickShop);
			m_BtnBuy.onClick.AddListener(OnClickBuy);
			m_BtnGasNotEnough.onClick.AddListener(OnClickBuyGasNotEnough);
			m_WorkBtn.onClick.AddListener(OnWorkBtnClick);
			m_BtnCollection.onClick.AddListener(OnClickCollection);
			m_BtnMine.onClick.AddListener(OnClickMine);
			m_BtnAct.onClick.AddListener(OnClickAct);

			// The buy level starts at PlayerInfoMgr's current ID. UpdateBuyBtnInfo then draws the
			// level and price, and chooses whether the buy button or the not-enough button is
			// shown.
			m_CurrentBuyLvl = PlayerInfoMgr.GetCurrentID();
			UpdateBuyBtnInfo(0);
			// The task red point stays hidden until an OnCreditTaskRedPoint event turns it on.
			m_ObjRedpointTask.gameObject.SetActive(false);
			m_NoticeBar.Init(this);
			m_NoticeBar.UpdateUI();
		}

		private void OnWorkBtnClick()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<CreditUI>(CreditUI.CreditWorkPanel);
		}
		
		private void OnClickAct()
		{
			TMonoSingleton<UIMgr>.S.OpenPanel<CreditUI>(CreditUI.CreditJackpotPanel);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			// Each handler takes an event key and args. The direct calls below pass 0 as the key
			// so the screen is filled at once instead of waiting for the first event.
			RegisterEvent<CreditEventID>(CreditEventID.OnCreditPtUpdate, UpdatePt);
			RegisterEvent<CreditEventID>(CreditEventID.OnCreditTaskRedPoint, OnCreditTaskRedPoint);
			RegisterEvent<CreditEventID>(CreditEventID.OnCreditRemoteConfFetched_Withdraw, UpdateWithdrawState);
			RegisterEvent<CreditEventID>(CreditEventID.OnCreditRemoteConfFetched_Act, UpdateActState);
			RegisterEvent<EventID>(EventID.OnMaxLvlUp, UpdateActState);
			// OnGasAdd has two handlers here: this one re-checks whether the current buy level is
			// affordable, and OnGasUpdate below refreshes the level label.
			RegisterEvent<EventID>(EventID.OnGasAdd, UpdateBuyBtnInfo);
			RegisterEvent<EventID>(EventID.OnBuyBtnClick, OnBuyBtnClick);
			RegisterEvent<CreditEventID>(CreditEventID.OnCreditDoSign, UpdateSign);
			RegisterEvent<EventID>(EventID.OnGasAdd, OnGasUpdate);
			RegisterEvent<CreditEventID>(CreditEventID.OnCreditUserInfoFetched, OnUserInfoUpdate);
			UpdatePt(0);
			UpdateSign(0);
			UpdateActState(0);
			// The Withdraw type must be passed here because UpdateWithdrawState ignores calls
			// whose first argument is not Withdraw.
			UpdateWithdrawState(0, CreditRemoteConfType.Withdraw);
			OnUserInfoUpdate(0);
			OnGasUpdate(0);
			// Unity's Toggle raises onValueChanged when isOn actually changes. So this can run
			// OnToggleSound, which sets music to the same value as sound.
			m_ToggleSound.isOn = TMonoSingleton<AudioMgr>.S.isSoundEnable;
		}

		protected override void OnClose()
		{
			base.OnClose();
		}

		/// <summary>
		/// Opens the property panel on top for the game token, passing the current gas supply value
		/// as a string.
		/// </summary>
		private void OnClickBuyGasNotEnough() {
			TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel
				, null, PropertyType.GameToken
				, TSingleton<MergeMgr>.S.GetGasSupplyVal().ToString()
				, true);
		}
		
		/// <summary>
		/// Acts only when args[0], read as text and mapped to CreditRemoteConfType, is Withdraw.
		/// Null or empty args, or any other type, leave the buttons as they are.
		/// </summary>
		private void UpdateWithdrawState(int key, params object[] args)
		{
			if (args != null && args.Length > 0 && args[0].ToString().GetStringEnum<CreditRemoteConfType>() ==
			    CreditRemoteConfType.Withdraw)
			{
				//本地货币兑换功能关闭时，禁用提款相关按钮的功能
				m_BtnPlayerInfo.interactable = (TSingleton<CreditRemoteConfMgr>.S.withdrawHandler.hasWithdraw);
				m_ImgWithdraw.gameObject.SetActive(TSingleton<CreditRemoteConfMgr>.S.withdrawHandler.hasWithdraw);
				m_WorkBtn.gameObject.SetActive(TSingleton<CreditRemoteConfMgr>.S.withdrawHandler.hasWithdraw);
			}
		}
		
		private void UpdateActState(int key, params object[] args)
		{
			// Shown only when the entry level is positive and the highest reached level meets it.
			// With entryLvl 5, maxLevel 4 hides the button and maxLevel 5 shows it; entryLvl 0
			// hides it at any level.
			m_BtnAct.gameObject.SetActive(TSingleton<CreditRemoteConfMgr>.S.actHandler.entryLvl > 0 && DataClassHandler<GameData>.data.maxLevel >= TSingleton<CreditRemoteConfMgr>.S.actHandler.entryLvl);
		}
		
		private void UpdateBuyBtnInfo(int key, params object[] args)
		{
			UpdateBuyButtonUI();
			// The buy button and the not-enough button are toggled as a pair, so exactly one of
			// them is visible.
			UpdateBuyButtonUIState(PlayerInfoMgr.CanBuybyGas(m_CurrentBuyLvl));
		}
		
		private void OnBuyBtnClick(int key, params object[] args)
		{
			// Re-reads the buy level before redrawing, so both the display and the next OnClickBuy
			// use the new level.
			m_CurrentBuyLvl = PlayerInfoMgr.GetCurrentID();
			UpdateBuyBtnInfo(key, args);
		}
		
		private void OnCreditTaskRedPoint(int key, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				// args[0] must be a boxed bool; the cast throws for any other type.
				m_ObjRedpointTask.gameObject.SetActive((Boolean)args[0]);
			}
		}
		
		private void UpdateBuyButtonUI()
		{
			m_TxtBuyLvl.text = "Lv. " + m_CurrentBuyLvl;
			// The price is the integer price of the upgrade item at the current buy level,
			// shortened by BigIntToShortHelper.
			m_TxtBuyCost.text =  $"消耗{BigIntToShortHelper.BigToShortString(PlayerInfoMgr.GetUpgradeItemData(m_CurrentBuyLvl).GetIntPrice())}能量值";
		}

		private void UpdateBuyButtonUIState(bool canbuy) {
			m_BtnGasNotEnough.gameObject.SetActive(!canbuy);
			m_BtnBuy.gameObject.SetActive(canbuy);

		}

		private void UpdatePt(int key, params object[] args)
		{
			m_TxtCoins.text = string.Format("金币: {0}", DataClassHandler<CreditLocalData>.data.strPt);
		}

		private void UpdateSign(int key, params object[] args)
		{
			// The unsigned image shows while today's daily sign reward has not been taken.
			m_ImgUnSign.gameObject.SetActive(!DataClassHandler<CreditLocalData>.data.signData.isGetDaily());
		}

		private void OnGasUpdate(int key, params object[] args) {
			// Although it runs on gas events, this shows the highest level reached and the
			// localized name of the upgrade item at that level.
			m_Txtlvl.text = string.Format("Lv.{0} {1}", DataClassHandler<GameData>.data.maxLevel
				, TDLanguageTable.Get(TDUpgradeItemTable.GetLvlItem(DataClassHandler<GameData>.data.maxLevel).name));
		}

		private void OnUserInfoUpdate(int key, params object[] args)
		{
			m_ImgPortrait.imageUrl = DataClassHandler<CreditLocalData>.data.headImgurl;
			// A null or empty head-image URL hides the portrait.
			m_ImgPortrait.gameObject.SetActive(!String.IsNullOrEmpty(m_ImgPortrait.imageUrl));
		}

		private void OnClickPlayerInfo()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<CreditUI>(CreditUI.MyInfoPanel);
		}

		private void OnClickDraw()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<CreditUI>(CreditUI.CreditDrawPanel);
		}

		private void OnClickRule()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.RulePanel);
		}

		private void OnClickTask()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<CreditUI>(CreditUI.CreditTaskPanel);
		}

		private void OnClickSign()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<CreditUI>(CreditUI.CreditSignPanel);
		}

		private void OnToggleSound(bool isOn)
		{
			// One toggle drives both music and sound together.
			TMonoSingleton<AudioMgr>.S.isMusicEnable = isOn;
			TMonoSingleton<AudioMgr>.S.isSoundEnable = isOn;
		}

		private void OnClickShop() {
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.ShopPanel);
		}

		private void OnClickBuy() {
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			// The full check comes before the gas deduction, so a full container costs no gas.
			if (TSingleton<MergeMgr>.S.isFull) {
				Log.i("container full");
				TSingleton<FloatMessage>.S.ShowMsg("车位已满,请合成或回收汽车");
				return;
			}

			var buyItemData = PlayerInfoMgr.GetUpgradeItemData(m_CurrentBuyLvl);
			//积分模式能量购买
			if (PlayerInfoMgr.AddGas(-buyItemData.GetIntPrice()))
			{
				buyItemData.GetHandler().ClickButton(ButtonState.CostCoin);
			}
		}

		private void OnClickMine()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
			TMonoSingleton<UIMgr>.S.OpenPanel<CreditUI>(CreditUI.MyInfoPanel);
		}

		private void OnClickCollection()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(
				TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON), false);
		}

		/// <summary>
		/// The default of 1 is replaced in OnUIInit before anything is displayed.
		/// </summary>
		int m_CurrentBuyLvl = 1;
		int m_CancleID = -1;
	}
}
