// Stand-in for the game server: data/withdraw.json (exchange rate and withdraw options).
using System.Collections.Generic;

namespace ServerStandIn
{
    public class WithdrawConfig
    {
        /// <summary>Coins per 1 yuan.</summary>
        public int TodayExchangeRate { get; set; }
        public List<WithdrawMission> Missions { get; set; }
    }
}
