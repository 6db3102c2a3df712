// Stand-in for the game server: one withdraw option of data/withdraw.json.
namespace ServerStandIn
{
    public class WithdrawMission
    {
        public string Id { get; set; }
        /// <summary>Cash amount in yuan; it costs (int)(today_exchange_rate * amount) coins.</summary>
        public double Amount { get; set; }
        /// <summary>Withdrawals allowed per user; 0 or less means no limit.</summary>
        public int Limit { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
