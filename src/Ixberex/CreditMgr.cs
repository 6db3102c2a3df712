/*
 * Runs the credit feature as a Unity singleton. InitInfo creates the local info managers and hooks
 * the WeShareMgr login events. Init resets daily counters on a new day, starts the server, tick,
 * task, wheel and remote-config services, and asks the server for user info. When that info
 * arrives, OnUserInfoFetched requests mission and withdraw data and builds the share text from the
 * invite code. The class also merges the credit data tables into a caller's table list, builds
 * their lookups once loaded, registers UI panels, schedules random local notifications, and saves
 * local data on focus change and on quit.
 */
using System;
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    public class CreditMgr : TMonoSingleton<CreditMgr>
    {
        /// <summary>
        /// 本地数据模块初始化
        /// </summary>
        private CreditLocalInfoMgr m_LocalInfo;
        private CreditJPInfoMgr m_JpInfo;
        private CreditWorkInfoMgr m_WorkInfoMgr;
        /// <summary>
        /// The three share fields stay empty strings until SetShareSlogan runs, normally from
        /// OnUserInfoFetched.
        /// </summary>
        string m_ShareTitle="";
        string m_ShareDesc="";
        string m_ShareUrl = "";


        /// <summary>
        /// Nothing is set up when the singleton is created; state is built in InitInfo and Init
        /// instead.
        /// </summary>
        public override void OnSingletonInit()
        {
        }

        /// <summary>
        /// Each of the three login subscriptions made here is removed in OnApplicationQuit, so the
        /// handlers stay attached for the life of the app.
        /// </summary>
        public void InitInfo()
        {
            m_LocalInfo = new CreditLocalInfoMgr();
            m_JpInfo = new CreditJPInfoMgr();
            m_WorkInfoMgr = new CreditWorkInfoMgr();
            TSingleton<WeShareMgr>.S.Init();
            WeShareMgr.OnLoginSuccess += OnWechatLoginSuccess;
            WeShareMgr.OnLoginCancle += OnWechatLoginCancel;
            
            WeShareMgr.OnLoginFailed += OnWechatLoginFailed;
            
        }

        /// <summary>
        /// 常规service模块初始化
        /// </summary>
        /// <param name="wechatId"></param>
        public void Init(string wechatId=null)
        {
            // Daily counters are reset before the services below start, so they read the new day's
            // values. A result of 0 or less keeps the current counters.
            if (CustomExtensions.CheckIsNewDay(CreditDefine.SIGN_DAY_KEY)>0)
            {
                DataClassHandler<CreditLocalData>.data.ResetDailyParams();
            }
            TSingleton<CreditServerMgr>.S.Init();
            TSingleton<CreditTickMgr>.S.Init();
            TSingleton<CreditTaskMgr>.S.Init();
            TSingleton<CreditWheelMgr>.S.Init();
            TSingleton<CreditRemoteConfMgr>.S.Init();
            Log.i("CreditMgr inited");
            // Both handlers are registered before InitUserInfo is called, so the user-info event
            // that call leads to already has a listener.
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditTaskRewardGet, OnCreditTaskRewardGet);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditUserInfoFetched, OnUserInfoFetched);

            TSingleton<CreditServerMgr>.S.InitUserInfo(wechatId);

            // This is sent last, after CreditTaskMgr has been initialized, so the sign check is
            // handled by a live task service.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckSign);
        }

        /// <summary>
        /// Runs when CreditServerMgr reports fetched user info. It fills the share title and
        /// description from language formats using the stored invite code, so DoShare sends empty
        /// text until this has run.
        /// </summary>
        private void OnUserInfoFetched(int key, params object[] args)
        {
            TSingleton<CreditServerMgr>.S.GetMissionInfo();
            TSingleton<CreditServerMgr>.S.GetWithdrawInfos();
            CreditMgr.S.SetShareSlogan(TDCreditLanguageTable.GetFormat("InviteTitle",DataClassHandler<CreditLocalData>.data.inviteCode),TDCreditLanguageTable.GetFormat("InviteDesc",DataClassHandler<CreditLocalData>.data.inviteCode), CreditHttpConfig.shareLink);
        }


        public void RegisterPanels()
        {
            // Only the login panel is registered with SetABMode off. The mode is switched back on
            // for the common and extra panels and is left on afterwards.
            UIDataTable.SetABMode(false);
            RegisterCreditsPanel_NoAB();
            UIDataTable.SetABMode(true);
            RegisterCreditsPanel_Common();
            RegisterCreditsPanel_Extra();
        }


        /// <summary>
        /// 用于注册外部project的数据表
        /// </summary>
        public TDTableMetaData[] CombineMetaData(TDTableMetaData[] origin)
        {
            // There are thirteen credit tables, including the language table, which comes from
            // GetLanguageMetaData rather than a metaData field.
            TDTableMetaData[] core = new TDTableMetaData[]
            {
                TDCreditAchievementTable.metaData,
                TDCreditConstTable.metaData,
                TDCreditWheelTable.metaData,
                TDCreditWithdrawTable.metaData,
                TDCreditTaskTable.metaData,
                TDCreditSignTable.metaData,

                TDCreditJackpotItemTable.metaData,
                TDCreditDrawRuleTable.metaData,
                TDCreditJPTaskTable.metaData,
                TDCreditPrizeTable.metaData,
                
                TDCreditLanguageTable.GetLanguageMetaData(),
                TDCreditNotificatorTable.metaData,
                TDCreditWorkTable.metaData,
                
            };
            // The caller's tables come first and the credit tables after them. For example, 5
            // origin entries give an 18-entry result, with origin at 0–4 and credit tables at
            // 5–17. A null origin throws here.
            var result = new TDTableMetaData[origin.Length+core.Length];
            origin.CopyTo(result,0);
            core.CopyTo(result,origin.Length);
            return result;
        }

        /// <summary>
        /// Called once table data has loaded. It fills the constants and the server dictionaries of
        /// the credit tables that need lookups.
        /// </summary>
        public void OnTableLoaded()
        {
            TDCreditConstTable.InitConst();
            TDCreditAchievementTable.InitAchievementServerDict();
            TDCreditTaskTable.InitTaskServerDict();
            TDCreditSignTable.InitServerDict();
            
            TDCreditJPTaskTable.InitAchievementServerDict();
            TDCreditJackpotItemTable.InitServerDict();
            
            TDCreditWorkTable.InitAchievementServerDict();
        }

        public void ShowEntryUI()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(CreditUI.CreditTopEntryPanel);
        }

        public void SetShareSlogan(string title, string desc,string url)
        {
            m_ShareTitle = title;
            m_ShareDesc = desc;
            m_ShareUrl = url;
        }

        /// <summary>
        /// This shares whatever SetShareSlogan last stored. DoShareBonus is applied to local data
        /// in the same call, right after the share request is issued.
        /// </summary>
        public void DoShare()
        {
            TSingleton<SocialMgr>.S.ShareTextWithURL(m_ShareTitle,m_ShareDesc,m_ShareUrl);
            DataClassHandler<CreditLocalData>.data.DoShareBonus();
        }
        
        /// <summary>
        /// 本地积分添加
        /// </summary>
        /// <param name="count"></param>
        public void AddCreditsToken(BigInteger count)
        {
            DataClassHandler<CreditLocalData>.data.AddPtCount(count);
        }

        #region 任务系统相关

        private void OnCreditTaskRewardGet(int key, params object[] args)
        {
            // Returns without submitting when no task id is passed.
            if (args==null || args.Length==0)
            {
                return;
            }

            // The first argument is converted with ToString, so a null first argument throws here.
            string taskId = args[0].ToString();
            // Only ids containing "daily" that are not jackpot missions are mapped through
            // GetStagedMissionId. Every other id, including daily jackpot ones, is submitted as
            // received.
            if (taskId.Contains("daily") && !taskId.Contains(CreditDefine.MISSION_JACKPOT))
            {
                taskId = CreditUtils.GetStagedMissionId(taskId);
            }
            TSingleton<CreditServerMgr>.S.MissionSubmit(taskId,0,0,1);
        }
        #endregion

        #region UIInitalized系列
        void RegisterCreditsPanel_NoAB()
        {
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditLoginPanel,null,"CreditLoginPanel/CreditLoginPanel");
        }

        /// <summary>
        /// 主要流程的主界面等，基本上一定会打开
        /// </summary>
        void RegisterCreditsPanel_Common()
        {
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditTopEntryPanel,null,"CreditPanels_Common/CreditTopEntryPanel/CreditTopEntryPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditDrawPanel,null,"CreditPanels_Common/CreditDrawPanel/CreditDrawPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditBreakEggPanel,null,"CreditPanels_Common/CreditBreakEggPanel/CreditBreakEggPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditServerConnectPanel,null,"CreditPanels_Common/CreditServerConnectPanel/CreditServerConnectPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditInvitationPanel,null,"CreditPanels_Common/CreditInvitationPanel/CreditInvitationPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditGetInvitationPanel,null,"CreditPanels_Common/CreditGetInvitationPanel/CreditGetInvitationPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditPopPrizePanel,null,"CreditPanels_Common/CreditPopPrizePanel/CreditPopPrizePanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditCommonPopPanel,null,"CreditPanels_Common/CreditCommonPopPanel/CreditCommonPopPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditMixAdDisplayPanel,null,"CreditPanels_Common/CreditMixAdDisplayPanel/CreditMixAdDisplayPanel");
            

            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditJackpotPanel,null,"CreditPanels_Common/CreditJackpotPanel/CreditJackpotPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditJackpotPopPanel,null,"CreditPanels_Common/CreditJackpotPopPanel/CreditJackpotPopPanel");

            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditPrizeAddressPanel,null,"CreditPanels_Common/CreditPrizeAddressPanel/CreditPrizeAddressPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWithdrawPanel,null,"CreditPanels_Common/CreditWithdrawPanel/CreditWithdrawPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWithdrawConfirmPanel,null,"CreditPanels_Common/CreditWithdrawConfirmPanel/CreditWithdrawConfirmPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditPopRecordPanel,null,"CreditPanels_Common/CreditPopRecordPanel/CreditPopRecordPanel");
            // Prefab paths do not always match the panel name. The commit panel lives under the
            // CreditWithdrawConfirmPanel folder, and the sign and achievement panels live under
            // CreditTaskPanel.
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWithdrawCommitPanel,null,"CreditPanels_Common/CreditWithdrawConfirmPanel/CreditWithdrawCommitPanel");

            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditTaskPanel,null,"CreditPanels_Common/CreditTaskPanel/CreditTaskPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditSignPanel,null,"CreditPanels_Common/CreditTaskPanel/CreditSignPanel");

            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditLogoutPanel,null,"CreditPanels_Common/CreditLogoutPanel/CreditLogoutPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditRankPanel,null,"CreditPanels_Common/CreditRankPanel/CreditRankPanel");

            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWorkPanel,null,"CreditPanels_Common/CreditWorkPanel/CreditWorkPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWheelPanel,null,"CreditPanels_Common/CreditWheelPanel/CreditWheelPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditAchievementPanel,null,"CreditPanels_Common/CreditTaskPanel/CreditAchievementPanel");
        }

        /// <summary>
        /// 用额外的资源进行提示加持. 像一些说明图和弹窗等
        /// </summary>
        void RegisterCreditsPanel_Extra()
        {
            UIDataTable.AddPanelData<CreditUI>(CreditUI.MyInfoPanel, null, "CreditPanel_Extra/CreditMyInfoPanel/MyInfoPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.GetPropertyPanel, null, "CreditPanel_Extra/CreditGetPropertyPanel/GetPropertyPanel");
            UIDataTable.AddPanelData<CreditUI>(CreditUI.GuidePropertyPanel, null, "CreditPanel_Extra/CreditGetPropertyPanel/GuidePropertyPanel");
        }
        #endregion


        /// <summary>
        /// Unity calls this both when focus is gained and when it is lost, so local data is saved
        /// in both cases.
        /// </summary>
        void OnApplicationFocus(bool focusStatus)
        {
            DataClassHandler<CreditLocalData>.Save();
        }

        /// <summary>
        /// Saves local data and detaches the three login handlers that InitInfo added.
        /// </summary>
        void OnApplicationQuit()
        {
            DataClassHandler<CreditLocalData>.Save();
            WeShareMgr.OnLoginSuccess -= OnWechatLoginSuccess;
            WeShareMgr.OnLoginCancle -= OnWechatLoginCancel;
            WeShareMgr.OnLoginFailed -= OnWechatLoginFailed;

        }

        /// <summary>
        /// The code is always broadcast to listeners. The bind request is only sent when a user id
        /// is already stored locally.
        /// </summary>
        private void OnWechatLoginSuccess(string tmpCode)
        {
            Log.e(">>>>>>wechat login code received");
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditUserWechatLogined,tmpCode);
            if (!string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                TSingleton<CreditServerMgr>.S.BindUserWechat(CreditHttpConfig.wxAppid,tmpCode);
            }
        }
        private void OnWechatLoginFailed(string info)
        {
            TSingleton<FloatMessage>.S.ShowMsg("微信登录失败，请重试");
        }
        private void OnWechatLoginCancel(string info)
        {
            TSingleton<FloatMessage>.S.ShowMsg("您已取消微信登录");
        }



        public void RegisterNotificate(params int[] hours)
        {
            // A null array returns before existing notifications are cleared. An empty array
            // clears them and schedules none.
            if (hours==null)
            {
                return;
            }
            // Existing notifications are cleared first, so afterwards only the hours passed in
            // this call are scheduled.
            TMonoSingleton<NotificationMgr>.S.CleanNotification();
            // Each hour draws its own random table entry, so two hours can get the same text.
            for (int i = 0; i < hours.Length; i++)
            {
                SendRandomNotification(hours[i]);
            }
        }

        private void SendRandomNotification(int hour)
        {
            // Errors are logged and swallowed for each hour separately, so one failing entry does
            // not stop the loop in RegisterNotificate.
            try
            {
                TDCreditNotificator data = TDCreditNotificatorTable.GetRandomData();
                // Nothing is scheduled for this hour when the table returns no entry.
                if (data!=null)
                {
                    TMonoSingleton<NotificationMgr>.S.SendNotification(TDCreditLanguageTable.Get(data.title),TDCreditLanguageTable.Get(data.msg),hour);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }
}
