// Stand-in for the game server: /mission/api/v1/ get_info, submit, multiply.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    public class MissionEndpoints
    {
        const string MsgGlobalCount = "这个任务奖励已经领取过啦";
        const string MsgSigned = "今天已经签过到啦,请勿重复签到";
        const string MsgDailyCount = "当前奖励超出每日领取次数上限";
        const string MsgBonusMax = "超出限额";

        readonly ServerState m_State;
        readonly ServerData m_Data;

        public MissionEndpoints(ServerState state, ServerData data)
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
            var list = new JsonArray();
            foreach (MissionDef mission in m_Data.Missions)
            {
                list.Add(CreditJson.Mission(mission));
            }
            return CreditJson.Ok(list, m_Data.Missions.Count + " missions");
        }

        public StandInReply Submit(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }
            string missionId = req.Get("mission_id");
            if (string.IsNullOrEmpty(missionId))
            {
                return CreditJson.MissingParam("mission_id");
            }
            MissionDef mission = m_Data.FindMission(missionId);
            if (mission == null)
            {
                return CreditJson.Error(CreditJson.CodeError, "任务不存在: " + missionId);
            }

            DateTime now = DateTime.Now;
            bool isGlobal = mission.LimitType == "global";
            bool isDaily = mission.LimitType == "daily";
            bool limited = (isGlobal || isDaily) && mission.Limit > 0;
            int used = user.MissionRecords.Count(r => r.DefId == mission.Id && (isGlobal || r.ExecutedAt.Date == now.Date));
            if (limited && used >= mission.Limit)
            {
                if (isGlobal)
                {
                    return CreditJson.Error(CreditJson.CodeMissionGlobalCount, missionId.Contains("sign") ? MsgSigned : MsgGlobalCount);
                }
                return CreditJson.Error(CreditJson.CodeMissionDailyCount, MsgDailyCount);
            }

            long bonus;
            if (mission.SupportClientControl)
            {
                if (!long.TryParse(req.Get("bonus"), out bonus) || bonus < 0)
                {
                    return CreditJson.Error(CreditJson.CodeError, "参数错误: bonus " + req.Get("bonus"));
                }
                if (mission.BonusMax > 0 && bonus > mission.BonusMax)
                {
                    return CreditJson.Error(CreditJson.CodeMissionBonusMax, MsgBonusMax);
                }
            }
            else
            {
                bonus = (long)mission.Bonus;
            }

            long cost = (long)mission.Cost;
            if (cost > 0 && user.Coin < cost)
            {
                return CreditJson.Error(CreditJson.CodeNotEnoughCoins, "金币不足");
            }

            var record = new MissionRecord
            {
                Id = m_State.NextRecordId(),
                UserId = user.Id,
                MissionId = missionId,
                DefId = mission.Id,
                BonusType = string.IsNullOrEmpty(mission.BonusType) ? "coin" : mission.BonusType,
                Bonus = bonus,
                Multiply = 1,
                CostType = string.IsNullOrEmpty(mission.CostType) ? "coin" : mission.CostType,
                Cost = cost,
                ExecutedAt = now,
            };
            user.MissionRecords.Add(record);
            user.Coin += bonus - cost;
            int rest = limited ? mission.Limit - used - 1 : -1;

            var data = new JsonObject
            {
                ["record"] = CreditJson.Record(record),
                ["coin_delta"] = CreditJson.Int(bonus - cost),
                ["cash_delta"] = 0,
                ["current_coin"] = CreditJson.Int(user.Coin),
                ["current_cash"] = user.Cash,
                ["rest_count"] = rest,
            };
            return CreditJson.Ok(data, "+" + (bonus - cost) + " coin=" + user.Coin + " rest=" + rest + " record=" + record.Id);
        }

        public StandInReply Multiply(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }
            string missionId = req.Get("mission_id");
            string recordId = req.Get("record_id");
            if (string.IsNullOrEmpty(missionId) || string.IsNullOrEmpty(recordId))
            {
                return CreditJson.MissingParam(string.IsNullOrEmpty(missionId) ? "mission_id" : "record_id");
            }
            if (!int.TryParse(req.Get("multiple"), out int multiple))
            {
                return CreditJson.Error(CreditJson.CodeError, "参数错误: multiple " + req.Get("multiple"));
            }

            MissionRecord record = user.MissionRecords.FirstOrDefault(r => r.Id == recordId && r.MissionId == missionId);
            MissionDef mission = record == null ? null : m_Data.FindMission(record.DefId);
            if (mission == null)
            {
                return CreditJson.Error(CreditJson.CodeError, "翻倍记录不存在: " + recordId);
            }
            if (!mission.SupportMultiply)
            {
                return CreditJson.Error(CreditJson.CodeMultiplyRefused, "奖励不支持翻倍");
            }
            if (record.Multiply > 1)
            {
                return CreditJson.Error(CreditJson.CodeMultiplyRefused, "已经翻倍过了");
            }
            if (multiple < 2 || (mission.MaxMultiply > 0 && multiple > mission.MaxMultiply))
            {
                return CreditJson.Error(CreditJson.CodeMultiplyRefused, "翻倍倍数异常");
            }
            if (record.Bonus <= 0)
            {
                return CreditJson.Error(CreditJson.CodeMultiplyRefused, "奖励为0,不可翻倍");
            }

            long extra = record.Bonus * (multiple - 1);
            user.Coin += extra;
            record.Multiply = multiple;
            record.MultiplyAt = ServerState.FormatTime(DateTime.Now);

            var data = new JsonObject
            {
                ["record"] = CreditJson.Record(record),
                ["coin_delta"] = CreditJson.Int(extra),
                ["cash_delta"] = 0,
                ["current_coin"] = CreditJson.Int(user.Coin),
                ["current_cash"] = user.Cash,
            };
            return CreditJson.Ok(data, "x" + multiple + " +" + extra + " coin=" + user.Coin + " record=" + record.Id);
        }
    }
}
