using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Jackpot activity: the draw slots (CreditDrawGroup), the prizes made of pieces
    /// (CreditMyPrizeGroup), the draw chances left and one row per jackpot task, whose missions
    /// give chances and coins. A draw spends one chance; the draw group gives it back when the
    /// reward request times out.
    /// </summary>
    public class CreditJackpotPanel : AbstractPanel
    {
        [SerializeField] private CreditDrawGroup    m_DrawGroup;
        [SerializeField] private CreditMyPrizeGroup m_PrizeGroup;
        [SerializeField] private Text               m_TxtChance;
        [SerializeField] private Button             m_BtnDraw;
        [SerializeField] private Button             m_BtnBack;
        [SerializeField] private CreditJPTaskItemBase m_TaskItemBase;
        [SerializeField] private ScrollRect         m_TaskScroll;

        private bool m_GroupsInited;
        private List<CreditJPTaskItemBase> m_TaskItems = new List<CreditJPTaskItemBase>();

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnDraw.onClick.AddListener(OnClickDraw);
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            if (!m_GroupsInited)
            {
                m_GroupsInited = true;
                m_DrawGroup.Init(this);
                m_PrizeGroup.Init();
                InitTaskItems();
            }

            // Registered after the draw group's own handlers, so the chances show after the
            // group has given a timed-out draw back.
            RegisterEvent(CreditEventID.OnCreditRequestTimeout, UpdateChance);
            RegisterEvent(CreditEventID.OnJackPotActDone, UpdateChance);
            RegisterEvent(CreditEventID.OnJackPotActDone, UpdateTasks);
            RegisterEvent(CreditEventID.OnCreditTaskTrigger, UpdateTasks);
            UpdateChance(0);
        }

        private void InitTaskItems()
        {
            for (int i = 0; i < TDCreditJPTaskTable.dataList.Count; i++)
            {
                var item = Instantiate(m_TaskItemBase.gameObject, m_TaskScroll.content).GetComponent<CreditJPTaskItemBase>();
                item.UpdateItem(TDCreditJPTaskTable.dataList[i]);
                m_TaskItems.Add(item);
            }
            m_TaskItemBase.gameObject.SetActive(false);
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -UpdateXXX 更新界面事件处理-Start-

        private void UpdateChance(int key, params object[] args)
        {
            m_TxtChance.text = $"剩余抽奖次数:{DataClassHandler<CreditJackpotData>.data.m_DrawCount}";
        }

        /// <summary>
        /// The task rows and the prizes, after a jackpot mission or a prize claim.
        /// </summary>
        private void UpdateTasks(int key, params object[] args)
        {
            for (int i = 0; i < m_TaskItems.Count; i++)
            {
                m_TaskItems[i].UpdateItem(TDCreditJPTaskTable.dataList[i]);
            }
            UpdatePrizes();
        }

        private void UpdatePrizes()
        {
            for (int i = 0; i < m_PrizeGroup.m_PrizeItemArray.Length; i++)
            {
                m_PrizeGroup.m_PrizeItemArray[i].InitItem(TDCreditPrizeTable.dataList[i].id);
            }
        }

        #endregion -UpdateXXX 更新界面事件处理-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickDraw()
        {
            if (!m_DrawGroup.IsDrawStop())
            {
                FloatMessage.S.ShowMsg("正在抽奖中,请稍候");
                return;
            }

            CreditJackpotData data = DataClassHandler<CreditJackpotData>.data;
            if (data.m_DrawCount <= 0)
            {
                FloatMessage.S.ShowMsg("抽奖次数已用完");
                return;
            }

            data.AddDrawnCount(-1);
            data.m_CurrentDrawnCount++;
            data.SetDataDirty();
            UpdateChance(0);
            m_DrawGroup.StartDraw(OnDrawEnd);
        }

        private void OnDrawEnd()
        {
            UpdateChance(0);
            UpdatePrizes();
        }

        private void OnClickBack()
        {
            // A running draw ends with its reward popup; the panel stays until then.
            if (!m_DrawGroup.IsDrawStop()) return;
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
