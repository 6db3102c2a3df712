// Stand-in for the game server: one completed mission (a /mission/api/v1/submit that paid).
using System;

namespace ServerStandIn
{
    public class MissionRecord
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        /// <summary>The id exactly as the client sent it (may be staged, "stage2_daily_dropcoin").</summary>
        public string MissionId { get; set; }
        /// <summary>The id of the listed mission it counted against.</summary>
        public string DefId { get; set; }
        public string BonusType { get; set; }
        public long Bonus { get; set; }
        public int Multiply { get; set; } = 1;
        public string CostType { get; set; }
        public long Cost { get; set; }
        public DateTime ExecutedAt { get; set; }
        public string MultiplyAt { get; set; } = "";
    }
}
