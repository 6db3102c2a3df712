// Stand-in for the game server: /invitation/api/v1/ get_invitation_records, bind_invitation_code.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    public class InvitationEndpoints
    {
        const int DefaultPageSize = 20;

        readonly ServerState m_State;
        readonly ServerData m_Data;

        public InvitationEndpoints(ServerState state, ServerData data)
        {
            m_State = state;
            m_Data = data;
        }

        public StandInReply GetRecords(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }
            int pageSize = int.TryParse(req.Get("page_size"), out int size) && size > 0 ? size : DefaultPageSize;

            var invitees = m_State.Users.Where(u => u.InviterId == user.Id).OrderBy(u => u.InvitedAt).ThenBy(u => u.Seq).ToList();
            int total = invitees.Count;
            long coinNeed = InviteCoinNeed();
            int valid = invitees.Count(u => u.Coin >= coinNeed);
            long boundCoin = (long)total * m_Data.Invitation.InviteAward;

            var records = new JsonArray();
            if (req.Get("with_detail") == "1")
            {
                for (int i = 0; i < invitees.Count && i < pageSize; i++)
                {
                    UserAccount invitee = invitees[i];
                    records.Add(new JsonObject
                    {
                        ["id"] = i + 1,
                        ["invitee_id"] = invitee.Id,
                        ["invitee_name"] = invitee.Name,
                        ["invitee_avatar"] = invitee.Avatar,
                        ["invited_day"] = ServerState.FormatDay(invitee.InvitedAt),
                        ["invited_at"] = ServerState.FormatTime(invitee.InvitedAt),
                        ["status"] = 1,
                        ["activity_id"] = req.Get("activity_id") ?? "",
                        ["bound_award_type"] = "coin",
                        ["bound_award"] = m_Data.Invitation.InviteAward,
                        ["valid_award_type"] = "coin",
                        ["valid_award"] = 0,
                    });
                }
            }

            var data = new JsonObject
            {
                ["total"] = total,
                ["valid"] = valid,
                ["invalid"] = total - valid,
                ["bound"] = total,
                ["bound_coin"] = CreditJson.Int(boundCoin),
                ["valid_coin"] = 0,
                ["page_index"] = 1,
                ["page_size"] = pageSize,
                ["records"] = records,
            };
            return CreditJson.Ok(data, "total=" + total + " valid=" + valid);
        }

        // An invitee is valid once its coins reach the second number of the remote invite_need
        // ("friends|coins").
        long InviteCoinNeed()
        {
            string[] need = (m_Data.RemoteConf.Find(m_Data.RemoteConf.App, "all", "invite_need") ?? "").Split('|');
            return need.Length > 1 && long.TryParse(need[1], out long coins) ? coins : 0;
        }

        public StandInReply BindCode(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }
            string code = req.Get("code");
            if (string.IsNullOrWhiteSpace(code))
            {
                return CreditJson.MissingParam("code");
            }
            UserAccount inviter = m_State.FindByInvitationCode(code);
            if (inviter == null)
            {
                return CreditJson.Error(CreditJson.CodeUnknownInvitationCode, "邀请码不存在");
            }
            if (inviter == user)
            {
                return CreditJson.Error(CreditJson.CodeError, "不能填写自己的邀请码");
            }
            if (user.InviterId.Length > 0)
            {
                return CreditJson.Error(CreditJson.CodeAlreadyInvited, "已经填写过邀请码");
            }

            int award = m_Data.Invitation.InviteAward;
            user.InviterId = inviter.Id;
            user.InvitedAt = DateTime.Now;
            user.Coin += award;

            var data = new JsonObject
            {
                ["award_type"] = "coin",
                ["award"] = award,
                ["current_coin"] = CreditJson.Int(user.Coin),
                ["current_cash"] = user.Cash,
                ["user"] = CreditJson.User(user, null),
            };
            return CreditJson.Ok(data, "invited by " + inviter.Id + " +" + award + " coin=" + user.Coin);
        }
    }
}
