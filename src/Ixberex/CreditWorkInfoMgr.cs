/*
 * Loads and auto-saves CreditWorkData; its static dataDirtyRecorder is the one that data and its
 * work and prize entries report to.
 */
namespace Ixberex
{
    public class CreditWorkInfoMgr : DataClassHandler<CreditWorkData>
    {
        public static EventSystem itemEventSystem = new EventSystem();
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public CreditWorkInfoMgr()
        {
            Load();
            EnableAutoSave();
        }
    }
}
