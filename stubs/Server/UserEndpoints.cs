// Stand-in for the game server: /app_login/api/v1/ register, register_by_sns, bind, user_info, user_ranking.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace ServerStandIn
{
    public class UserEndpoints
    {
        readonly ServerState m_State;
        readonly int m_Port;

        public UserEndpoints(ServerState state, int port)
        {
            m_State = state;
            m_Port = port;
        }

        public StandInReply Register(StandInRequest req)
        {
            UserAccount user = m_State.CreateUser(req.Get("device_id"), DateTime.Now);
            return CreditJson.Ok(CreditJson.User(user, true), "new user " + user.Id + " " + user.Name + " code " + user.InvitationCode);
        }

        public StandInReply RegisterBySns(StandInRequest req)
        {
            StandInReply refused = ReadWechatBind(req, out string openId);
            if (refused != null)
            {
                return refused;
            }

            UserAccount known = m_State.FindByOpenId(openId);
            if (known != null)
            {
                return CreditJson.Ok(CreditJson.User(known, false), "wechat login user " + known.Id + " " + known.Name);
            }

            UserAccount user = m_State.CreateUser(req.Get("device_id"), DateTime.Now);
            BindWechat(user, openId, req.Get("app_id"));
            return CreditJson.Ok(CreditJson.User(user, true), "new wechat user " + user.Id + " " + user.Name + " code " + user.InvitationCode);
        }

        public StandInReply Bind(StandInRequest req)
        {
            UserAccount user = m_State.FindUser(req.Get("user_id"));
            if (user == null)
            {
                return CreditJson.UnknownUser(req.Get("user_id"));
            }
            StandInReply refused = ReadWechatBind(req, out string openId);
            if (refused != null)
            {
                return refused;
            }

            UserAccount owner = m_State.FindByOpenId(openId);
            if (owner != null && owner != user)
            {
                return CreditJson.Error(CreditJson.CodeError, "该微信已绑定其他账号");
            }
            if (owner == null && user.WechatOpenId.Length > 0)
            {
                return CreditJson.Error(CreditJson.CodeError, "该账号已绑定其他微信");
            }
            if (owner == null)
            {
                BindWechat(user, openId, req.Get("app_id"));
            }
            return CreditJson.Ok(CreditJson.User(user, false), "bound user " + user.Id + " to " + openId);
        }

        public StandInReply UserInfo(StandInRequest req)
        {
            string userId = req.Get("user_id");
            if (string.IsNullOrEmpty(userId))
            {
                return CreditJson.MissingParam("user_id");
            }
            UserAccount user = m_State.FindUser(userId);
            if (user == null)
            {
                return CreditJson.UnknownUser(userId);
            }
            return CreditJson.Ok(CreditJson.User(user, false), "user " + user.Id + " coin=" + user.Coin);
        }

        public StandInReply Ranking(StandInRequest req)
        {
            if (!int.TryParse(req.Get("count"), out int count) || count <= 0)
            {
                return CreditJson.Error(CreditJson.CodeError, "参数错误: count");
            }
            string condition = req.Get("condition");
            if (string.IsNullOrEmpty(condition))
            {
                condition = "coin";
            }
            if (condition != "coin" && condition != "cash")
            {
                return CreditJson.Error(CreditJson.CodeError, "参数错误: condition " + condition);
            }
            bool needSns = req.Get("ensure_sns") == "1";

            var rows = m_State.Users
                .Where(u => !needSns || u.WechatOpenId.Length > 0)
                .OrderByDescending(u => condition == "coin" ? u.Coin : u.Cash)
                .ThenBy(u => u.Seq)
                .Take(count)
                .ToList();

            var list = new JsonArray();
            foreach (UserAccount u in rows)
            {
                list.Add(new JsonObject
                {
                    ["id"] = u.Id,
                    ["name"] = u.Name,
                    ["avatar"] = u.Avatar,
                    ["coin"] = CreditJson.Int(u.Coin),
                    ["cash"] = u.Cash,
                });
            }
            return CreditJson.Ok(list, rows.Count + " users by " + condition);
        }

        StandInReply ReadWechatBind(StandInRequest req, out string openId)
        {
            openId = null;
            if (req.Get("bind_type") != "wechat")
            {
                return CreditJson.Error(CreditJson.CodeError, "不支持的绑定类型: " + req.Get("bind_type"));
            }
            string code = req.Get("bind_code");
            if (string.IsNullOrEmpty(code))
            {
                return CreditJson.MissingParam("bind_code");
            }
            openId = OpenIdFromCode(code);
            return null;
        }

        void BindWechat(UserAccount user, string openId, string appId)
        {
            user.WechatOpenId = openId;
            user.WechatAppId = appId ?? "";
            user.WechatBoundAt = ServerState.FormatTime(DateTime.Now);
            user.Name = "微信用户" + user.Id;
            user.Avatar = "http://127.0.0.1:" + m_Port + "/avatar/" + user.Id + ".png";
        }

        /// <summary>The same WeChat auth code always stands for the same WeChat account.</summary>
        static string OpenIdFromCode(string code)
        {
            string hex = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes("wechat:" + code)));
            return "o" + hex.Substring(0, 27);
        }
    }
}
