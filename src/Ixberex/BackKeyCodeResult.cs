namespace Ixberex
{
    /// <summary>
    /// What a panel did with the back key: NOT_PROCESS leaves it to the panels below,
    /// PROCESS_AND_BLOCK consumed it.
    /// </summary>
    public enum BackKeyCodeResult
    {
        NOT_PROCESS = 0,
        PROCESS_AND_BLOCK = 1,
    }
}
