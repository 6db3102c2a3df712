using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Daily tasks and achievements: the two groups build their rows on open and drop them on
    /// close.
    /// </summary>
    public class CreditTaskPanel : AbstractPanel
    {
        [SerializeField] private CreditDailyTaskGroup   m_DailyTaskGroup;
        [SerializeField] private CreditAchievementGroup m_AchievementGroup;
        [SerializeField] private Button                 m_BtnBack;

        private bool m_ItemsInited;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            // Opened again while open: the rows are there and refresh through the groups' events.
            if (m_ItemsInited) return;

            m_ItemsInited = true;
            m_DailyTaskGroup.InitItems(this);
            m_AchievementGroup.InitItems(this);
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -OnClose 页面关闭-Start-

        protected override void OnClose()
        {
            base.OnClose();
            m_DailyTaskGroup.ClearItems();
            m_AchievementGroup.ClearItems();
            m_ItemsInited = false;
        }

        #endregion -OnClose 页面关闭-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
