namespace Ixberex
{
    /// <summary>
    /// Today's hits of one draw-rule row (by its index in TDCreditDrawRuleTable).
    /// </summary>
    public class CreditDrawRecord
    {
        public int index;
        public int count;
        public bool limited;
    }
}
