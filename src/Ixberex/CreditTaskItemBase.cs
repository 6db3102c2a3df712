/*
 * Shows one task's points, title, progress bar and claim button, all taken from a
 * CreditTaskRecorder. The three-argument UpdateItem stores the recorder. The two-argument form
 * redraws with the stored recorder and does nothing until one is stored. Clicking the finish
 * button asks the recorder for its reward.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace Ixberex
{
    public class CreditTaskItemBase : MonoBehaviour
    {
        [SerializeField]
        Button m_BtnBg;
        [SerializeField]
        Text m_TxtPt;
        [SerializeField]
        Text m_TxtTitle;
        [SerializeField]
        Button m_BtnUnfinish;
        [SerializeField]
        Button m_BtnFinish;
        [SerializeField]
        Text m_TxtBtnFinish;
        [SerializeField]
        Text m_TxtProgress;
        [SerializeField]
        Image m_ImgProgressFill;

        private CreditTaskRecorder m_Recorder;

        public void UpdateItem(AbstractPanel panel, CreditTaskRecorder recorder, int index)
        {
            m_Recorder = recorder;
            SetItemInfo(panel, recorder, index);
        }

        public void UpdateItem(AbstractPanel panel, int index)
        {
            if (m_Recorder == null)
                return;
            SetItemInfo(panel, m_Recorder, index);
        }

        private void SetItemInfo(AbstractPanel panel, CreditTaskRecorder recorder, int index)
        {
            m_TxtPt.text = recorder.GetPtNum().ToString();
            // The goal is passed as the format argument to the localized description.
            m_TxtTitle.text = SydaTia.Game.TDCreditLanguageTable.GetFormat(recorder.GetDes(), recorder.goal);
            // A completed task shows a full bar and goal/goal. The button reads claimed or claim,
            // and it and the background become non-interactable once the reward is taken.
            if (recorder.completed)
            {
                m_TxtBtnFinish.text = recorder.rewarded ? "已领取" : "领取";
                m_ImgProgressFill.fillAmount = 1;
                m_TxtProgress.text = string.Format("{0}/{1}", recorder.goal, recorder.goal);
                m_BtnFinish.interactable = !recorder.rewarded;
                m_BtnFinish.gameObject.SetActive(true);
                m_BtnUnfinish.gameObject.SetActive(false);
                m_BtnBg.interactable = !recorder.rewarded;
            }
            else
            {
                m_TxtBtnFinish.text = "未完成";
                // Example: current 3 and goal 5 give 0.6. A current value above the goal is capped
                // at 1.
                m_ImgProgressFill.fillAmount = Mathf.Clamp01(recorder.current * 1f / recorder.goal);
				m_TxtProgress.text = string.Format("{0}/{1}", recorder.current, recorder.goal);
                m_BtnUnfinish.gameObject.SetActive(true);
                m_BtnFinish.gameObject.SetActive(false);
                m_BtnBg.interactable = true;
            }
        }

        private void OnEnable()
        {
            // Adding on enable and clearing on disable keeps the listener from being added twice.
            m_BtnFinish.onClick.AddListener(OnClickFinish);
        }

        private void OnDisable()
        {
            m_BtnFinish.onClick.RemoveAllListeners();
        }

        private void OnDestroy()
        {
            m_Recorder = null;
        }

        private void OnClickFinish()
        {
            if (m_Recorder == null)
                return;
            m_Recorder.RequestReward();
        }
    }
}
