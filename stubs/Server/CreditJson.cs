// Stand-in for the game server: the credit envelope {"code","msg","data"} and the shapes inside it.
// Only members the client declares are written; ints are integer literals, money may have decimals.
using System;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    /// <summary>
    /// Builds the JSON reply bodies: Ok adds a data member, OkWithoutData and Error carry only code
    /// and msg. The shape builders copy model fields under snake_case keys; coin, bonus and cost
    /// counts go through Int, which clamps a long into int32 before writing, so 3000000000 becomes
    /// 2147483647.
    /// </summary>
    public static class CreditJson
    {
        public const int CodeOk = 0;
        public const int CodeError = 1;
        public const int CodeBadSign = 3;
        public const int CodeMissionGlobalCount = 1002;
        public const int CodeMissionDailyCount = 1003;
        public const int CodeMissionBonusMax = 1007;
        public const int CodeMultiplyRefused = 1102;
        public const int CodeNotEnoughCoins = 1201;
        public const int CodeUnknownInvitationCode = 1302;
        public const int CodeAlreadyInvited = 1303;

        public static StandInReply Ok(JsonNode data, string summary)
        {
            var body = new JsonObject
            {
                ["code"] = CodeOk,
                ["msg"] = "ok",
                ["data"] = data,
            };
            return StandInReply.Json(body, CodeOk, summary);
        }

        /// <summary>Success without a data member (the report endpoints declare only code and msg).</summary>
        public static StandInReply OkWithoutData(string summary)
        {
            var body = new JsonObject
            {
                ["code"] = CodeOk,
                ["msg"] = "ok",
            };
            return StandInReply.Json(body, CodeOk, summary);
        }

        /// <summary>An app-level error: HTTP 200, a non-zero code and a message; no data member.</summary>
        public static StandInReply Error(int code, string msg)
        {
            var body = new JsonObject
            {
                ["code"] = code,
                ["msg"] = msg ?? "",
            };
            return StandInReply.Json(body, code, msg ?? "");
        }

        public static StandInReply MissingParam(string name)
        {
            return Error(CodeError, "参数错误: 缺少 " + name);
        }

        public static StandInReply UnknownUser(string userId)
        {
            return Error(CodeError, "用户不存在: " + userId);
        }

        /// <summary>A JSON integer literal clamped to the int32 range the client's int fields need.</summary>
        public static JsonNode Int(long value)
        {
            return JsonValue.Create((int)Math.Clamp(value, int.MinValue, int.MaxValue));
        }

        /// <summary>UserData; with isNew null the is_new member is left out (the invitation answer's user).</summary>
        public static JsonObject User(UserAccount user, bool? isNew)
        {
            var node = new JsonObject
            {
                ["id"] = user.Id,
                ["name"] = user.Name,
                ["avatar"] = user.Avatar,
                ["device_id"] = user.DeviceId,
                ["wechat_openid"] = user.WechatOpenId,
                ["wechat_appid"] = user.WechatAppId,
                ["wechat_bound_at"] = user.WechatBoundAt,
                ["coin"] = Int(user.Coin),
                ["cash"] = user.Cash,
                ["has_withdrawn"] = user.HasWithdrawn,
                ["installed_at"] = user.InstalledAt,
                ["inviter_id"] = user.InviterId,
                ["invitation_code"] = user.InvitationCode,
            };
            if (isNew.HasValue)
            {
                node["is_new"] = isNew.Value;
            }
            return node;
        }

        public static JsonObject Mission(MissionDef mission)
        {
            return new JsonObject
            {
                ["id"] = mission.Id,
                ["name"] = mission.Name ?? "",
                ["limit_type"] = mission.LimitType ?? "",
                ["limit"] = mission.Limit,
                ["bonus_type"] = mission.BonusType ?? "",
                ["bonus"] = mission.Bonus,
                ["bonus_max"] = mission.BonusMax,
                ["daily_bonus_limit"] = mission.DailyBonusLimit.HasValue ? JsonValue.Create(mission.DailyBonusLimit.Value) : null,
                ["cost_type"] = mission.CostType ?? "",
                ["cost"] = mission.Cost,
                ["support_multiply"] = mission.SupportMultiply,
                ["support_client_control"] = mission.SupportClientControl,
                ["max_multiply"] = mission.MaxMultiply,
            };
        }

        public static JsonObject Record(MissionRecord record)
        {
            return new JsonObject
            {
                ["id"] = record.Id,
                ["user_id"] = record.UserId,
                ["mission_id"] = record.MissionId,
                ["bonus_type"] = record.BonusType,
                ["bonus"] = Int(record.Bonus),
                ["multiply"] = record.Multiply,
                ["cost_type"] = record.CostType,
                ["cost"] = Int(record.Cost),
                ["executed_at"] = ServerState.FormatTime(record.ExecutedAt),
                ["multiply_at"] = record.MultiplyAt,
            };
        }

        public static JsonObject Withdrawal(WithdrawRecord record)
        {
            return new JsonObject
            {
                ["id"] = record.Id,
                ["user_id"] = record.UserId,
                ["amount"] = record.Amount,
                ["coin"] = Int(record.Coin),
                ["pay_remark"] = record.PayRemark,
                ["requested_day"] = record.RequestedDay,
                ["withdraw_channel"] = record.WithdrawChannel,
                ["status"] = record.Status,
            };
        }

        public static JsonObject WithdrawOption(WithdrawMission mission)
        {
            return new JsonObject
            {
                ["id"] = mission.Id,
                ["amount"] = mission.Amount,
                ["limit"] = mission.Limit,
                ["text"] = mission.Text ?? "",
                ["description"] = mission.Description ?? "",
            };
        }
    }
}
