// Stand-in for the game server: one mission of data/missions.json (the items of /mission/api/v1/get_info).
namespace ServerStandIn
{
    public class MissionDef
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>"global" (limit completions ever), "daily" (limit per day) or anything else (no count limit).</summary>
        public string LimitType { get; set; }
        public int Limit { get; set; }
        public string BonusType { get; set; }
        public double Bonus { get; set; }
        public double BonusMax { get; set; }
        public double? DailyBonusLimit { get; set; }
        public string CostType { get; set; }
        public double Cost { get; set; }
        public bool SupportMultiply { get; set; }
        public bool SupportClientControl { get; set; }
        public int MaxMultiply { get; set; }
    }
}
