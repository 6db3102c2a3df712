/*
 * Loads and auto-saves CreditLocalData; its static dataDirtyRecorder is the one that this data and
 * most of its nested objects report changes to.
 */
using SydaTia.Game;
using Ixberex;

namespace Ixberex
{
    public class CreditLocalInfoMgr : DataClassHandler<CreditLocalData>
    {
        public static EventSystem itemEventSystem = new EventSystem();
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public CreditLocalInfoMgr()
        {
            Load();
            EnableAutoSave();
        }
    }
}
