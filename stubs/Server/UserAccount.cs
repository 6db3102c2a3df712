// Stand-in for the game server: one user kept in memory.
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
    public class UserAccount
    {
        public string Id { get; set; }
        public int Seq { get; set; }
        public string Name { get; set; } = "";
        public string Avatar { get; set; } = "";
        public string DeviceId { get; set; } = "";
        public string WechatOpenId { get; set; } = "";
        public string WechatAppId { get; set; } = "";
        public string WechatBoundAt { get; set; } = "";
        public long Coin { get; set; }
        public double Cash { get; set; }
        public bool HasWithdrawn { get; set; }
        public string InstalledAt { get; set; } = "";
        public string InviterId { get; set; } = "";
        public DateTime InvitedAt { get; set; }
        public string InvitationCode { get; set; } = "";

        public List<MissionRecord> MissionRecords { get; } = new List<MissionRecord>();
        public List<WithdrawRecord> Withdrawals { get; } = new List<WithdrawRecord>();
        public List<PrizeClaim> PrizeClaims { get; } = new List<PrizeClaim>();
    }
}
