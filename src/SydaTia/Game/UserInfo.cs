namespace SydaTia.Game
{
    /// <summary>
    /// Account of the logged-in user, held by UserInfoMgr. No script reads a member of it yet.
    /// </summary>
    public class UserInfo
    {
    }
}
