/*
 * Loads and auto-saves the jackpot data and, while it lives, forwards the first argument of each
 * OnCreditTaskTrigger event, as a string, to that data's task progress.
 */
using SydaTia.Game;
using Ixberex;

namespace Ixberex
{
    public class CreditJPInfoMgr : DataClassHandler<CreditJackpotData>
    {
        public static EventSystem itemEventSystem = new EventSystem();
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public CreditJPInfoMgr()
        {
            Load();
            EnableAutoSave();
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditTaskTrigger, OnCreditTaskTrigger);
        }

        private void OnCreditTaskTrigger(int key, params object[] args)
        {
            // Events sent with no arguments are ignored.
            if (args != null && args.Length > 0)
            {
                data.AddTaskProgress(args[0].ToString());
            }
        }
    }
}
