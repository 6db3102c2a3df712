namespace Ixberex
{
    /// <summary>
    /// Account kinds WeShareMgr.Login can sign in with.
    /// </summary>
    public enum LoginType
    {
        Wechat = 1,
    }
}
