/*
 * Holds an invite count and a coin amount, 5 and 50000 by default, and refreshes both from the
 * "invite_need" remote-config entry when Init runs. A successful update raises
 * OnCreditRemoteConfFetched_InviteNeed. Any failure is only logged, so the defaults remain.
 */
using Proyecto26;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    public class CreditRCInvitationHandler : CreditRCHandler
    {
        private int m_InviteCountNeed = 5;
        private int m_InviteCoinNeed = 50000;
        public int inviteCountNeed
        {
            get { return m_InviteCountNeed; }
        }

        public int inviteCoinNeed
        {
            get { return m_InviteCoinNeed; }
        }

        public override void Init(string channelId)
        {
            base.Init(channelId);
            FetchInviteNeeds(channelId);
        }

        private void FetchInviteNeeds(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get("invite_need", channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        // The value lists the count first, then the coins: "3|20000" sets 3 and
                        // 20000. Fewer than two numbers keeps both old values and skips the event,
                        // which is sent only after both fields change.
                        var val = Helper.String2ListInt(data.data.v, "|");
                        if (val.Count > 1)
                        {
                            m_InviteCountNeed = val[0];
                            m_InviteCoinNeed = val[1];
                            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRemoteConfFetched_InviteNeed);
                        }
                    }
                }
                else
                {
                    Debug.LogError(string.Format("{0} >>> {1}", response.StatusCode, response.Error));
                }
            },
            reject =>
            {
                Debug.LogError(reject.Message);
            })
            .Catch(e =>
            Debug.LogError(GetType().Name + " remote conf :" + e.Message));
        }
    }
}
