/*
 * Shows the work screen. On setup it creates a reward pop for each work entry that is running or
 * finished but unclaimed, sets the pig sprite from whether any work is current, and starts a
 * looping sway. A work-start event adds a pop and hooks the running entry's timer to the countdown
 * text. A work-done event resets the texts and sprite and unhooks that entry's timer, and closing
 * unhooks the timer callback from every entry.
 */
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using DG.Tweening.Core;
using UnityEngine.UI;

namespace Ixberex 
{      
    public class CreditWorkPanel : AbstractPanel
    {
        [SerializeField] private CreditWorkItemPop m_IetmPopPrefab;
        [SerializeField] private Text m_TimerTxt;
        [SerializeField] private GameObject m_StateBarGo;
        [SerializeField] private CreditWorkGroup m_WorkGroup;
        [SerializeField] private Transform m_CoinPos;
        [SerializeField] private Transform m_GameRePos;
        [SerializeField] private Text m_StateTxt;        //空闲中  使命中
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private Image m_PigStateImg;


        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            // A pool is registered with a size equal to the work table's row count.
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("IetmPopPool", m_IetmPopPrefab.gameObject, TDCreditWorkTable.dataList.Count);
            
            for (int i = 0; i < DataClassHandler<CreditWorkData>.data.m_LstWorkData.Count; i++)
            {
                WorkData temp = DataClassHandler<CreditWorkData>.data.m_LstWorkData[i];
                // && binds tighter than ||, so this reads (isEnd && !isReward) || isStart, and a
                // finished, rewarded entry that has not restarted gets no pop.
                if (temp.isEnd && !temp.isReward || temp.isStart)
                {
                    CreateProcessingWorkPrize(temp);
                }
            }
            m_CloseBtn.onClick.AddListener(CloseSelfPanel);
            m_WorkGroup.Init(this);

            // A current index of -1 selects the idle sprite; any other value selects the working
            // sprite.
            if (DataClassHandler<CreditWorkData>.data.m_CurrentWorkDataIndex == -1)
            {
                m_PigStateImg.sprite = FindSprite("pigwork");
            }
            else
            {
                m_PigStateImg.sprite = FindSprite("workingPig");
            }
            // Rotates 5 degrees on z over 1 s and back, and a loop count of -1 keeps it going
            // without end.
            m_PigStateImg.transform.DOLocalRotate(Vector3.forward * 5, 1f).SetLoops(-1, LoopType.Yoyo);
        }

        #endregion -OnUIInit 页面初始化-Start-
        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            this.RegisterEvent(CreditEventID.OnCreditWorkDone, OnCreditWorkDone);
            this.RegisterEvent(CreditEventID.OnCreditWorkStart, OnCreditWorkStart);
        }

        protected override void OnClose()
        {
            base.OnClose();
            for (int i = 0; i < DataClassHandler<CreditWorkData>.data.m_LstWorkData.Count; i++)
            {
                // Each entry's handler holds callbacks, so this panel's UpdateTimeRemain is
                // removed from all of them on close.
                DataClassHandler<CreditWorkData>.data.m_LstWorkData[i].Handler.CancleCallBack(UpdateTimeRemain);
            }
        }

        void OnCreditWorkStart(int key, params object[] param)
        {
            // Returns early when the current index is not a key in the work map.
            if (!DataClassHandler<CreditWorkData>.data.GetWorkItemDatas().ContainsKey(DataClassHandler<CreditWorkData>.data.m_CurrentWorkDataIndex)) return;

            m_PigStateImg.sprite = FindSprite("workingPig");
            WorkData temp = DataClassHandler<CreditWorkData>.data.GetWorkItemDatas()[DataClassHandler<CreditWorkData>.data.m_CurrentWorkDataIndex];
            CreateProcessingWorkPrize(temp);
        }

        void OnCreditWorkDone(int key, params object[] param)
        {
            if (param == null || param.Length == 0)
                return;
            m_TimerTxt.text = "00:00:00";
            m_StateTxt.text = "空闲中";
            m_PigStateImg.sprite = FindSprite("pigwork");
            // param[0] must be a boxed int naming the finished entry's key; only that entry's
            // timer is unhooked.
            int id = (int)param[0];
            DataClassHandler<CreditWorkData>.data.GetWorkItemDatas()[id].Handler.CancleCallBack(UpdateTimeRemain);
        }

        private void CreateProcessingWorkPrize(WorkData temp)
        {
            CreditWorkItemPop item = Instantiate(m_IetmPopPrefab).GetComponent<CreditWorkItemPop>();
            item.Init(this, temp);
            // Game-token rewards go under m_GameRePos and gold under m_CoinPos; any other type
            // leaves the pop at the scene root where Instantiate put it.
            if (temp.Conf.rewardType == (int)WorkRewardType.GameToken)
            {
                item.transform.SetParent(m_GameRePos);
            }
            else if (temp.Conf.rewardType == (int)WorkRewardType.Gold)
            {
                item.transform.SetParent(m_CoinPos);
            }
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            if (temp.isStart)//如果是开始了  展示时间倒计时
            {
                //设置字体颜色
                m_StateTxt.color = m_TimerTxt.color = Color.white;
                // The state line is the work's localized title plus a suffix, and the countdown
                // text is then fed by the entry's timer.
                m_StateTxt.text = $"{TDCreditLanguageTable.Get(temp.Conf.title)}中";
                RegieterTimeRemain(temp);
            }
            else if (DataClassHandler<CreditWorkData>.data.m_CurrentWorkDataIndex == -1)
            {
                // With no current work the texts turn grey and show idle; a finished but unclaimed
                // entry while other work runs leaves the texts unchanged.
                m_StateTxt.color = m_TimerTxt.color = "C0C0C0".HexToColor();
                m_StateTxt.text = "空闲中...";
                m_TimerTxt.text = "00:00:00";
            }
        }

        private void RegieterTimeRemain(WorkData temp)
        {
            temp.Handler.AddCallBack(UpdateTimeRemain);
        }

        private void UpdateTimeRemain(string timestr)
        {
            // Guards against the timer firing after the text object has been destroyed.
            if (m_TimerTxt != null)
            {
                m_TimerTxt.text = timestr;
            }
        }
        #endregion -OnPanelOpen 页面打开-Start-
    }  
}
