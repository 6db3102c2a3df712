/*
 * Keeps the game's local credit state in step with the credit server through the EventSystem
 * handlers registered in Init. A mission-info event caches the server missions by id. Once
 * mission-info and coin-damp config events together bring m_FetchCount to two, UpdateMissionInfo
 * copies server bonuses into sign values, achievements, daily tasks, jackpot tasks and work items.
 * A verified submission is routed by mission id to reward panels, sign records or jackpot data.
 * HandleMissionFailed turns server refusal codes into local state changes and popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using SydaTia.Game;

namespace Ixberex
{
    public class CreditTaskMgr : TSingleton<CreditTaskMgr>
    {
        /// <summary>
        /// Maps a server mission id to its bonus. It is filled only for global missions that have a
        /// sign-table entry, and the first bonus seen for an id is kept: later fetches never
        /// replace it.
        /// </summary>
        Dictionary<string, int> m_DictSignValues = new Dictionary<string, int>();
        /// <summary>
        /// Holds every server mission seen so far, keyed by id. CacheAllMissionInfo adds only ids
        /// not yet present, so a refetched mission keeps its first cached item.
        /// </summary>
        Dictionary<string, CreditHttpPortData.Get_Mission_Info.SubDataItem> m_DictServerMissions
            = new Dictionary<string, CreditHttpPortData.Get_Mission_Info.SubDataItem>();

        CreditGameParamValidator m_Validator;
        public CreditGameParamValidator gameParamValidator
        {
            get
            {
                return m_Validator;
            }
        }

        /// <summary>
        /// Holds the arguments of the latest mission-info event, with element 0 expected to be the
        /// DataReceive. It stays null until the first fetch, and while it is null
        /// OnCreditTaskTrigger and UpdateMissionInfo do nothing.
        /// </summary>
        object[] m_ArgsMissionInfo;
        /// <summary>
        /// Counts mission-info and coin-damp events together, so updates start at the second event
        /// of either kind. Config then info gives 1 then 2, but two info events with no config also
        /// reach 2, and every event after that reruns UpdateMissionInfo.
        /// </summary>
        int m_FetchCount = 0;

        /// <summary>
        /// Registers the five credit handlers, starts the local task data, and turns every common
        /// ad callback into a CheckAdShow task trigger sent to all OnCreditTaskTrigger listeners.
        /// </summary>
        public void Init()
        {
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditMissionInfoFetched, OnCreditMissionInfoFetched);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditRemoteConfFetched_CoinDamp, OnCreditRemoteConfFetched_CoinDamp);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditMissionVerified, OnCreditMissionVerified);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditRequestTimeout, OnCreditTimeout);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditTaskTrigger, OnCreditTaskTrigger);

            DataClassHandler<CreditLocalData>.data.taskData.StartTasks();

            CustomExtensions.SetAdCommonCallback(() => {
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckAdShow);
            });
        }
        /// <summary>
        /// Runs only when the attend flag is set and AttendOverDay holds; it opens the jackpot
        /// popup and then resets the attend record. The count is floored at 1440 times a random 10
        /// to 20. A stored 9000 with a roll of 10 becomes 14400, which is passed as 432000 and as
        /// 14400 times a random 0.5 to 0.6, about 7200 to 8640.
        /// </summary>
        [Obsolete]
        public void CheckAttended()
        {
            if (DataClassHandler<CreditLocalData>.data.taskData.isAttender && DataClassHandler<CreditLocalData>.data.taskData.AttendOverDay())
            {
                int attendNum = Mathf.Max(DataClassHandler<CreditLocalData>.data.taskData.attenderNum, 1440 * RandomHelper.Range(10, 20));
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditJackpotPopPanel, null, attendNum * 30, attendNum * RandomHelper.Range(0.5f, 0.6f));
                DataClassHandler<CreditLocalData>.data.taskData.ResetAttend();
            }
        }

        /// <summary>
        /// Stores the payload before caching so that CacheAllMissionInfo and a later
        /// UpdateMissionInfo read the same arguments. The update runs here only once the shared
        /// count reaches two.
        /// </summary>
        void OnCreditMissionInfoFetched(int key, params object[] args)
        {
            this.m_ArgsMissionInfo = args;
            CacheAllMissionInfo();
            m_FetchCount++;
            if (m_FetchCount >= 2) UpdateMissionInfo();
        }
        void CacheAllMissionInfo()
        {
            // Returns without touching the cache when the event came with no arguments.
            if (m_ArgsMissionInfo == null || m_ArgsMissionInfo.Length == 0) return;
            CreditHttpPortData.Get_Mission_Info.DataReceive serverMission = (CreditHttpPortData.Get_Mission_Info.DataReceive)this.m_ArgsMissionInfo[0];
            for (int i = 0; i < serverMission.data.Count; i++)
            {
                if (!m_DictServerMissions.ContainsKey(serverMission.data[i].id))
                    m_DictServerMissions.Add(serverMission.data[i].id, serverMission.data[i]);
            }
        }
        /// <summary>
        /// Returns the cached server mission for an id, or null when no fetch has delivered it.
        /// </summary>
        public CreditHttpPortData.Get_Mission_Info.SubDataItem GetServerMissionInfo(string key)
        {
            if (m_DictServerMissions.ContainsKey(key))
                return m_DictServerMissions[key];
            return null;
        }

        /// <summary>
        /// Does not read the config payload. The event only advances the shared fetch count and may
        /// start the update.
        /// </summary>
        void OnCreditRemoteConfFetched_CoinDamp(int key, params object[] args)
        {
            m_FetchCount++;
            if (m_FetchCount >= 2) UpdateMissionInfo();
        }
        /// <summary>
        /// Shows the timeout popup only when the event carries at least one argument; the argument
        /// values are not used.
        /// </summary>
        void OnCreditTimeout(int key, params object[] args)
        {
            if (args == null || args.Length == 0) return;

            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, CreditDefine.CODE_MISSION_REQUEST_TIMEOUT);
        }
        /// <summary>
        /// Does nothing until mission info has been fetched. Of all task types only CheckMaxLvlUp
        /// acts here: it logs an analytics event when a registered validator reports the level-5
        /// event.
        /// </summary>
        void OnCreditTaskTrigger(int key, params object[] args)
        {
            if (m_ArgsMissionInfo == null || args.Length == 0) return;
            if (args[0].ToString().GetStringEnum<CreditTaskType>() == CreditTaskType.CheckMaxLvlUp && m_Validator != null && m_Validator.IsLevelReportEvt(5))
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("unlock_new_lvl_5");
        }

        /// <summary>
        /// Both OnCreditTaskTrigger and CheckConfTaskCompletion use this validator. While none is
        /// registered, config-table task completions are skipped entirely.
        /// </summary>
        public void RegisterValidator(CreditGameParamValidator validator)
        {
            this.m_Validator = validator;
        }
        /// <summary>
        /// Returns -1 for an id with no stored sign bonus, so callers can tell a missing value from
        /// a zero bonus.
        /// </summary>
        public int GetSignServerValue(string key)
        {
            if (!m_DictSignValues.ContainsKey(key)) return -1;
            return this.m_DictSignValues[key];
        }

        /// <summary>
        /// Walks every mission of the cached payload and routes it by limit_type into global,
        /// daily, or any other type, which is treated as a work item. Bonuses are truncated to int
        /// on the way.
        /// </summary>
        void UpdateMissionInfo()
        {
            if (m_ArgsMissionInfo == null || m_ArgsMissionInfo.Length == 0) return;
            CreditHttpPortData.Get_Mission_Info.DataReceive serverMission = (CreditHttpPortData.Get_Mission_Info.DataReceive)this.m_ArgsMissionInfo[0];
            for (int i = 0; i < serverMission.data.Count; i++)
            {
                string limitType = serverMission.data[i].limit_type;
                switch (limitType)
                {
                    // Global missions try the sign table first, then achievements, then jackpot
                    // tasks. The sign test also requires the id to be new, so on a later update a
                    // sign id already stored drops through to the achievement and jackpot checks.
                    case CreditDefine.MISSION_TYPE_GLOBAL:
                        if (TDCreditSignTable.GetConfByServerId(serverMission.data[i].id) != null
                            && !m_DictSignValues.ContainsKey(serverMission.data[i].id))
                            m_DictSignValues.Add(serverMission.data[i].id, (int)serverMission.data[i].bonus);
                        else if (TDCreditAchievementTable.GetAchievementConf(serverMission.data[i].id) != null)
                        {
                            TDCreditAchievement achivement = TDCreditAchievementTable.GetAchievementConf(serverMission.data[i].id);
                            DataClassHandler<CreditLocalData>.data.achievementData.GetAchieveRecorder(achivement.id).UpdatePt((int)serverMission.data[i].bonus);
                        }
                        else
                        {
                            // Used when the id is neither a sign nor an achievement. A matching
                            // jackpot task takes the server mission name as its description, and
                            // an id that matches no table is skipped.
                            TDCreditJPTask jPTask = TDCreditJPTaskTable.GetAchievementConf(serverMission.data[i].id);
                            if(jPTask != null)
                            {
                                DataClassHandler<CreditJackpotData>.data.GetCreditJPTaskDatas()[jPTask.id].UpdateDes(serverMission.data[i].name);
                            }
                        }
                        break;
                    case CreditDefine.MISSION_TYPE_DAILY:
                        // Daily missions match local rows by the staged form of their configured
                        // server id. Several local task rows can map to one server id, and each
                        // gets the same bonus through UpdatePt.
                        string dailyServerID = serverMission.data[i].id;
                        for (int j = 0; j < TDCreditTaskTable.dataList.Count; j++)
                        {
                            string allId = TDCreditTaskTable.dataList[j].serverId;
                            if (CreditUtils.GetStagedMissionId(allId) == dailyServerID)
                            {
                                TDCreditTask taskConf = TDCreditTaskTable.GetTaskConf(allId);
                                if (taskConf != null)
                                {
                                    DataClassHandler<CreditLocalData>.data.taskData.GetDailyMap()[taskConf.id].UpdatePt((int)serverMission.data[i].bonus);
                                }
                            }
                        }
                        // A daily mission can also set a jackpot task description; this check runs
                        // whether or not any task row matched.
                        TDCreditJPTask jPTaskConf = TDCreditJPTaskTable.GetAchievementConf(dailyServerID);
                        if(jPTaskConf != null)
                        {
                            DataClassHandler<CreditJackpotData>.data.GetCreditJPTaskDatas()[jPTaskConf.id].UpdateDes(serverMission.data[i].name);
                        }
                        break;
                    default:
                        // Any other limit type is matched against the work table the same way, but
                        // here the bonus overwrites PtNum directly instead of going through
                        // UpdatePt.
                        string serverID = serverMission.data[i].id;
                        for (int j = 0; j < TDCreditWorkTable.dataList.Count; j++)
                        {
                            string allId = TDCreditWorkTable.dataList[j].serverId;
                            if (CreditUtils.GetStagedMissionId(allId) == serverID)
                            {
                                TDCreditWork workConf = TDCreditWorkTable.GetWorkConf(allId);
                                if (workConf != null)
                                {
                                    DataClassHandler<CreditWorkData>.data.GetWorkItemDatas()[workConf.id].PtNum = (int)serverMission.data[i].bonus;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Handles a successful submission. Jackpot-chance and video-chance updates run first for
        /// their exact ids, then the switch chooses the reward display. The exact-id cases return
        /// early, so the work check after the switch is reached only from the default branch.
        /// </summary>
        void OnCreditMissionVerified(int key, params object[] args)
        {
            if (args != null && args.Length != 0)
            {
                CreditHttpPortData.Mission_Submit.SubData data = (CreditHttpPortData.Mission_Submit.SubData)args[0];
                if (data == null) return;

                if (data.record.mission_id.Equals(CreditDefine.MISSION_JACKPOT_CHANCE))
                    DataClassHandler<CreditJackpotData>.data.ResetData();
                if (data.record.mission_id.Equals(CreditDefine.MISSION_JACKPOT_VIDEO_CHANCE))
                    DataClassHandler<CreditJackpotData>.data.AddVideoChance();
                switch (data.record.mission_id)
                {
                    case CreditDefine.MISSION_DAILY_DROPCOIN:
                        // A zero or negative coin change shows no panel.
                        if (data.coin_delta <= 0) return;
                        TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.coin_delta, true, data.record.mission_id, data.record.id);
                        return;
                    case CreditDefine.MISSION_DAILY_POPCOIN:
                        TSingleton<FloatMessage>.S.ShowMsg($"金币+{data.coin_delta}");
                        return;
                    case CreditDefine.MISSION_EGG:
                        if (data.coin_delta <= 0) return;
                        TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.coin_delta);
                        return;
                    case CreditDefine.MISSION_JACKPOT_COINBAG:
                        TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.coin_delta);
                        return;
                    default:
                        // Runs substring tests in order, and the first match wins. Withdraw sign
                        // is tested before sign, so an id containing both substrings counts as a
                        // withdraw sign.
                        if (data.record.mission_id.Contains(CreditDefine.MISSION_WITHDRAW_SIGN))
                        {
                            DataClassHandler<CreditLocalData>.data.withdrawSignData.DoSign();
                            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditDoWithdrawSign);
                            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("DoWithdrawSign", data.record.mission_id);
                        }
                        else if (data.record.mission_id.Contains(CreditDefine.MISSION_SIGN))
                        {
                            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.coin_delta, true, data.record.mission_id, data.record.id);
                            DataClassHandler<CreditLocalData>.data.signData.DoSign();
                            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditDoSign);
                            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("DoSign", data.record.mission_id);
                        }
                        else if (data.record.mission_id.Contains(CreditDefine.MISSION_EGG) && !data.record.mission_id.Contains("daily"))
                        {
                            // Reached for an egg id that contains no "daily" substring; the plain
                            // egg id itself was handled by its own case above.
                            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.coin_delta);
                        }
                        else if (data.record.mission_id.Contains(CreditDefine.MISSION_DAILY_DROPCOIN))
                        {
                            // Handles an id that contains the daily drop-coin id without being
                            // equal to it; it opens the doublable panel with the record ids.
                            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.coin_delta, true, data.record.mission_id, data.record.id);
                        }
                        else if (data.record.mission_id.Contains(CreditDefine.MISSION_JACKPOT))
                        {
                            // Passes jackpot actions on as an event carrying the mission and
                            // record ids instead of showing anything here.
                            TSingleton<EventSystem>.S.Send(CreditEventID.OnJackPotActDone, data.record.mission_id, data.record.id);
                        }
                        else
                        {
                            // Resolves any id not matched by a pattern against the task and
                            // achievement tables.
                            CheckConfTaskCompletion(data);
                        }
                        break;
                }
                // Opens a coin panel for work missions in addition to whatever the default branch
                // did. Doubling is offered only when the record's multiply is above 1.
                if(data.record.mission_id.Contains(CreditDefine.MISSION_WORK)){
                    TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.coin_delta, data.record.multiply > 1, data.record.mission_id, data.record.id);
                }
            }
        }
        /// <summary>
        /// Lets the validator claim game-item missions first. Otherwise it maps the submitted id
        /// back to its origin id and claims a daily task or, failing that, an achievement. The
        /// panel shows record.bonus, not coin_delta, and only daily tasks with canDouble above 0
        /// offer doubling. An id in neither table changes nothing.
        /// </summary>
        void CheckConfTaskCompletion(CreditHttpPortData.Mission_Submit.SubData data)
        {
            if (m_Validator == null || m_Validator.HandleGameItemMission(data)) return;

            string originId = CreditUtils.GetOriginMissionId(data.record.mission_id);
            TDCreditTask taskConf = TDCreditTaskTable.GetTaskConf(originId);
            if (taskConf != null)
            {
                DataClassHandler<CreditLocalData>.data.taskData.GetDailyMap()[taskConf.id].GetReward();
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.record.bonus, taskConf.canDouble > 0, data.record.mission_id, data.record.id);
            }
            else
            {
                TDCreditAchievement achiConf = TDCreditAchievementTable.GetAchievementConf(originId);
                if (achiConf != null)
                {
                    DataClassHandler<CreditLocalData>.data.achievementData.GetAchieveRecorder(achiConf.id).GetReward();
                    TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, PropertyType.Coin, data.record.bonus);
                }
            }
        }

        /// <summary>
        /// Maps a refusal code to its handling. Codes other than bonus-max and the global and daily
        /// count limits are ignored.
        /// </summary>
        public void HandleMissionFailed(int code, string missionId)
        {
            CreditResponseDataCode c = (CreditResponseDataCode)code;
            switch (c)
            {
                case CreditResponseDataCode.CODE_MISSION_BONUS_MAX:
                    TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, CreditDefine.CODE_MISSION_BONUS_MAX);
                    break;
                case CreditResponseDataCode.CODE_MISSION_GLOBAL_COUNT:
                    HandleGlobalMissionFailed(missionId);
                    break;
                case CreditResponseDataCode.CODE_MISSION_DAILY_COUNT:
                    HandleDailyMissionFailed(missionId);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Runs on the global-count refusal. A sign or withdraw-sign id is marked signed locally
        /// and its event sent before the popup, so local sign state matches the server's refusal.
        /// </summary>
        void HandleGlobalMissionFailed(string missionId)
        {
            if (missionId.Contains(CreditDefine.MISSION_WITHDRAW_SIGN))
            {
                DataClassHandler<CreditLocalData>.data.withdrawSignData.DoSign();
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditDoWithdrawSign);
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, CreditDefine.CODE_MISSION_SIGNED);
            }
            else if (missionId.Contains(CreditDefine.MISSION_SIGN))
            {
                DataClassHandler<CreditLocalData>.data.signData.DoSign();
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditDoSign);
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, CreditDefine.CODE_MISSION_SIGNED);
            }
            else
            {
                // Looks other ids up as raw achievement ids, without the origin-id mapping used
                // for daily tasks. An unknown id shows no popup.
                TDCreditAchievement achiConf = TDCreditAchievementTable.GetAchievementConf(missionId);
                if (achiConf != null)
                {
                    DataClassHandler<CreditLocalData>.data.achievementData.GetAchieveRecorder(achiConf.id).GetReward();
                    TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, CreditDefine.CODE_MISSION_GLOBAL_COUNT);
                }
            }
        }
        /// <summary>
        /// Uses the same id tests as the verified path, in the same order. One shared popup is
        /// shown when any branch sets toShowMsg.
        /// </summary>
        void HandleDailyMissionFailed(string missionId)
        {
            bool toShowMsg = false;
            if (missionId == CreditDefine.MISSION_DAILY_DROPCOIN || missionId == CreditDefine.MISSION_DAILY_POPCOIN || missionId == CreditDefine.MISSION_EGG)
            {
                toShowMsg = true;
            }
            else if (missionId.Contains(CreditDefine.MISSION_EGG) && !missionId.Contains("daily"))
            {
                toShowMsg = true;
            }
            else if (missionId.Contains(CreditDefine.MISSION_DAILY_DROPCOIN))
            {
                toShowMsg = true;
            }
            else if (missionId.Contains(CreditDefine.MISSION_JACKPOT))
            {
                // The jackpot-chance id alone gets no popup. The video-chance id also sets the ad
                // task's current count to 10 and marks the jackpot data dirty.
                if(!missionId.Equals(CreditDefine.MISSION_JACKPOT_CHANCE))
                    toShowMsg = true;
                if(missionId.Equals(CreditDefine.MISSION_JACKPOT_VIDEO_CHANCE))
                {
                    DataClassHandler<CreditJackpotData>.data.m_ADTask.current = 10;
                    DataClassHandler<CreditJackpotData>.data.SetDataDirty();
                }
            }
            else
            {
                // Maps a daily task id to its origin id and marks its reward claimed locally; an
                // unknown id shows nothing.
                TDCreditTask taskConf = TDCreditTaskTable.GetTaskConf(CreditUtils.GetOriginMissionId(missionId));
                if (taskConf != null)
                {
                    DataClassHandler<CreditLocalData>.data.taskData.GetDailyMap()[taskConf.id].GetReward();
                    toShowMsg = true;
                }
            }
            if (toShowMsg)
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, CreditDefine.CODE_MISSION_DAILY_COUNT);
        }
    }
}
