using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// The credit module's entry on the main screen, opened by CreditMgr.ShowEntryUI: one button
    /// for each credit screen that the main screen has no button for.
    /// </summary>
    public class CreditTopEntryPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnWheel;
        [SerializeField] private Button m_BtnRank;
        [SerializeField] private Button m_BtnAchievement;
        [SerializeField] private Button m_BtnBreakEgg;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnWheel.onClick.AddListener(() => OpenCreditPanel(CreditUI.CreditWheelPanel));
            m_BtnRank.onClick.AddListener(() => OpenCreditPanel(CreditUI.CreditRankPanel));
            m_BtnAchievement.onClick.AddListener(() => OpenCreditPanel(CreditUI.CreditAchievementPanel));
            m_BtnBreakEgg.onClick.AddListener(() => OpenCreditPanel(CreditUI.CreditBreakEggPanel));
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnClickXXX 事件处理-Start-

        private void OpenCreditPanel(CreditUI uiID)
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(uiID);
        }

        #endregion -OnClickXXX 事件处理-End-
    }
}
