/*
 * A reward type and whether it is busy, with each setter marking the object dirty;
 * WorkData.StartWork sets the flag and WorkData.GetReward clears it.
 */
namespace Ixberex
{
    /// <summary>
    /// 工作奖励类型
    /// </summary>
    public class WorkPrizeData : DataDirtyHandler
    {
        private int type; //奖励类型
        private bool state; //状态

        public int DType
        {
            get { return type; }
            set
            {
                type = value;
                SetDataDirty();
            }
        }

        public bool DState
        {
            get { return state; }
            set
            {
                state = value;
                SetDataDirty();
            }
        }
    }
}
