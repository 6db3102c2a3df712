// Stand-in for the game server: one withdrawal request of a user.
namespace ServerStandIn
{
    public class WithdrawRecord
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string MissionId { get; set; }
        public double Amount { get; set; }
        public long Coin { get; set; }
        public string PayRemark { get; set; } = "";
        public string RequestedDay { get; set; } = "";
        public string WithdrawChannel { get; set; } = "";
        /// <summary>0 = requested (the stand-in never pays out).</summary>
        public int Status { get; set; }
    }
}
