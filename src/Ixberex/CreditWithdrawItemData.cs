/*
 * One withdraw option: cash amount, points needed, texts, server mission id, and a limit where -1
 * means uncapped.
 */
namespace Ixberex
{
    public class CreditWithdrawItemData : DataDirtyHandler
    {
        public double cash;
        public int needPt;
        public string text;
        public string desc;
        public string missionId;
        public bool close;
        public int limit = -1;
    }
}
