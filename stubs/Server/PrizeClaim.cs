// Stand-in for the game server: a prize a user reported as claimed (/activity/api/v1/report_claim_prize).
using System;

namespace ServerStandIn
{
    public class PrizeClaim
    {
        public string PrizeId { get; set; }
        public DateTime ClaimedAt { get; set; }
    }
}
