using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One jackpot task row of CreditJackpotPanel: the task's name, its progress and a button that
    /// submits its mission once the task is complete. The video task's button plays a rewarded
    /// ad first, and stays on until the day's video chances are used.
    /// </summary>
    public class CreditJPTaskItemBase : MonoBehaviour
    {
        [SerializeField]
        Text m_TxtTitle;
        [SerializeField]
        Text m_TxtProgress;
        [SerializeField]
        Button m_BtnFinish;

        private TDCreditJPTask m_Conf;

        public void UpdateItem(TDCreditJPTask conf)
        {
            m_Conf = conf;
            CreditJPTaskData task = DataClassHandler<CreditJackpotData>.data.GetCreditJPTaskDatas()[conf.id];
            int goal = int.Parse(conf.questGoal);
            m_TxtTitle.text = task.des;
            m_TxtProgress.text = string.Format("{0}/{1}", Mathf.Min(task.current, goal), goal);
            m_BtnFinish.interactable = IsVideoTask() ? task.current < goal : task.current >= goal;
        }

        private bool IsVideoTask()
        {
            return m_Conf.serverId == CreditDefine.MISSION_JACKPOT_VIDEO_CHANCE;
        }

        private void OnEnable()
        {
            m_BtnFinish.onClick.AddListener(OnClickFinish);
        }

        private void OnDisable()
        {
            m_BtnFinish.onClick.RemoveAllListeners();
        }

        private void OnClickFinish()
        {
            if (m_Conf == null)
                return;
            if (IsVideoTask())
            {
                GameExtensions.PlayAd("JackpotTaskVideo", click => TSingleton<CreditServerMgr>.S.MissionSubmit(m_Conf.serverId));
            }
            else
            {
                TSingleton<CreditServerMgr>.S.MissionSubmit(m_Conf.serverId);
            }
        }
    }
}
