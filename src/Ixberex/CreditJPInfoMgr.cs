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
        }
    }
}
