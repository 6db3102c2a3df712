#if CREDIT
using System;
using UnityEngine;
using Cross.Crypto;
using Cross.Http;
using Ixberex;
using Cross;
using SydaTia.Game;

namespace Ixberex
{
    public class CreditServerMgr : TSingleton<CreditServerMgr>
	{
        private string m_UUID = "";
		private string m_ServerTimestamp;

		public string uuId { get { return m_UUID; } }
		public string ServerTimestamp { get { return m_ServerTimestamp; } }

        private CreditHttpHandler m_HttpHandler;

        public void Init()
		{
			m_UUID = DeviceID.Get();

			m_ServerTimestamp = CustomExtensions.GetTimeStampUniSec();
			Log.i(">>>>>>"+m_UUID);

            m_HttpHandler = new CreditHttpHandler();
        }

        #region Error Handling
		bool IsResponeseCodeOk(int code, string msg)
		{
			if (code == 0)
			{
				return true;
			}
			else
			{
				HandleCommonError(code, msg);
				return false;
			}
		}

        void HandleCommonError(int code, string msg)
        {
            Debug.LogError(code + " - " + Uri.UnescapeDataString(msg));

            CreditResponseDataCode errorCode = (CreditResponseDataCode)code;
            if ((errorCode >= CreditResponseDataCode.CODE_MISSION_NO_VIDEOAD
                && errorCode <= CreditResponseDataCode.CODE_MISSION_MONTH_OVERLIMIT)
                || errorCode == CreditResponseDataCode.CODE_INVITEE_NO_WECHAT || errorCode == CreditResponseDataCode.CODE_CLIENT_OUTDATED)
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, $"{Uri.UnescapeDataString(msg)}");
            }
        }
        #endregion

        #region UserInfo Network

        public void InitUserInfo(string wechatCode)
		{
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                if (!string.IsNullOrEmpty(wechatCode))
                {
                    RegisterWechat(CreditHttpConfig.wxAppid, wechatCode);
                }
                else
                {
                    RegisterGuest();
                }
            }
            else
            {
                GetUserInfo();
            }
        }

        public void QueryCompletionRecordCount(string missionId = null, int days = 1)
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                return;
            }

            m_HttpHandler.QueryMissionRecord(DataClassHandler<CreditLocalData>.data.userId,
                HandleCompletionCountQuery, missionId, days);
        }

        public void QueryGlobalMissionCompletion(int size = 30, int index = 1)
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                return;
            }

            m_HttpHandler.QueryMissionRecord(DataClassHandler<CreditLocalData>.data.userId,
                HandleGlobalMissionQuery, null, 0, size, index);
        }

        public void GetServerTime(Action _callback = null, Action _callbackfail = null)
		{
			m_HttpHandler.HealthCheck(
				(str) => { m_ServerTimestamp = str; _callback?.Invoke(); },
				_callbackfail);
        }

        public void RegisterGuest()
        {
            
            m_HttpHandler.RegisterGuest(HandleUserData);
        }

        public void RegisterWechat(string appId, string code)
        {
            m_HttpHandler.RegisterGuest(appId, code, CreditDefine.SOCIAL_WECHAT,
                (CreditHttpPortData.UserDataReceive data) =>
                {
                    if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
                    {
                        DataClassHandler<CreditLocalData>.data.UpdateNetData(data.data);
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditUserInfoFetched);

                        if (!string.IsNullOrEmpty(data.data.id))
                        {
                            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("user", data.data.id);
                        }
                    }
                    else
                    {
                        TSingleton<FloatMessage>.S.ShowMsg("微信绑定失败");
                        RegisterGuest();
                    }
                });
        }

        public void BindUserWechat(string appId, string code)
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                return;
            }

            m_HttpHandler.BindSocial(appId, DataClassHandler<CreditLocalData>.data.userId, code,
                CreditDefine.SOCIAL_WECHAT, HandleUserData);
        }

        public void GetUserInfo()
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                return;
            }

            m_HttpHandler.GetUserInfo(
                DataClassHandler<CreditLocalData>.data.userId, HandleUserData);
        }

        public void RequestUserRanking(int count, Action<CreditHttpPortData.User_Ranking.DataReceive> handler, bool needSNS = false, string condition = "coin")
        {
            m_HttpHandler.RequstUserRanking(count, handler, needSNS ? 1 : 0, condition);
        }

        void HandleUserData(CreditHttpPortData.UserDataReceive data)
        {
            if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
            {
                DataClassHandler<CreditLocalData>.data.UpdateNetData(data.data);
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditUserInfoFetched);

                if (!string.IsNullOrEmpty(data.data.id))
                {
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("user", data.data.id);
                }
            }
        }

        #endregion

        #region Mission Network
        public void GetMissionInfo()
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                return;
            }

            m_HttpHandler.GetMissioninfo(
                DataClassHandler<CreditLocalData>.data.userId, UpdateMissions);
        }

        public void MissionSubmit(string missionId, int bonus = 0, int cost = 0, int multiple = 1)
		{
			if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
			{
				return;
			}

			m_HttpHandler.MissionSubmit(DataClassHandler<CreditLocalData>.data.userId,
				missionId, (CreditHttpPortData.Mission_Submit.DataReceive data) =>
				{
					if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
					{
						DataClassHandler<CreditLocalData>.data.SetPtCount(data.data.current_coin);
						TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditMissionVerified, data.data);
					}
					else
					{
                        TSingleton<CreditTaskMgr>.S.HandleMissionFailed(data.code, missionId);
                    }
				}, bonus, cost, multiple);
		}
		
		public void MissionSubmit(string missionId, Action<CreditHttpPortData.Mission_Submit.SubData> callback, int bonus = 0, int cost = 0, int multiple = 1)
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                return;
            }

            m_HttpHandler.MissionSubmit(DataClassHandler<CreditLocalData>.data.userId,
                missionId, (CreditHttpPortData.Mission_Submit.DataReceive data) =>
                {
                    if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
                    {
                        DataClassHandler<CreditLocalData>.data.SetPtCount(data.data.current_coin);
                        callback?.Invoke(data.data);
                    }
                    else
                    {
                        TSingleton<CreditTaskMgr>.S.HandleMissionFailed(data.code, missionId);
                    }
                }, bonus, cost, multiple);
        }

		public void MissionSubmitMultple(string missionId, string recordId, int multiple = 2)
		{
			if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) ||
				String.IsNullOrEmpty(missionId) ||
				String.IsNullOrEmpty(recordId))
			{
				return;
			}

			m_HttpHandler.MissionSubmitMultiple(DataClassHandler<CreditLocalData>.data.userId,
				missionId, recordId, HandleMissionRewardMultiple, multiple);
		}

		public void MissionSubmitMultple(string missionId, string recordId, Action<CreditHttpPortData.Mission_Submit_Multi.SubData> callback, int multiple = 2)
		{
			if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) ||
				String.IsNullOrEmpty(missionId) ||
				String.IsNullOrEmpty(recordId))
			{
				return;
			}

			m_HttpHandler.MissionSubmitMultiple(DataClassHandler<CreditLocalData>.data.userId,
				missionId, recordId, (CreditHttpPortData.Mission_Submit_Multi.DataReceive data) =>
				{
					if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
					{
						DataClassHandler<CreditLocalData>.data.SetPtCount(data.data.current_coin);
						callback?.Invoke(data.data);
					}
				}, multiple);
		}

		public void QueryMissionCompletion(Action<CreditHttpPortData.Mission_Query.DataReceive> handler,
				string missionId = null, int days = 1, int size = 30, int index = 1)
		{
			if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
			{
				return;
			}

			m_HttpHandler.QueryMissionRecord(DataClassHandler<CreditLocalData>.data.userId,
				handler, missionId, days, size, index);
		}

		void UpdateMissions(CreditHttpPortData.Get_Mission_Info.DataReceive data)
		{
			if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
			{
				TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditMissionInfoFetched, data);
			}
		}

        void HandleMissionRewardMultiple(CreditHttpPortData.Mission_Submit_Multi.DataReceive data)
        {
            if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
            {
				DataClassHandler<CreditLocalData>.data.SetPtCount(data.data.current_coin);
				
				TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditMissionDoubled, data.data);
			}
        }

        void HandleCompletionCountQuery(CreditHttpPortData.Mission_Query.DataReceive data)
        {
            if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
            {
				TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditMissionCompletionQueried, data.data.total);
			}
        }

        void HandleGlobalMissionQuery(CreditHttpPortData.Mission_Query.DataReceive data)
        {
            if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
            {
                DataClassHandler<CreditLocalData>.data.achievementData.UpdateNetData(data.data.records);
            }
        }

        #endregion

        #region Withdraw Network

        public void WithdrawRequest(string missionId, string realName, string cardId, string payRemark = "", string comment = "")
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) ||
                String.IsNullOrEmpty(missionId))
                return;

            m_HttpHandler.WithdrawRequest(DataClassHandler<CreditLocalData>.data.userId,
                missionId, realName, cardId, (CreditHttpPortData.Withdraw_Request.DataReceive data) =>
                {
                    if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
                    {
                        DataClassHandler<CreditLocalData>.data.SetPtCount((int)data.data.current_coin);
                        DataClassHandler<CreditLocalData>.data.withdrawData.AddRecord(missionId);
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWithdrawProgressed);
                    }
                    else
                    {
                        TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, $"{Uri.UnescapeDataString(data.msg)}");
                    }
                }, payRemark, comment);
        }

        public void GetWithdrawInfos()
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;

            m_HttpHandler.GetWithdrawInfo(DataClassHandler<CreditLocalData>.data.userId, RefreshWithdrawInfo);
        }

        public bool RequestExchange(string giftId, string email, string contact = null, string comment = null)
        {
            if (String.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) ||
                String.IsNullOrEmpty(giftId) || string.IsNullOrEmpty(email))
                return false;

            m_HttpHandler.RequestExchange(DataClassHandler<CreditLocalData>.data.userId,
                giftId, email, (CreditHttpPortData.Exchange_Request.DataReceive data) =>
                {
                    if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
                    {
                        DataClassHandler<CreditLocalData>.data.SetPtCount((int)data.data.current_coin);
                        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWithdrawProgressed);
                    }
                }, contact, comment);

            return true;
        }

        void RefreshWithdrawInfo(CreditHttpPortData.Get_Withdraw_Info.DataReceive data)
        {
            if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
            {
                DataClassHandler<CreditLocalData>.data.withdrawData.UpdateNetData(data.data.today_exchange_rate, data.data);
            }
        }

        #endregion

        #region Invite
        public void BindInviteCode(string code)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;
            m_HttpHandler.BindInviteCode(DataClassHandler<CreditLocalData>.data.userId, code, HandleBindInviteCode);
        }

        public void GetInviteRecord()
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;
            m_HttpHandler.GetInviteRecord(DataClassHandler<CreditLocalData>.data.userId, false, HandleGetInviteRecord);
        }

        void HandleBindInviteCode(CreditHttpPortData.Bind_Invitation.DataReceive data)
        {
            if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
            {
                DataClassHandler<CreditLocalData>.data.SetPtCount(data.data.user == null ? data.data.current_coin : data.data.user.coin);
			    TSingleton<FloatMessage>.S.ShowMsg($"成功受邀,奖励{data.data.award}金币");
			    TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditInviteAward);
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, $"{Uri.UnescapeDataString(data.msg)}");
            }
        }

        void HandleGetInviteRecord(CreditHttpPortData.Get_Invitation_Record.DataReceive data)
        {
            if (IsResponeseCodeOk(data.code, data.msg) && data.data != null)
            {
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditInviteInfoFetched, data.data);
                DataClassHandler<CreditJackpotData>.data.UpdateInviteData(data);
            }
        }
        #endregion
        #region GDWMisc
        public void StoreUserData(string key, string value, Action<CreditHttpPortData.Store_Data.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;
            m_HttpHandler.StoreUserData(DataClassHandler<CreditLocalData>.data.userId, key, value, handler);
        }

        public void RetrieveUserData(string key, Action<CreditHttpPortData.Retrieve_Data.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;
            m_HttpHandler.RetrieveUserData(DataClassHandler<CreditLocalData>.data.userId, key, handler);
        }

        public void HandleActivityStatus(string ItemID, Action<CreditHttpPortData.Get_Prize_Status.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) || string.IsNullOrEmpty(ItemID))
                return;
            m_HttpHandler.GetActivityStatus(ItemID,handler);
        }

        public void HandleActivitysStatus(string ItemID, Action<CreditHttpPortData.Get_Prizes_Status.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) || string.IsNullOrEmpty(ItemID))
                return;

            m_HttpHandler.GetActivitysStatus(ItemID,handler);
        }

        public void ReportCollectPrize(string ItemID, Action<CreditHttpPortData.Report_Collect_Prize.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) || string.IsNullOrEmpty(ItemID))
                return;
            m_HttpHandler.ReportCollectPrize(DataClassHandler<CreditLocalData>.data.userId,ItemID,handler);
        }

        public void ReportClaimPrize(string prize_id, Action<CreditHttpPortData.Report_Claim_Prize.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) || string.IsNullOrEmpty(prize_id))
                return;
            m_HttpHandler.ReportClaimPrize(DataClassHandler<CreditLocalData>.data.userId,prize_id,handler);
        }

        public void GetCouponActInfo(string actId, Action<CreditHttpPortData.Get_Coupon_Act_Info.DataReceive> handler)
        {
            m_HttpHandler.GetCouponActInfo(actId, handler);
        }

        public void GetCouponActTickets(string actId, string pId, Action<CreditHttpPortData.Get_Coupon_Act_Tickets.DataReceive> handler)
        {
            m_HttpHandler.GetCouponActTickets(actId, pId, handler);
        }

        public void RequestCouponTicket(string actId, string pId, string tId, Action<CreditHttpPortData.Request_Coupon_Ticket.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;
            m_HttpHandler.RequestCouponTicket(actId, pId, DataClassHandler<CreditLocalData>.data.userId, tId, handler);
        }

        public void GetUserCouponTickets(string key, Action<CreditHttpPortData.Get_User_Coupon_Tickets.DataReceive> handler, int showUse = 0)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;

            m_HttpHandler.GetUserCouponTickets(
                DataClassHandler<CreditLocalData>.data.userId, handler, showUse == 0 ? null : "1");
        }

        public void CouponTicketWithdraw(string userId, string missionId, string realName, string idCard, string payRemark, string tId, Action<CreditHttpPortData.Coupon_Ticket_Withdraw.DataReceive> handler)
        {
            if (string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
                return;

            m_HttpHandler.CouponTicketWithdraw(
                DataClassHandler<CreditLocalData>.data.userId, missionId, realName, idCard, payRemark, tId, handler);
        }
        #endregion
    }
}
#endif
