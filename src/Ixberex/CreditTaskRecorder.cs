/*
 * Base progress record for a credit task: current counts toward goal, completion sticks once it is
 * reached, and rewarding requires completion. AddCurrent signals a red point while a reward is
 * unclaimed, RequestReward sends the port id for a server claim, and GetReward records the claim
 * and announces verification. Subclasses supply description, points and task type from config.
 */
namespace Ixberex
{
    public class CreditTaskRecorder : DataDirtyHandler
    {
        public int id;
        public int current;
        public int goal;
        public bool completed;
        public bool rewarded;
        public string portId = "";
        /// <summary>
        /// -1 means no override; subclasses fall back to the config points while it is negative.
        /// </summary>
        public int ptNum = -1;

        protected CreditTaskHandler m_Handler;

        public CreditTaskHandler GetHandler()
        {
            return m_Handler;
        }

        public virtual string GetDes()
        {
            return "";
        }

        public virtual int GetPtNum()
        {
            return ptNum;
        }

        public virtual void ResetData()
        {
            rewarded = completed = false;
            current = 0;
            SetDataDirty();
        }

        public virtual float GetCurProgress()
        {
            // Float division: 3 of 5 gives 0.6, and a goal of 0 gives infinity or NaN rather than
            // throwing.
            return current * 1f / goal;
        }

        public virtual void AddCurrent(int val)
        {
            // A zero step leaves the record untouched and not dirty.
            if (val == 0)
            {
                return;
            }

            current += val;
            // completed is never cleared here, so a later negative step keeps it true.
            if (!completed && current >= goal)
            {
                completed = true;
            }

            CheckTaskState();
            SetDataDirty();
        }

        public virtual void Complete()
        {
            current = goal;
            completed = true;
            SetDataDirty();
        }

        public virtual bool GetReward()
        {
            if (!completed)
            {
                return false;
            }

            rewarded = true;
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskRewardVerified);
            SetDataDirty();
            return true;
        }

        public virtual void RequestReward()
        {
            if (!completed)
            {
                return;
            }

            // Sends the port id so a listener can claim the reward; rewarded changes only later,
            // through GetReward.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskRewardGet, portId);
        }

        public virtual void UpdatePt(int pt)
        {
            ptNum = pt;
            SetDataDirty();
        }

        public virtual CreditTaskType GetTaskType()
        {
            return CreditTaskType.None;
        }

        public virtual string GetTaskTypeParam()
        {
            return "";
        }

        public void CheckTaskState()
        {
            if (completed && !rewarded)
            {
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskRedPoint, true);
            }
        }
    }
}
