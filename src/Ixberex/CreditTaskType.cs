namespace Ixberex
{
    /// <summary>
    /// What a credit task counts. The names are the Handler strings of the task tables, read
    /// back with GetStringEnum, so they must not be renamed.
    /// </summary>
    public enum CreditTaskType
    {
        None = 0,
        CheckSign,
        CheckAdShow,
        CheckDrawCount,
        CheckPlayTime,
        CheckMaxLvlUp,
    }
}
