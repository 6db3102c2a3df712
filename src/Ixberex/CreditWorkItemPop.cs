/*
 * A floating reward bubble for one work entry that bobs up and down until claimed. Init fills in
 * the prize text, background and icon from the work data and listens for the panel's work-done
 * event to refresh the background. Clicking tries to claim the reward and destroys the bubble when
 * that succeeds.
 */
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditWorkItemPop : MonoBehaviour
    {
        [SerializeField]
        private Button m_GetButton;
        [SerializeField]
        private Image m_WorkPrizeBg;
        [SerializeField]
        private Text m_PrizeTxt;
        [SerializeField]
        private Image m_PrizeIcon;
        [SerializeField]
        private Image m_CoinIcon;
        [SerializeField]
        private Image m_GameTokenIcon;
        private WorkData m_Data;
        private AbstractPanel m_Panel;
        private Tweener m_Tweener;

        private void Awake()
        {
            m_GetButton.onClick.AddListener(OnGetButtonClick);

        }

        private void OnGetButtonClick()
        {
            if (m_Data == null)
            {
                return;
            }

            // On success the endless tween is killed before the object is destroyed; on failure a
            // hint appears only while the work is unfinished.
            if (m_Data.GetReward())
            {
                if (m_Tweener != null)
                {
                    m_Tweener.Kill();
                    m_Tweener = null;
                }

                Destroy(this.gameObject);
            }
            else
            {
                if (!m_Data.isEnd)
                {
                    TSingleton<FloatMessage>.S.ShowMsg("还没干完别着急哇");
                }
            }
        }

        public void Init(AbstractPanel panel, WorkData data)
        {
            m_Panel = panel;

            panel.RegisterEvent(CreditEventID.OnCreditWorkDone, OnCreditWorkDone);

            m_Data = data;

            m_PrizeTxt.text = data.Conf.rewardType == (int)WorkRewardType.GameToken ?
                SydaTia.Game.BigIntToShortHelper.BigToShortString(TSingleton<SydaTia.Game.MergeMgr>.S.curProfit * data.PtNum) :
                data.PtNum.ToString();
            // The background uses statecan once isEnd is true and stategrey before that.
            m_WorkPrizeBg.sprite = data.isEnd ? panel.FindSprite("statecan") : panel.FindSprite("stategrey");

            if (data.Conf.rewardType == (int)WorkRewardType.GameToken)
            {
                m_GameTokenIcon.gameObject.SetActive(true);
                m_CoinIcon.gameObject.SetActive(false);
            }
            else
            {
                m_CoinIcon.gameObject.SetActive(true);
                m_GameTokenIcon.gameObject.SetActive(false);
            }

            // A loop count of -1 repeats forever, moving to local y 12 over 1.5 s and back; the
            // tweener is kept so the click handler can kill it.
            m_Tweener = transform.DOLocalMoveY(12, 1.5f).SetLoops(-1, LoopType.Yoyo);
        }

        private void OnCreditWorkDone(int key, params object[] param)
        {
            if (param == null || param.Length == 0)
            {
                return;
            }

            var id = (int)param[0];
            // Unity reports a destroyed Image as null, so this skips the update once the bubble is
            // gone; the panel subscription is not removed in this class.
            if (id == m_Data.id && m_WorkPrizeBg != null)
            {
                m_WorkPrizeBg.sprite = m_Data.isEnd ? m_Panel.FindSprite("statecan") : m_Panel.FindSprite("stategrey");
            }

        }


    }
}
