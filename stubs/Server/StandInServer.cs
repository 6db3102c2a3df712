// Stand-in for the game server and the remote-config server: the HTTP listener on 127.0.0.1.
// Tests run it in-process: new StandInServer().Start(port, signKey, dataDir) ... Stop().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;

namespace ServerStandIn
{
    public class StandInServer
    {
        const string HealthCheckPath = "/common/api/v1/health_check";

        readonly Dictionary<string, (Func<StandInRequest, StandInReply> Handler, bool Changes)> m_CreditRoutes =
            new Dictionary<string, (Func<StandInRequest, StandInReply>, bool)>(StringComparer.Ordinal);

        HttpListener m_Listener;
        Task m_AcceptLoop;
        string m_SignKey;
        ServerState m_State;
        string m_StateFile;
        RemoteConfEndpoints m_RemoteConf;

        /// <summary>
        /// Loads the data files (and the users of an earlier run from stateFile, when given) and
        /// starts answering on http://127.0.0.1:port/ (returns once listening).
        /// </summary>
        public void Start(int port, string signKey, string dataDir, string stateFile = null)
        {
            if (m_Listener != null)
            {
                throw new InvalidOperationException("already started");
            }
            if (string.IsNullOrEmpty(signKey))
            {
                throw new ArgumentException("sign key is empty", nameof(signKey));
            }

            ServerData data = ServerData.Load(dataDir);
            m_SignKey = signKey;
            m_State = ServerState.Load(stateFile);
            m_StateFile = stateFile;
            m_RemoteConf = new RemoteConfEndpoints(data.RemoteConf);

            var users = new UserEndpoints(m_State, port);
            var missions = new MissionEndpoints(m_State, data);
            var withdraw = new WithdrawEndpoints(m_State, data);
            var invitation = new InvitationEndpoints(m_State, data);
            var activity = new ActivityEndpoints(m_State);

            // Changes = true: a replay of the identical query (client retry) gets the first answer again.
            m_CreditRoutes.Clear();
            m_CreditRoutes["/app_login/api/v1/register"] = (users.Register, true);
            m_CreditRoutes["/app_login/api/v1/register_by_sns"] = (users.RegisterBySns, true);
            m_CreditRoutes["/app_login/api/v1/bind"] = (users.Bind, true);
            m_CreditRoutes["/app_login/api/v1/user_info"] = (users.UserInfo, false);
            m_CreditRoutes["/app_login/api/v1/user_ranking"] = (users.Ranking, false);
            m_CreditRoutes["/mission/api/v1/get_info"] = (missions.GetInfo, false);
            m_CreditRoutes["/mission/api/v1/submit"] = (missions.Submit, true);
            m_CreditRoutes["/mission/api/v1/multiply"] = (missions.Multiply, true);
            m_CreditRoutes["/withdraw/api/v1/get_info"] = (withdraw.GetInfo, false);
            m_CreditRoutes["/withdraw/api/v1/request_withdraw"] = (withdraw.Request, true);
            m_CreditRoutes["/invitation/api/v1/get_invitation_records"] = (invitation.GetRecords, false);
            m_CreditRoutes["/invitation/api/v1/bind_invitation_code"] = (invitation.BindCode, true);
            m_CreditRoutes["/activity/api/v1/report_claim_prize"] = (activity.ReportClaimPrize, true);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            m_Listener = listener;
            m_AcceptLoop = Task.Run(() => AcceptLoop(listener));
        }

        /// <summary>Stops listening; the state goes to the state file when one was given, else it is dropped.</summary>
        public void Stop()
        {
            HttpListener listener = m_Listener;
            if (listener == null)
            {
                return;
            }
            m_Listener = null;
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            m_AcceptLoop?.Wait(TimeSpan.FromSeconds(5));
            m_AcceptLoop = null;
            if (m_StateFile != null)
            {
                lock (m_State.Sync)
                {
                    m_State.Save(m_StateFile);
                }
            }
        }

        async Task AcceptLoop(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            var request = new StandInRequest(context.Request.HttpMethod, context.Request.RawUrl);
            StandInReply reply;
            try
            {
                reply = Dispatch(request);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[server] " + e);
                reply = StandInReply.Status(500, "internal error: " + e.Message);
            }

            Console.Out.WriteLine("[server] " + request.Method + " " + request.Describe() + " -> " + reply.LogCode + " " + reply.Summary);
            Console.Out.Flush();

            try
            {
                HttpListenerResponse response = context.Response;
                response.StatusCode = reply.StatusCode;
                response.ContentType = reply.ContentType;
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                response.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is System.IO.IOException)
            {
                // The client went away; nothing to answer.
            }
        }

        StandInReply Dispatch(StandInRequest request)
        {
            if (request.Method != "GET")
            {
                return StandInReply.Status(405, "method not allowed");
            }

            string path = request.Path;
            if (path == HealthCheckPath)
            {
                string seconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
                return StandInReply.Text(seconds, seconds);
            }
            if (path.StartsWith(AvatarImage.PathPrefix, StringComparison.Ordinal)
                && path.EndsWith(".png", StringComparison.Ordinal)
                && path.Length > AvatarImage.PathPrefix.Length + 4)
            {
                return AvatarImage.Get(request);
            }
            if (path.StartsWith(RemoteConfEndpoints.PathPrefix, StringComparison.Ordinal))
            {
                return m_RemoteConf.Get(request);
            }

            if (!m_CreditRoutes.TryGetValue(path, out var route))
            {
                return StandInReply.Status(404, "not found");
            }
            if (request.HasDuplicateKey)
            {
                return CreditJson.Error(CreditJson.CodeError, "参数错误: 重复的参数");
            }
            if (!SignChecker.IsValid(m_SignKey, request))
            {
                return CreditJson.Error(CreditJson.CodeBadSign, "签名错误");
            }

            lock (m_State.Sync)
            {
                string replayKey = path + "?" + request.RawQuery;
                if (route.Changes)
                {
                    StandInReply earlier = m_State.FindReplay(replayKey);
                    if (earlier != null)
                    {
                        return earlier.AsReplay();
                    }
                }
                StandInReply reply = route.Handler(request);
                if (route.Changes)
                {
                    m_State.RememberReply(replayKey, reply);
                }
                return reply;
            }
        }
    }
}
