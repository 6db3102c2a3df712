/*
 * Each open rebuilds one text row per TDCreditDrawRule from a hidden template, clears the last
 * result and shows the draws left. A draw picks a row through CreditDrawMgr, shows the row's tips
 * and asks CreditDrawMgr for that row's reward. The panel itself does not touch dailyCount; it
 * only reads it for the limit check and for the left count.
 */
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Lucky draw: lists the draw rules, draws a rule row through CreditDrawMgr and sends its
    /// reward, within the daily draw limit.
    /// </summary>
    public class CreditDrawPanel : AbstractPanel
    {
        [SerializeField] private Button     m_BtnDraw;
        [SerializeField] private Button     m_BtnBack;
        [SerializeField] private Text       m_TxtRuleItem;
        [SerializeField] private ScrollRect m_Scroll;
        [SerializeField] private Text       m_TxtResult;
        [SerializeField] private Text       m_TxtTimes;

        /// <summary>
        /// Rows copied from the template, kept so that the next open or the close can destroy them.
        /// </summary>
        private List<GameObject> m_ObjItems = new List<GameObject>();

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnDraw.onClick.AddListener(OnClickDraw);
            m_BtnBack.onClick.AddListener(OnClickBack);
            // The template stays hidden; only its copies are shown.
            m_TxtRuleItem.gameObject.SetActive(false);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            InitRuleItems();
            m_TxtResult.text = "";
            UpdateTimes();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Destroys the row copies along with the panel.
            ClearRuleItems();
        }

        private void InitRuleItems()
        {
            // Cleared first because OnPanelOpen also runs when the open panel is opened again,
            // which would otherwise add a second set of rows.
            ClearRuleItems();
            for (int i = 0; i < TDCreditDrawRuleTable.dataList.Count; i++)
            {
                TDCreditDrawRule data = TDCreditDrawRuleTable.dataList[i];
                // Copies go under the scroll view's content in table order, so row i of the list
                // shows dataList[i].
                var obj = Instantiate(m_TxtRuleItem.gameObject, m_Scroll.content);
                obj.SetActive(true);
                obj.GetComponent<Text>().text = data.tips;
                m_ObjItems.Add(obj);
            }
        }

        private void ClearRuleItems()
        {
            m_ObjItems.ForEach(p =>
            {
                Destroy(p);
            });
            m_ObjItems.Clear();
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -UpdateXXX 更新界面事件处理-Start-

        /// <summary>
        /// The daily limit (DAILY_DRAW_LIMIT); 0 or less means no limit, as with the rows' LimitCount.
        /// </summary>
        private int GetDailyLimit()
        {
            return TDCreditConstTable.GetKeyInt(CreditDefine.DAILY_DRAW_LIMIT);
        }

        private void UpdateTimes()
        {
            int limit = GetDailyLimit();
            if (limit > 0)
            {
                int left = Mathf.Max(0, limit - DataClassHandler<CreditLocalData>.data.drawData.dailyCount);
                m_TxtTimes.text = $"今日剩余抽奖次数:{left}";
            }
            else
            {
                m_TxtTimes.text = "";
            }
        }

        #endregion -UpdateXXX 更新界面事件处理-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickDraw()
        {
            // With no rows there is nothing to draw, and dataList[index] below could not be read.
            if (TDCreditDrawRuleTable.count == 0)
            {
                return;
            }

            int limit = GetDailyLimit();
            // A limit of 0 or less skips this check.
            if (limit > 0 && DataClassHandler<CreditLocalData>.data.drawData.dailyCount >= limit)
            {
                FloatMessage.S.ShowMsg("今日抽奖次数已用完");
                return;
            }

            // GetRandomTarId gives the row's place in the table; GetDrawReward takes the row's id.
            int index = TSingleton<CreditDrawMgr>.S.GetRandomTarId();
            TDCreditDrawRule data = TDCreditDrawRuleTable.dataList[index];
            m_TxtResult.text = $"恭喜抽中:{data.tips}";
            TSingleton<CreditDrawMgr>.S.GetDrawReward(data.id);
            // Reads dailyCount again, so the left count reflects whatever the reward step
            // recorded.
            UpdateTimes();
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            // Back closes the draw and blocks the key for the panels below.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
