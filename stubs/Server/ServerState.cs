// Stand-in for the game server: everything it remembers, in memory while it runs; a state file
// (optional) keeps the users from one run to the next.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ServerStandIn
{
    public class ServerState
    {
        const string CodeAlphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        readonly Dictionary<string, UserAccount> m_Users = new Dictionary<string, UserAccount>(StringComparer.Ordinal);
        readonly Dictionary<string, StandInReply> m_Replays = new Dictionary<string, StandInReply>(StringComparer.Ordinal);
        int m_UserSeq;
        int m_RecordSeq;
        int m_WithdrawSeq;

        static readonly JsonSerializerOptions s_FileOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate,
        };

        /// <summary>What the state file holds.</summary>
        class Snapshot
        {
            public List<UserAccount> Users = new List<UserAccount>();
            public int UserSeq;
            public int RecordSeq;
            public int WithdrawSeq;
        }

        /// <summary>The state that the file keeps, or an empty state when there is no file.</summary>
        public static ServerState Load(string file)
        {
            var state = new ServerState();
            if (file != null && File.Exists(file))
            {
                Snapshot snapshot = JsonSerializer.Deserialize<Snapshot>(File.ReadAllText(file), s_FileOptions);
                snapshot.Users.ForEach(u => state.m_Users.Add(u.Id, u));
                state.m_UserSeq = snapshot.UserSeq;
                state.m_RecordSeq = snapshot.RecordSeq;
                state.m_WithdrawSeq = snapshot.WithdrawSeq;
            }
            return state;
        }

        public void Save(string file)
        {
            var snapshot = new Snapshot
            {
                Users = m_Users.Values.ToList(),
                UserSeq = m_UserSeq,
                RecordSeq = m_RecordSeq,
                WithdrawSeq = m_WithdrawSeq,
            };
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(snapshot, s_FileOptions));
        }

        /// <summary>Every request that reads or changes the state holds this lock.</summary>
        public object Sync { get; } = new object();

        public IEnumerable<UserAccount> Users { get { return m_Users.Values; } }

        public UserAccount CreateUser(string deviceId, DateTime now)
        {
            m_UserSeq++;
            var user = new UserAccount
            {
                Seq = m_UserSeq,
                Id = (100000 + m_UserSeq).ToString(),
                DeviceId = deviceId ?? "",
                InstalledAt = FormatTime(now),
                InvitationCode = MakeInvitationCode(m_UserSeq),
            };
            user.Name = "游客" + user.Id;
            m_Users.Add(user.Id, user);
            return user;
        }

        public UserAccount FindUser(string id)
        {
            UserAccount user;
            return id != null && m_Users.TryGetValue(id, out user) ? user : null;
        }

        public UserAccount FindByInvitationCode(string code)
        {
            string wanted = (code ?? "").Trim().ToUpperInvariant();
            return wanted.Length == 0 ? null : m_Users.Values.FirstOrDefault(u => u.InvitationCode == wanted);
        }

        public UserAccount FindByOpenId(string openId)
        {
            return string.IsNullOrEmpty(openId) ? null : m_Users.Values.FirstOrDefault(u => u.WechatOpenId == openId);
        }

        public string NextRecordId()
        {
            m_RecordSeq++;
            return "r" + m_RecordSeq.ToString("D6");
        }

        public string NextWithdrawId()
        {
            m_WithdrawSeq++;
            return "w" + m_WithdrawSeq.ToString("D6");
        }

        /// <summary>The answer already given to this exact request (path + query), or null.</summary>
        public StandInReply FindReplay(string requestKey)
        {
            StandInReply reply;
            return m_Replays.TryGetValue(requestKey, out reply) ? reply : null;
        }

        public void RememberReply(string requestKey, StandInReply reply)
        {
            m_Replays[requestKey] = reply;
        }

        public static string FormatTime(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string FormatDay(DateTime time)
        {
            return time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // Six characters from a 32-letter alphabet. seq -> (seq * odd + c) mod 2^30 is a bijection,
        // so different users never share a code.
        static string MakeInvitationCode(int seq)
        {
            long value = ((long)seq * 0x2F1B3A7L + 0x1234567L) & ((1L << 30) - 1);
            var chars = new char[6];
            for (int i = 5; i >= 0; i--)
            {
                chars[i] = CodeAlphabet[(int)(value & 31)];
                value >>= 5;
            }
            return new string(chars);
        }
    }
}
