/*
 * Handle forwards amount to CreditServerMgr as a daily-spin mission submission; param is unused.
 */
namespace Ixberex
{
    public class CreditWheelHandler
    {
        public void Handle(int amount, params object[] param)
        {
            TSingleton<CreditServerMgr>.S.MissionSubmit(CreditDefine.MISSION_DAILY_SPIN, amount, 0, 1);
        }
    }
}
