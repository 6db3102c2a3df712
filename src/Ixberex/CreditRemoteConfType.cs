namespace Ixberex
{
    /// <summary>
    /// Remote config keys named in events. The name is sent as the event argument and read back
    /// with GetStringEnum.
    /// </summary>
    public enum CreditRemoteConfType
    {
        Withdraw,
    }
}
