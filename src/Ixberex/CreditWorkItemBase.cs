/*
 * Shows one work entry: icon, title, duration, reward and a button that starts the work. Init
 * stores the data and owning panel, subscribes to the panel's work-start and work-done events,
 * then draws everything; the event handlers afterwards change only the button's text and state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// 工作基类
    /// </summary>
    public class CreditWorkItemBase : MonoBehaviour
    {
        [SerializeField]
        private Text m_TitleTxt;
        [SerializeField]
        private Text m_TimeTxt;
        [SerializeField]
        private Text m_ProfitTxt;
        [SerializeField]
        private Button m_GoWorkBtn;
        [SerializeField]
        private Text m_GoWorkBtnTxt;
        [SerializeField]
        private Image m_WorkIcon;

        private WorkData m_Data;
        private AbstractPanel m_Panel;

        private void Awake()
        {
            m_GoWorkBtn.onClick.AddListener(OnGoWorkBtnClick);
        }

        private void OnGoWorkBtnClick()
        {
            // Does nothing until Init has supplied data.
            m_Data?.StartWork();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="data">工作数据</param>
        public void Init(AbstractPanel panel, WorkData data)
        {
            m_Data = data;
            m_Panel = panel;

            panel.RegisterEvent(CreditEventID.OnCreditWorkDone, UpdateUI);
            panel.RegisterEvent(CreditEventID.OnCreditWorkStart, OnCreditWorkStart);

            UpdateUI();
        }

        private void OnCreditWorkStart(int key, params object[] param)
        {
            if (param == null || param.Length < 1)
            {
                return;
            }

            // Every item gets the start event, so it is filtered by the work id, which must arrive
            // as a boxed int in the first argument.
            var id = (int)param[0];
            if (id != m_Data.id)
            {
                return;
            }

            m_GoWorkBtnTxt.text = "挣钱中";
            m_GoWorkBtn.interactable = !m_Data.isStart;
        }

        /// <summary>
        /// Runs for every item on any work-done event without checking the id, resetting the button
        /// to its idle state.
        /// </summary>
        private void UpdateUI(int key, params object[] param)
        {
            m_GoWorkBtnTxt.text = "去挣钱";
            m_GoWorkBtn.interactable = true;
        }

        private void UpdateUI()
        {
            m_GoWorkBtnTxt.text = !m_Data.isStart ? "去挣钱" : "挣钱中";
            m_GoWorkBtn.interactable = !m_Data.isStart;

            m_WorkIcon.sprite = m_Panel.FindSprite(m_Data.Conf.icon);
            m_TitleTxt.text = SydaTia.Game.TDCreditLanguageTable.Get(m_Data.Conf.title);
            // GameToken rewards multiply MergeMgr's current profit by PtNum and show it in short
            // form; other types show PtNum itself.
            m_ProfitTxt.text = m_Data.Conf.rewardType == (int)WorkRewardType.GameToken ?
                SydaTia.Game.BigIntToShortHelper.BigToShortString(TSingleton<SydaTia.Game.MergeMgr>.S.curProfit * m_Data.PtNum) :
                m_Data.PtNum.ToString();
            // Gold gets the 金币 suffix; every other type, GameToken included, gets 能量值.
            m_ProfitTxt.text += m_Data.Conf.rewardType == (int)WorkRewardType.Gold ? "金币" : "能量值";
            m_TimeTxt.text = string.Format("{0}分钟", m_Data.Conf.workTime);
        }
    }
}
