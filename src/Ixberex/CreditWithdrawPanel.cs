/*
 * Drives the main withdrawal screen: cash options as toggles, the player's coins, profile, WeChat
 * binding and invite code. On open it registers for point, withdraw-info, user-info and invite
 * events, refreshes each view and requests the invite record. The option list makes the first open
 * item current, and toggles move the current item and its highlight. Withdrawing is gated in
 * order: an item must be current, the sign-in days must be met unless cash is at most 1, the coins
 * must cover the price, and then m_CanWithdraw decides between the invite-step panel and the
 * commit panel.
 */
using System;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditWithdrawPanel : AbstractPanel
    {
        [SerializeField]          private Text                     m_TxtTokens;
        [SerializeField]          private Button                   m_BtnBind;
        [SerializeField]          private ScrollRect               m_Scroll;
        [SerializeField]          private ToggleGroup              m_ToggleGroup;
        [SerializeField]          private Button                   m_BtnBack;
        [SerializeField]          private Button                   m_BtnWithdraw;
        [SerializeField]          private Text                     m_TxtNeed;
        [SerializeField]          private Text                     m_TxtWechat;
        [SerializeField]          private NetImageView             m_Portrait;
        [SerializeField]          private CreditWithdrawSignGroup       m_SignGroup;
        [SerializeField]          private Text                     m_TxtInviteCode;
        [SerializeField]          private Button                   m_BtnCopyInviteCode;
        [SerializeField] private Button m_BtnReport;

        [SerializeField] private NetImageView m_ImgPortrait;

        [SerializeField] private Image  m_ImgPortraitDefualt;
        [SerializeField] private Text   m_TxtName;

        private Toggle[]                   m_Toggles;
        private CreditWithdrawItemBase[]   m_WithdrawItems;
        private CreditWithdrawItemBase     m_CurItem;
        private CreditWithdrawItemBase     m_LastItem;
        private bool                       m_CanWithdraw;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnWithdraw.onClick.AddListener(OnClickWithdraw);
            m_BtnBind.onClick.AddListener(OnClickBind);
            m_BtnCopyInviteCode.onClick.AddListener(OnClickCopyCode);
            m_BtnReport.onClick.AddListener(OnClickReport);

            UpdateWithDrawWayUI(); //更新绑定UI

            //初始化ToggleGroup
            m_WithdrawItems = m_ToggleGroup.GetComponentsInChildren<CreditWithdrawItemBase>();
            // Items and toggles are gathered separately from the same children; UpdateItems pairs
            // m_WithdrawItems with withdrawData.lstItems by index.
            m_Toggles       = m_ToggleGroup.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < m_Toggles.Length; i++)
            {
                // Runtime listeners are cleared first so this handler is not added twice to the
                // same toggle.
                m_Toggles[i].onValueChanged.RemoveAllListeners();
                m_Toggles[i].onValueChanged.AddListener(OnTogglePick);
            }
        }

        #endregion -OnUIInit 页面初始化-Start-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            // m_CanWithdraw starts false on each open and is only set true by the invite reply.
            m_CanWithdraw = false;
            RegisterEvent(CreditEventID.OnCreditPtUpdate, UpdateToken);
            RegisterEvent(CreditEventID.OnCreditWithdrawInfoFetched, UpdateItems);
            RegisterEvent(CreditEventID.OnCreditUserInfoFetched, UpdateUI);
            RegisterEvent(CreditEventID.OnCreditInviteInfoFetched, OnCreditInviteInfoFetched);
            // Two handlers are registered for the user-info event, so both the binding area and
            // the profile area refresh.
            RegisterEvent(CreditEventID.OnCreditUserInfoFetched, OnUserInfoUpdate);

            m_SignGroup.InitItems(this);
            CreditServerMgr.S.GetInviteRecord();
            // Clearing the current item lets UpdateItems choose the first open option again.
            m_CurItem = null;

            UpdateToken(0);
            UpdateItems(0);
            OnUserInfoUpdate(0);

            //添加一个sizeFitter.
            m_ToggleGroup.gameObject.AddMissingComponent<ContentSizeFitter>().verticalFit =  ContentSizeFitter.FitMode.PreferredSize;
            // The scroll content is put back at a fixed local y on every open.
            m_Scroll.content.transform.SetLocalY(-665);
            DataAnalysisMgr.S.CustomEvent("withdraw_OpenPanel");
        }
        public void UpdateWithDrawWayUI()
        {
            // With no WeChat id the bind button replaces the name; once bound, the name and
            // portrait come from local data.
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.wechatId))
            {
                m_TxtWechat.gameObject.SetActive(false);
                m_BtnBind.gameObject.SetActive(true);
            }
            else
            {
                m_TxtWechat.gameObject.SetActive(true);
                m_BtnBind.gameObject.SetActive(false);
                m_Portrait.imageUrl = DataClassHandler<CreditLocalData>.data.headImgurl;
                string name = DataClassHandler<CreditLocalData>.data.nickname;
                m_TxtWechat.text = name;
            }
        }
        private void UpdateUI(int key, params object[] param)
        {
            UpdateWithDrawWayUI();
        }
        
        #region -OnClose 页面关闭-Start-

        protected override void OnClose()
        {
            base.OnClose();
            // OnCreditSettingBack is sent after the base close so other listeners learn that the
            // screen has closed.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditSettingBack);
        }

        #endregion -OnClose 页面关闭-End-

        #endregion -OnPanelOpen 页面打开-Start-
        #region -UpdateXXX 更新界面事件处理-Start-

        //更新代币
        private void UpdateToken(int key, params object[] args)
        {
            m_TxtTokens.text = $"{DataClassHandler<CreditLocalData>.data.strPt}金币";
        }

        private void UpdateItems(int key, params object[] args)
        {
            // Slot i shows only if lstItems has an entry i that is not closed, and the first shown
            // slot becomes current when none is set. With 4 slots and 3 entries where entry 0 is
            // closed, slot 0 is hidden, slots 1 and 2 are shown with slot 1 current, and slot 3 is
            // hidden.
            for (int i = 0; i < m_WithdrawItems.Length; i++)
            {
                if (i < DataClassHandler<CreditLocalData>.data.withdrawData.lstItems.Count &&
                    DataClassHandler<CreditLocalData>.data.withdrawData.lstItems[i].close == false)
                {
                    m_WithdrawItems[i].gameObject.SetActive(true);
                    m_WithdrawItems[i]
                       .UpdateItem(i, DataClassHandler<CreditLocalData>.data.withdrawData.lstItems[i]);
                    if (m_CurItem == null && m_WithdrawItems[i].gameObject.activeSelf)
                    {
                        m_CurItem = m_WithdrawItems[i];
                    }
                }
                else
                {
                    m_WithdrawItems[i].gameObject.SetActive(false);
                }
            }

            // When no option is open, m_CurItem stays null and the amount part of the text is left
            // blank.
            m_TxtNeed.text = $"所需金币 {m_CurItem?.needPt}";
        }

        private void OnCreditInviteInfoFetched(int key, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                CreditHttpPortData.Get_Invitation_Record.SubData subData =
                    (CreditHttpPortData.Get_Invitation_Record.SubData)args[0];

                // Met invite thresholds allow direct withdrawal; otherwise a current item with
                // cash of at most 1 also does, judged on whichever item is current when the reply
                // arrives. The flag is never set back to false here.
                if (subData.total >= CreditRemoteConfMgr.S.invitationHandler.inviteCountNeed &&
                    subData.valid >= CreditRemoteConfMgr.S.invitationHandler.inviteCountNeed)
                {
                    m_CanWithdraw = true;
                }
                else if (m_CurItem != null && m_CurItem.cash <= 1)
                {
                    m_CanWithdraw = true;
                }
            }
        }

        private void OnUserInfoUpdate(int key, params object[] args)
        {
            m_ImgPortrait.imageUrl = DataClassHandler<CreditLocalData>.data.headImgurl;
            // The default portrait shows only when the URL is empty.
            m_ImgPortraitDefualt.gameObject.SetActive(string.IsNullOrEmpty(m_ImgPortrait.imageUrl));
            // The WeChat nickname wins when present, else the local nickname; one word in the name
            // is then replaced for display.
            var name = $"{(string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.wxnickname) ? DataClassHandler<CreditLocalData>.data.nickname : DataClassHandler<CreditLocalData>.data.wxnickname)}";
            Debug.Log($"name =={name}");
            m_TxtName.text = name.Replace("游客","用户");
            // The invite code line is hidden when there is no code.
            if (!string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.inviteCode))
            {
                m_TxtInviteCode.gameObject.SetActive(true);
                m_TxtInviteCode.text = $"邀请码{DataClassHandler<CreditLocalData>.data.inviteCode}";
            }
            else
            {
                m_TxtInviteCode.gameObject.SetActive(false);
            }
        }

        #endregion -UpdateXXX 更新界面事件处理-Start-

        #region -OnClickXXX 事件处理-Start-

        private void OnTogglePick(bool isOn)
        {
            
            // Both the toggle turning off and the one turning on call this; only the on event
            // moves the current item, while the off event just re-applies the highlights.
            if (isOn) GetCurToggle();

            if (m_LastItem != null) m_LastItem.UpdateTextState(false);
            // False is applied before true, so when last and current are the same item it ends
            // highlighted; m_CurItem must be set here or this throws.
            m_CurItem.UpdateTextState(true);
        }

        private void GetCurToggle()
        {
            m_LastItem = m_CurItem;
            m_CurItem  = m_ToggleGroup.GetActive().GetComponent<CreditWithdrawItemBase>();
            // On the first pick there is no previous item, so both fields point at the same one.
            if (m_LastItem == null) m_LastItem = m_CurItem;

            m_TxtNeed.text = $"所需金币 {m_CurItem.needPt}";
        }
        /// <summary>
        /// 点击关闭
        /// </summary>
        private void OnClickBack()
        {
            DataAnalysisMgr.S.CustomEvent("withdraw_ClosePanel");
            CloseSelfPanel();
        }

        #region -OnClickWithdraw 点击提现-Start-

        private void OnClickWithdraw()
        {
            if (m_CurItem != null)
            { 
                // 金币提现跳过检测
                if (m_CurItem.cash <= 1 || DataClassHandler<CreditLocalData>.data.withdrawSignData.signId >= CreditDefine.WITHDRAW_SIGN_DAY_NEED)
                {
                    // The coin check follows the sign-in gate: with a needPt of 5000 and 4000
                    // points, the player only gets a message and nothing opens.
                    if (DataClassHandler<CreditLocalData>.data.GetPts() < m_CurItem.needPt)
                    {
                        FloatMessage.S.ShowMsg("金币不足");
                        return;
                    }
        
                    // Without the invite condition, the invite-step panel opens with the mission
                    // id instead of the commit panel.
                    if (!m_CanWithdraw)
                    {
                        UIMgr.S.OpenTopPanel<CreditUI>(CreditUI.CreditWithdrawConfirmPanel, null, m_CurItem.missionId);
                        return;
                    }
                    // The commit panel receives the mission id and the item's needPt as its two
                    // arguments.
                    UIMgr.S.OpenTopPanel<CreditUI>(CreditUI.CreditWithdrawCommitPanel, null, m_CurItem.missionId, m_CurItem.needPt);
                }
                else
                {
                    // Reached when cash is above 1 and signId is below WITHDRAW_SIGN_DAY_NEED.
                    FloatMessage.S.ShowMsg("请您先完成提现签到要求");
                }
            }
        }

        #endregion -OnClickWithdraw 点击提现-End-

        #region -OnClickReport 点击记录-Start-

        private void OnClickReport()
        {
            UIMgr.S.OpenTopPanel<CreditUI>(CreditUI.CreditPopRecordPanel);
        }

        #endregion -OnClickReport 点击记录-Start-

        #region -OnClickBind 点击绑定-Start-

        private void OnClickBind()
        {
            // Login starts only when no WeChat id is stored; once bound, the button does nothing.
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.wechatId)){
                WeShareMgr.S.Login(LoginType.Wechat);
                return;
            }
        }

        private void OnClickCopyCode()
        {
            AudioMgr.S.PlaySound(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON));
            // Plays the click sound, then copies the stored invite code to the system clipboard.
            UniClipboard.SetText(DataClassHandler<CreditLocalData>.data.inviteCode);
        }

        #endregion -OnClickBind 点击绑定-End-

        #endregion -OnClickXXX 事件处理-Start-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // The back key takes the same path as the back button, including the close analytics
            // event.
            OnClickBack();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
