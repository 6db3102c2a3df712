// Stand-in for the game server: /activity/api/v1/report_claim_prize.
using System;

namespace ServerStandIn
{
    /// <summary>
    /// Appends every claim of a known user, repeats included; an unknown user or an empty prize id
    /// gets an error reply instead.
    /// </summary>
    public class ActivityEndpoints
    {
        readonly ServerState m_State;

        public ActivityEndpoints(ServerState state)
        {
            m_State = state;
        }

        public StandInReply ReportClaimPrize(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }
            string prizeId = req.Get("prize_id");
            if (string.IsNullOrEmpty(prizeId))
            {
                return CreditJson.MissingParam("prize_id");
            }
            user.PrizeClaims.Add(new PrizeClaim { PrizeId = prizeId, ClaimedAt = DateTime.Now });
            return CreditJson.OkWithoutData("user " + user.Id + " claims " + prizeId + " (" + user.PrizeClaims.Count + " claims)");
        }
    }
}
