/*
 * Persisted general credit state: the point balance, daily bonus counters, user profile from the
 * server, and the nested achievement, daily task, wheel, withdraw, sign and draw data. The balance
 * lives in m_PtCount and is mirrored into strPt, its saved form, by every setter. On load,
 * OnDataLoadFinish recreates missing sub-objects, attaches dirty recorders and runs their InitAll;
 * a fresh save goes through InitWithEmptyData and ResetDailyParams instead. UpdateNetData
 * overwrites profile and balance from the server after choosing which login analytics event to
 * send.
 */
using System;
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    /** 积分游戏的通用数据 */
    public class CreditLocalData : IDataClass
    {
        /// <summary>
        /// Saved text form of the balance; m_PtCount is parsed from it on load and written back
        /// after each change.
        /// </summary>
        public string strPt = "0";
        /** 已分享得积分 */
        public bool isShared = false;

        /** 得过积分的广告次数 */
        public int bonusCount = 0;

        /** 掉落奖励的次数 */
        public int dropBonusCount = 0;

        /** 弹出奖励的次数 */
        public int popBonusCount = 0;

        /** 最近的游戏时间，用来跨天刷新次数 */
        public string lastPlayDateStr;

        private BigInteger m_PtCount;
        
        public CreditAchieveData achievementData;

        public CreditDailyTaskData taskData;

        public CreditWheelData wheelData;

        public CreditWithdrawData withdrawData;

        public CreditSignData signData;

        public CreditDrawData drawData;

        public CreditSignData withdrawSignData;

        public double cash = 0;

        public string userId;

        public string nickname;

        public string deviceId;

        public string wechatId;

        public string inviteCode;

        public string headImgurl;

        public string wechat_appid;

        public string wxnickname;

        public CreditLocalData()
        {
            SetDirtyRecorder(CreditLocalInfoMgr.dataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
            Log.w("InitWithEmptyData");

            strPt = "0";
            achievementData = new CreditAchieveData();
            taskData = new CreditDailyTaskData();
            wheelData = new CreditWheelData();
            withdrawData = new CreditWithdrawData();
            signData = new CreditSignData();
            withdrawSignData = new CreditSignData();
            drawData = new CreditDrawData();

            // Must come after the sub-objects above are created, since it resets drawData,
            // wheelData and taskData.
            ResetDailyParams();
        }

        public override void OnDataLoadFinish()
        {
            m_PtCount = new BigInteger(strPt);
            // A save that lacks any of these objects gets an empty one, so the steps below never
            // dereference null.
            if (achievementData == null)
            {
                achievementData = new CreditAchieveData();
            }

            if (taskData == null)
            {
                taskData = new CreditDailyTaskData();
            }
            
            if (wheelData == null)
            {
                wheelData = new CreditWheelData();
            }
            
            if (withdrawData == null)
            {
                withdrawData = new CreditWithdrawData();
            }
            
            if (signData == null)
            {
                signData = new CreditSignData();
            }

            if (withdrawSignData == null)
            {
                withdrawSignData = new CreditSignData();
            }

            if (drawData == null)
            {
                drawData = new CreditDrawData();
            }

            // Recorders are attached before InitAll so that the child recorders it creates or
            // rebinds receive them.
            achievementData.SetDirtyRecorder(CreditLocalInfoMgr.dataDirtyRecorder);
            achievementData.InitAll();

            taskData.SetDirtyRecorder(CreditLocalInfoMgr.dataDirtyRecorder);
            taskData.InitAll();

            wheelData.SetDirtyRecorder(CreditLocalInfoMgr.dataDirtyRecorder);
            
            withdrawData.SetDirtyRecorder(CreditLocalInfoMgr.dataDirtyRecorder);
            withdrawData.InitAll();

            signData.SetDirtyRecorder(CreditLocalInfoMgr.dataDirtyRecorder);
            //提现部分重置
            withdrawSignData.SetDirtyRecorder(CreditLocalInfoMgr.dataDirtyRecorder);

            drawData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);

            // Resets the withdraw sign streak when more than one day has passed since the last
            // sign and the streak had not reached the required count; for example, last signed on
            // day 3 and now on day 6 gives 3 > 1, so signId goes back to 0.
            if (withdrawSignData.isOverOneDay() && withdrawSignData.signId < CreditDefine.WITHDRAW_SIGN_DAY_NEED)
            {
                withdrawSignData.ResetSignId();
            }
        }

        public void ResetData()
        {
            InitWithEmptyData();
        }

        public void AddPtCount(BigInteger count)
        {
            // A negative count subtracts, and the result is clamped at zero, so 50 plus -80 leaves
            // 0, not -30.
            m_PtCount += count;
            if (m_PtCount < 0)
            {
                m_PtCount = 0;
            }

            strPt = m_PtCount.ToString();
            // Sent after strPt is updated, so listeners read the new balance.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditPtUpdate);
            SetDataDirty();
        }

        public void SetPtCount(BigInteger count)
        {
            m_PtCount = count;
            if (m_PtCount < 0)
            {
                m_PtCount = 0;
            }

            strPt = m_PtCount.ToString();
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditPtUpdate);
            SetDataDirty();
        }

        public BigInteger GetPts()
        {        
            if (m_PtCount == null)
                m_PtCount = new BigInteger(strPt);

            return m_PtCount;
        }

        public void ResetDailyParams()
        {
            // Clears the once-per-day counters; the task reset also discards all daily task
            // progress and rebuilds its recorders.
            isShared = false;
            popBonusCount = dropBonusCount = bonusCount = 0;
            drawData.ResetDaily();
            wheelData.ResetWheel();
            taskData.ResetTask();
            SetDataDirty();
        }
        
        //分享得积分
        public void DoShareBonus()
        {
            // Sharing counts only once until ResetDailyParams clears isShared.
            if (!isShared)
            {
                isShared = true;
                SetDataDirty();
            }
        }
        
        //广告得积分
        public void DoAdBonus()
        {
            bonusCount++;
            SetDataDirty();
        }

        //掉落得积分
        public void DoDropBonus()
        {
            dropBonusCount++;
            SetDataDirty();
        }

        //弹出得积分
        public void DoPopBonus()
        {
            popBonusCount++;
            SetDataDirty();            
        }

        public void UpdateNetData(CreditHttpPortData.UserData netData)
        {
            // Runs before userId and wechatId are overwritten, because its check compares the
            // stored values with the server's.
            UploadUserId(netData);
            
            userId = netData.id;
            Log.e(userId);
            nickname = netData.name;
            withdrawData.hasWithdraw = netData.has_withdrawn;
            inviteCode = netData.invitation_code;
            headImgurl = netData.avatar;
            
            wechatId = netData.wechat_openid;
            
            // Server coins replace the balance directly, with no clamp at zero.
            m_PtCount = netData.coin;
            strPt = m_PtCount.ToString();
            cash = netData.cash;

            // A new account submits the initial-coin mission and logs a first-coin analytics
            // event.
            if (netData.is_new)
            {
                TSingleton<CreditServerMgr>.S.MissionSubmit(CreditDefine.MISSION_INIT_COIN, 0, 0, 1);
                TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_FirstGetCoin();
            }

            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditPtUpdate);
            SetDataDirty();
        }

        void UploadUserId(CreditHttpPortData.UserData serverData)
        {
            try
			{
				// An existing user with no stored WeChat id who now has one from the server is
				// treated as binding in game; every other case logs a server login.
				if (!string.IsNullOrEmpty(userId) && string.IsNullOrEmpty(wechatId) && !string.IsNullOrEmpty(serverData.wechat_openid))
				{
					Log.i("binding wechat in game");
				}
                else
                {
                    TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_UserLogin(serverData.id, "server", "1", "");
                }
			}
			catch (Exception e)
			{
				// Errors from the analytics call are logged and swallowed, so UpdateNetData still
				// copies the server data.
				Debug.LogError(e.Message);
			}
        }
    }
}
