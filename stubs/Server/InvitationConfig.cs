// Stand-in for the game server: data/invitation.json (the coins an invitee gets for entering a code).
namespace ServerStandIn
{
    public class InvitationConfig
    {
        public int InviteAward { get; set; }
    }
}
