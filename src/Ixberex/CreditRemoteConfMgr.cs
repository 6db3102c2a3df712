/*
 * Loads remote configuration through a set of handlers. Init sets a gzip Content-Encoding header,
 * then creates each handler, initializes it with either "all" or the SDK channel id, and keeps it
 * both in a list and in a public field. GetRequestHelper_Get builds the GET request for one key
 * and channel, using the shared headers, timeout and retry settings.
 */
using System.Collections.Generic;
using Proyecto26;

namespace Ixberex
{
    public class CreditRemoteConfMgr:TSingleton<CreditRemoteConfMgr>
    {
        public CreditRCCommonParamHandler  commonHandler;
        public CreditRCWithdrawHandler withdrawHandler;
        public CreditRCCtrUpHandler coinCtrHandler;
        public CreditRCCtrUpHandler fullCtrHandler;
        public CreditRCAdCDHandler fullAdHandler;
        public CreditRCInvitationHandler invitationHandler;
        public CreditRCCoinDampHandler coinDampingHandler;
        public CreditRCActivityHandler actHandler;
        public CreditRCRankingParamHandler rankingParamHandler;

        public CreditRCCtrUpHandler interHandler;
        public CreditRCNoticeHandler noticeHandler;
        private Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private List<CreditRCHandler> m_LstHandlers = new List<CreditRCHandler>();
        public void Init()
        {
            
            // The ContainsKey check keeps a repeated Init from throwing on Add. Either way the
            // header ends up as gzip.
            if (!m_Headers.ContainsKey("Content-Encoding"))
            {
                m_Headers.Add("Content-Encoding","gzip");
            }
            else
            {
                m_Headers["Content-Encoding"] ="gzip";
            }
            string cId = CustomExtensions.GetSDKChannel();
            
            // The first four handlers read the "all" channel, and the rest read the SDK channel
            // cId. Three fields share the CreditRCCtrUpHandler type and differ only by the key
            // passed to the constructor.
            fullAdHandler =  RegisterHandler<CreditRCAdCDHandler>("all",new CreditRCAdCDHandler("fullad_cd"));
            invitationHandler = RegisterHandler<CreditRCInvitationHandler>("all",new CreditRCInvitationHandler());
            coinDampingHandler = RegisterHandler<CreditRCCoinDampHandler>("all",new CreditRCCoinDampHandler());
            
            commonHandler = RegisterHandler<CreditRCCommonParamHandler>("all",new CreditRCCommonParamHandler());
            rankingParamHandler = RegisterHandler<CreditRCRankingParamHandler>(cId,new CreditRCRankingParamHandler());

            withdrawHandler = RegisterHandler<CreditRCWithdrawHandler>(cId,new CreditRCWithdrawHandler());
            coinCtrHandler =  RegisterHandler<CreditRCCtrUpHandler>(cId,new CreditRCCtrUpHandler("ctrup_frequency"));
            fullCtrHandler = RegisterHandler<CreditRCCtrUpHandler>(cId,new CreditRCCtrUpHandler("ctrup_frequency_full"));
            actHandler = RegisterHandler<CreditRCActivityHandler>(cId,new CreditRCActivityHandler());
            interHandler = RegisterHandler<CreditRCCtrUpHandler>(cId,new CreditRCCtrUpHandler("ctrlshow_inter"));
            noticeHandler = RegisterHandler<CreditRCNoticeHandler>(cId,new CreditRCNoticeHandler());
        }

        /// <summary>
        /// Returns the same instance typed as T, so the caller can store it in its typed field
        /// while the list keeps it as a CreditRCHandler.
        /// </summary>
        T RegisterHandler<T>(string cId,T handler) where T:CreditRCHandler
        {
            m_LstHandlers.Add(handler);
            handler.Init(cId);
            return handler;
        }
        
        public RequestHelper GetRequestHelper_Get(string key,string channelId)
        {
            // For example, app name "game", channel "all" and key "k" give "/v1/kv/game/all/k",
            // which is appended to remoteConfUrl.
            string uri = string.Format("/v1/kv/{0}/{1}/{2}",CreditHttpConfig.remoteConfAppName,channelId,key);
            // Uses a 15-second timeout and up to 3 retries 5 seconds apart. Every request built
            // here is given the same m_Headers dictionary object.
            RequestHelper requestHelper = new RequestHelper
            {
                Uri = CreditHttpConfig.remoteConfUrl+uri,
                Method = "GET",
                Timeout = 15,
                Retries = 3,
                RetrySecondsDelay = 5,
                ContentType = "application/json",
                Headers = m_Headers,
            };
            return requestHelper;
        }

        
    }
}
