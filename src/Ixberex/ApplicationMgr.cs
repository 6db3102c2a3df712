using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The application's root singleton: AppLoader creates it first, so it lives for the whole
    /// run (its object is kept across scenes). It loads the tables and the saved data, registers
    /// the panels, starts the credit module and opens the main screen.
    /// </summary>
    public class ApplicationMgr : TMonoSingleton<ApplicationMgr>
    {
        /// <summary>
        /// A player away for at least this long gets the offline reward on start.
        /// </summary>
        private const long OFFLINE_MIN_SECONDS = 60;

        public override void OnSingletonInit()
        {
            TDTableMetaData.LoadAll(CreditMgr.S.CombineMetaData(new TDTableMetaData[]
            {
                TDConstTable.metaData,
                TDLanguageTable.metaData,
                TDUpgradeItemTable.metaData,
                TDUnlockLevelTable.metaData,
            }));
            CreditMgr.S.OnTableLoaded();

            CreditMgr.S.InitInfo();
            new PlayerInfoMgr();
            long offlineSeconds = DataClassHandler<GameData>.data.lastQuitTimeStamp > 0
                ? GameData.NowTimeStamp() - DataClassHandler<GameData>.data.lastQuitTimeStamp
                : 0;

            CreditMgr.S.RegisterPanels();
            RegisterGamePanels();

            TSingleton<CreditTaskMgr>.S.RegisterValidator(new GameParamValidator());
            TSingleton<GetPropertyMgr>.S.Init();
            TSingleton<CreditDrawMgr>.S.Init();

            CreditMgr.S.Init();

            UIMgr.S.OpenPanel(UIID.MergePanel);
            UIMgr.S.OpenPanel(UIID.WorldUIPanel);
            UIMgr.S.OpenPanel(UIID.MainPanel);
            // CreditMgr.Init completed the start's tasks before the main screen listened: the
            // tasks tell it again for the red point.
            foreach (CreditTaskRecorder recorder in DataClassHandler<CreditLocalData>.data.taskData.GetDailyMap().Values)
            {
                recorder.CheckTaskState();
            }
            foreach (CreditTaskRecorder recorder in DataClassHandler<CreditLocalData>.data.achievementData.GetAchieveMap().Values)
            {
                recorder.CheckTaskState();
            }
            UIMgr.S.OpenPanel(UIID.TopPanel);
            CreditMgr.S.ShowEntryUI();
            TSingleton<DropCoinMgr>.S.StartDrop();
            if (offlineSeconds >= OFFLINE_MIN_SECONDS)
            {
                UIMgr.S.OpenTopPanel(UIID.OfflinePanel, null, offlineSeconds);
            }
        }

        private void RegisterGamePanels()
        {
            UIDataTable.AddPanelData<UIID>(UIID.MergePanel, null, "UI/Panels/MergePanel");
            UIDataTable.AddPanelData<UIID>(UIID.WorldUIPanel, null, "UI/Panels/WorldUIPanel");
            UIDataTable.AddPanelData<UIID>(UIID.MainPanel, null, "UI/Panels/MainPanel");
            UIDataTable.AddPanelData<UIID>(UIID.OfflinePanel, null, "UI/Panels/OfflinePanel");
            UIDataTable.AddPanelData<UIID>(UIID.RulePanel, null, "UI/Panels/RulePanel");
            UIDataTable.AddPanelData<UIID>(UIID.SettingPanel, null, "UI/Panels/SettingPanel");
            UIDataTable.AddPanelData<UIID>(UIID.ShopPanel, null, "UI/Panels/ShopPanel");
            UIDataTable.AddPanelData<UIID>(UIID.TipsMsgPanel, null, "UI/Panels/TipsPanel/TipsMsgPanel");
            UIDataTable.AddPanelData<UIID>(UIID.TopPanel, null, "UI/Panels/TopPanel");
        }

        /// <summary>
        /// The back key (Android's back button): what no tip or panel takes asks whether to quit.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !UIMgr.S.OnBackKeyDown())
            {
                TSingleton<TipsMgr>.S.ShowTipsMsg(TipsType.Back);
            }
        }

        void OnApplicationQuit()
        {
            CreditMgr.S.RegisterNotificate(8, 24);
        }
    }
}
