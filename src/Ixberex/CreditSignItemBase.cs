/*
 * One day cell of a check-in row. SetView compares its index with signId in the local sign data.
 * Earlier days show as signed. The current day is signable unless today's reward was already
 * taken, and it reports this through OnCreditSignChecked. Later days show as locked. A click
 * submits the sign mission for the next day.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditSignItemBase : MonoBehaviour
    {
        [SerializeField]
        Image m_ImgCheck;
        [SerializeField]
        Button m_BtnSign;
        [SerializeField]
        Text m_TxtPrize;
        [SerializeField]
        Text m_TxtDays;
        [SerializeField]
        Image m_ImgDoSign;
        private int m_Day;//第几天
        private SydaTia.Game.TDCreditSign m_Conf;//签到配置

        private void OnEnable()
        {
            m_BtnSign.onClick.AddListener(OnBtnSignClick);
        }

        private void OnDisable()
        {
            m_BtnSign.onClick.RemoveAllListeners();
        }

        public void SetView(int index)
        {
            m_Day = index + 1;
            // The config is fetched on the first call only and reused by every later SetView.
            if (m_Conf == null)
            {
                m_Conf = SydaTia.Game.TDCreditSignTable.GetData(m_Day);
            }

            // A positive server value overrides the config coin count. Example: server 0 and
            // config 50 shows "+50".
            int key = TSingleton<CreditTaskMgr>.S.GetSignServerValue(m_Conf.serverID) > 0
                ? TSingleton<CreditTaskMgr>.S.GetSignServerValue(m_Conf.serverID)
                : m_Conf.coinsCount;
            // Day 7 shows the chest label instead of an amount.
            m_TxtPrize.text = m_Day == 7 ? "宝箱" : string.Format("+{0}", key);

            if (index < DataClassHandler<CreditLocalData>.data.signData.signId)
            {
                SetSignState(true, false);
            }
            else if (index == DataClassHandler<CreditLocalData>.data.signData.signId)
            {
                
                bool signable = !DataClassHandler<CreditLocalData>.data.signData.isGetDaily();
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditSignChecked, signable, index);
                SetSignState(false, signable);
            }
            else
            {
                SetSignState(false, false);
            }
        }
        /// <summary>
        /// The mission id is the sign prefix followed by signId+1. Example: signId 2 gives prefix
        /// plus "3", which matches m_Day for the current-day cell.
        /// </summary>
        private void OnBtnSignClick()
        {
            //打卡
            TSingleton<CreditServerMgr>.S.MissionSubmit(string.Format("{0}{1}", CreditDefine.MISSION_SIGN, DataClassHandler<CreditLocalData>.data.signData.signId + 1), 0, 0, 1);
            TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_CheckIn(m_Day.ToString());
        }


        private void SetSignState(bool isSigned, bool isSignAble)
        {
            // enabled decides whether clicks register. interactable greys out only signed days, so
            // future days ignore clicks but look normal.
            if (isSignAble)
            {
                m_BtnSign.enabled = true;
            }
            else
            {
                m_BtnSign.enabled = false;
            }
            m_BtnSign.interactable = !isSigned;
            m_ImgCheck.gameObject.SetActive(isSigned);
            m_TxtDays.text = string.Format("{0}天", m_Day);
        }
    }
}
