namespace Ixberex
{
    public class CreditWheelHandler
    {
        public void Handle(int amount, params object[] param)
        {
            TSingleton<CreditServerMgr>.S.MissionSubmit("daily_roulette", amount, 0, 1);
        }
    }
}
