// Stand-in for the game server and the remote-config server: the data files read at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace ServerStandIn
{
    public class ServerData
    {
        static readonly JsonSerializerOptions s_ReadOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        readonly Dictionary<string, MissionDef> m_MissionsById = new Dictionary<string, MissionDef>(StringComparer.Ordinal);

        public List<MissionDef> Missions { get; private set; }
        public WithdrawConfig Withdraw { get; private set; }
        public InvitationConfig Invitation { get; private set; }
        public RemoteConfStore RemoteConf { get; private set; }

        public static ServerData Load(string dir)
        {
            var data = new ServerData();
            data.Missions = Read<List<MissionDef>>(dir, "missions.json");
            data.Withdraw = Read<WithdrawConfig>(dir, "withdraw.json");
            data.Invitation = Read<InvitationConfig>(dir, "invitation.json");
            data.RemoteConf = RemoteConfStore.Load(Path.Combine(dir, "remoteconf.json"));

            if (data.Missions == null || data.Missions.Count == 0)
            {
                throw new InvalidDataException("missions.json: no missions");
            }
            foreach (var mission in data.Missions)
            {
                if (string.IsNullOrEmpty(mission.Id) || data.m_MissionsById.ContainsKey(mission.Id))
                {
                    throw new InvalidDataException("missions.json: empty or repeated id '" + mission.Id + "'");
                }
                data.m_MissionsById.Add(mission.Id, mission);
            }
            if (data.Withdraw == null || data.Withdraw.TodayExchangeRate <= 0
                || data.Withdraw.Missions == null || data.Withdraw.Missions.Count == 0)
            {
                throw new InvalidDataException("withdraw.json: needs today_exchange_rate > 0 and missions");
            }
            if (data.Invitation == null)
            {
                throw new InvalidDataException("invitation.json: empty");
            }
            return data;
        }

        /// <summary>
        /// The mission listed under this id; a staged id "stage&lt;N&gt;_&lt;id&gt;" that is not listed
        /// falls back to the base mission "&lt;id&gt;". Null when neither is listed.
        /// </summary>
        public MissionDef FindMission(string missionId)
        {
            MissionDef mission;
            if (m_MissionsById.TryGetValue(missionId, out mission))
            {
                return mission;
            }
            if (missionId.StartsWith("stage", StringComparison.Ordinal))
            {
                int underscore = missionId.IndexOf('_');
                string stage = underscore > 5 ? missionId.Substring(5, underscore - 5) : "";
                if (stage.Length > 0 && stage.All(char.IsAsciiDigit)
                    && m_MissionsById.TryGetValue(missionId.Substring(underscore + 1), out mission))
                {
                    return mission;
                }
            }
            return null;
        }

        public WithdrawMission FindWithdrawMission(string missionId)
        {
            return Withdraw.Missions.FirstOrDefault(m => string.Equals(m.Id, missionId, StringComparison.Ordinal));
        }

        static T Read<T>(string dir, string name)
        {
            string file = Path.Combine(dir, name);
            try
            {
                return JsonSerializer.Deserialize<T>(File.ReadAllText(file), s_ReadOptions);
            }
            catch (JsonException e)
            {
                throw new InvalidDataException(file + ": " + e.Message, e);
            }
        }
    }
}
