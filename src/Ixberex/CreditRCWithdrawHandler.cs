/*
 * Decides whether withdrawal is enabled and announces it. The "bytedance" and "local" channels
 * enable it at once without a request. Other channels fetch the "withdraw" entry, a pipe-separated
 * list of app versions, and enable it only when Application.version appears in that list. Enabling
 * sets hasWithdraw and sends OnCreditRemoteConfFetched_Withdraw with the Withdraw type name.
 * Nothing is sent while it stays off.
 */
using Proyecto26;
using UnityEngine;
using static Ixberex.CreditRCHandler;

namespace Ixberex
{
    /// <summary>
    /// 转盘提现的远程拉取处理
    /// </summary>
    public class CreditRCWithdrawHandler : CreditRCHandler
    {
        /// <summary>
        /// Starts false and is only ever set to true, by OpenWithdraw.
        /// </summary>
        private bool m_HasWithdraw;

        public bool hasWithdraw { get { return m_HasWithdraw; } }

        public override void Init(string channelId)
        {
            base.Init(channelId);
            // 字节包 有提现功能  其他包需要通过远程配置活动开关表来做控制
            if (channelId == "bytedance" || channelId == "local")
            {
                OpenWithdraw();
                return;
            }

            FetchWithdrawState(channelId);
        }

        private void FetchWithdrawState(string channelId = "all")
        {
            RestClient.Request(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get("withdraw", channelId))
            .Then(response =>
            {
                if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error))
                {
                    var data = LitJson.JsonMapper.ToObject<RemoteConfResponse>(response.Text);
                    if (data != null && data.success && !string.IsNullOrEmpty(data.data.v))
                    {
                        var dictPlatform = Helper.String2ListString(data.data.v, "|");
                        // Matching is exact string equality per entry. With "1.0.3|1.0.5", a build
                        // reporting 1.0.5 enables withdrawal and one reporting 1.0.4 does not.
                        if (dictPlatform.Contains(Application.version))
                        {
                            OpenWithdraw();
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

        private void OpenWithdraw()
        {
            m_HasWithdraw = true;
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditRemoteConfFetched_Withdraw, CreditRemoteConfType.Withdraw.ToString());
        }
    }
}
