/*
 * Binds one daily-task config row to the shared progress record. Reward points come from the
 * server entry for the staged mission id, else from a ptNum override, else from the config.
 * BindConf picks a play-time handler for CheckPlayTime tasks but leaves its registration to
 * CreditDailyTaskData.StartTasks.
 */
using SydaTia.Game;

namespace Ixberex
{
    public class CreditDailyTaskRecorder : CreditTaskRecorder
    {
        private TDCreditTask m_Conf;

        public TDCreditTask GetConf()
        {
            return m_Conf;
        }

        public override string GetDes()
        {
            return m_Conf.title;
        }

        public override int GetPtNum()
        {
            var stageId = CreditUtils.GetStagedMissionId(m_Conf.serverId);
            var info = TSingleton<CreditTaskMgr>.S.GetServerMissionInfo(stageId);
            if (info != null)
            {
                return (int)info.bonus;
            }

            return ptNum < 0 ? m_Conf.ptNum : ptNum;
        }

        public override CreditTaskType GetTaskType()
        {
            return m_Conf.handler.GetStringEnum<CreditTaskType>();
        }

        public void BindConf(TDCreditTask conf)
        {
            m_Conf = conf;
            id = conf.id;
            portId = conf.serverId;
            // int.Parse throws FormatException if questGoal is not a whole number.
            goal = int.Parse(conf.questGoal);
            if (!completed)
            {
                m_Handler = GetTaskType() == CreditTaskType.CheckPlayTime ? new CreditTaskHandler_CheckPlayTime() : new CreditTaskHandler();
            }
            SetDataDirty();
        }
    }
}
