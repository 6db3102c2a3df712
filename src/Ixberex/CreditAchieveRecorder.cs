/*
 * Binds one achievement config row to the shared task-progress record and answers description,
 * reward points and task type from it. BindConf copies id, server port and goal from the row and,
 * while the achievement is unfinished, creates and registers a progress handler at once.
 */
using SydaTia.Game;

namespace Ixberex
{
    public class CreditAchieveRecorder : CreditTaskRecorder
    {
        private TDCreditAchievement m_Conf;

        public TDCreditAchievement GetConf()
        {
            return m_Conf;
        }

        public override string GetDes()
        {
            return m_Conf.title;
        }

        public override int GetPtNum()
        {
            var info = TSingleton<CreditTaskMgr>.S.GetServerMissionInfo(m_Conf.serverId);
            if (info != null)
            {
                return (int) info.bonus;
            }

            // Without server info, a ptNum at or above zero overrides the config, and the default
            // -1 selects the config value.
            return ptNum < 0 ? m_Conf.ptNum : ptNum;
        }

        public override CreditTaskType GetTaskType()
        {
            return m_Conf.typeId.GetStringEnum<CreditTaskType>();
        }

        public override string GetTaskTypeParam()
        {
            return m_Conf.typeVal;
        }

        public void BindConf(TDCreditAchievement conf)
        {
            m_Conf = conf;
            id = conf.id;
            portId = conf.serverId;
            goal = int.Parse(conf.questGoal);

            if (!completed)
            {
                m_Handler = new CreditTaskHandler();
                m_Handler.RegisterHandler(this);
            }

            SetDataDirty();
        }
    }
}
