// Stand-in for the game server: /withdraw/api/v1/ get_info, request_withdraw.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    public class WithdrawEndpoints
    {
        readonly ServerState m_State;
        readonly ServerData m_Data;

        public WithdrawEndpoints(ServerState state, ServerData data)
        {
            m_State = state;
            m_Data = data;
        }

        public StandInReply GetInfo(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }

            var records = new JsonArray();
            foreach (WithdrawRecord record in user.Withdrawals)
            {
                records.Add(CreditJson.Withdrawal(record));
            }
            var missions = new JsonArray();
            foreach (WithdrawMission mission in m_Data.Withdraw.Missions)
            {
                missions.Add(CreditJson.WithdrawOption(mission));
            }
            var data = new JsonObject
            {
                ["records"] = records,
                ["missions"] = missions,
                ["today_exchange_rate"] = m_Data.Withdraw.TodayExchangeRate,
            };
            return CreditJson.Ok(data, user.Withdrawals.Count + " records, " + missions.Count + " options, rate " + m_Data.Withdraw.TodayExchangeRate);
        }

        public StandInReply Request(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }
            string missionId = req.Get("mission_id");
            WithdrawMission mission = string.IsNullOrEmpty(missionId) ? null : m_Data.FindWithdrawMission(missionId);
            if (mission == null)
            {
                return CreditJson.Error(CreditJson.CodeError, "提现任务不存在: " + missionId);
            }
            if (string.IsNullOrWhiteSpace(req.Get("real_name")) || string.IsNullOrWhiteSpace(req.Get("id_card")))
            {
                return CreditJson.Error(CreditJson.CodeError, "请填写真实姓名和身份证号");
            }
            if (mission.Limit > 0 && user.Withdrawals.Count(w => w.MissionId == mission.Id) >= mission.Limit)
            {
                return CreditJson.Error(CreditJson.CodeError, "已达提现次数上限");
            }
            // Same formula as the client's needPt.
            long needCoins = (int)(m_Data.Withdraw.TodayExchangeRate * mission.Amount);
            if (user.Coin < needCoins)
            {
                return CreditJson.Error(CreditJson.CodeNotEnoughCoins, "金币不足");
            }

            DateTime now = DateTime.Now;
            var record = new WithdrawRecord
            {
                Id = m_State.NextWithdrawId(),
                UserId = user.Id,
                MissionId = mission.Id,
                Amount = mission.Amount,
                Coin = needCoins,
                PayRemark = req.Get("pay_remark") ?? "",
                RequestedDay = ServerState.FormatDay(now),
                WithdrawChannel = "wechat",
                Status = 0,
            };
            user.Withdrawals.Add(record);
            user.Coin -= needCoins;
            user.HasWithdrawn = true;

            var data = new JsonObject
            {
                ["coin_delta"] = CreditJson.Int(-needCoins),
                ["cash_delta"] = 0,
                ["current_coin"] = CreditJson.Int(user.Coin),
                ["current_cash"] = user.Cash,
            };
            return CreditJson.Ok(data, mission.Amount + " yuan -" + needCoins + " coin=" + user.Coin + " record=" + record.Id);
        }
    }
}
