/*
 * Tapping the egg checks today's breakCount against the const-table limit. If it is under the
 * limit, the tap counts the break in CreditLocalData, submits the staged egg mission with the
 * break reward to the credit server, and refreshes the left count. The counter is the same
 * breakCount that CreditDrawData.ResetDaily sets back to 0.
 */
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Golden egg: a tap breaks the egg for CreditDrawMgr.GetBreakReward coins, sent as the staged
    /// egg mission, within the daily break limit.
    /// </summary>
    public class CreditBreakEggPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnEgg;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private Text   m_TxtTimes;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnEgg.onClick.AddListener(OnClickEgg);
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            UpdateTimes();
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -UpdateXXX 更新界面事件处理-Start-

        /// <summary>
        /// The daily limit (DAILY_BREAK_DRAW_LIMIT); 0 or less means no limit, as with the lucky draw.
        /// </summary>
        private int GetDailyLimit()
        {
            return TDCreditConstTable.GetKeyInt(CreditDefine.DAILY_BREAK_DRAW_LIMIT);
        }

        private void UpdateTimes()
        {
            int limit = GetDailyLimit();
            // Clamped at 0, so a count past the limit shows 0: a limit of 3 with 5 breaks shows 0
            // instead of -2.
            int left = Mathf.Max(0, limit - DataClassHandler<CreditLocalData>.data.drawData.breakCount);
            // With no limit, the count text is emptied.
            m_TxtTimes.text = limit > 0 ? $"今日剩余砸蛋次数:{left}" : "";
        }

        #endregion -UpdateXXX 更新界面事件处理-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickEgg()
        {
            int limit = GetDailyLimit();
            // Uses the same limit > 0 test as UpdateTimes, so with no limit every tap goes
            // through.
            if (limit > 0 && DataClassHandler<CreditLocalData>.data.drawData.breakCount >= limit)
            {
                FloatMessage.S.ShowMsg("今日砸蛋次数已用完");
                return;
            }

            // Counted before the submit; the panel does not wait on the server's answer before
            // refreshing.
            DataClassHandler<CreditLocalData>.data.drawData.AddBreakCount();
            TSingleton<CreditServerMgr>.S.MissionSubmit(CreditUtils.GetStagedMissionId(CreditDefine.MISSION_EGG), TSingleton<CreditDrawMgr>.S.GetBreakReward());
            UpdateTimes();
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-
    }
}
