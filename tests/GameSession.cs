using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Runs the game as a player does: the server stand-in on a free loopback port and the start
    /// program fed with commands, with a save folder of its own that lasts for the session.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "mergecar-test-" + Guid.NewGuid().ToString("N"));
        private readonly int m_Port = FreePort();
        private Process m_Server;
        private readonly StringBuilder m_ServerLog = new StringBuilder();

        public string GameLog { get; private set; } = "";

        /// <summary>
        /// Where the main device keeps its saved data.
        /// </summary>
        public string SaveFolder
        {
            get { return Path.Combine(m_Dir, "save"); }
        }

        public string ServerLog
        {
            get { lock (m_ServerLog) { return m_ServerLog.ToString(); } }
        }

        public GameSession()
        {
            string bin = AppContext.BaseDirectory;
            CopyDir(Path.Combine(bin, "Resources"), Path.Combine(m_Dir, "Resources"));
            CopyDir(Path.Combine(bin, "data"), Path.Combine(m_Dir, "data"));
            EditData("Resources/Config/CreditHttpConfig.json", "127.0.0.1:17800", "127.0.0.1:" + m_Port);
        }

        /// <summary>
        /// Changes this session's copy of a file before the first start: the game's data under
        /// Resources/, the server's under data/.
        /// </summary>
        public void EditData(string file, string from, string to)
        {
            string path = Path.Combine(m_Dir, file);
            string text = File.ReadAllText(path);
            if (!text.Contains(from))
            {
                throw new ArgumentException(file + " has no '" + from + "'");
            }
            File.WriteAllText(path, text.Replace(from, to));
        }

        // The server starts with the first start of the game, after the session's edits.
        private void StartServer()
        {
            m_Server = Start("Server.dll", $"--port {m_Port} --sign-key local-sign-key --data \"{Path.Combine(m_Dir, "data")}\"");
            m_Server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_ServerLog) { m_ServerLog.AppendLine(e.Data); } };
            m_Server.BeginOutputReadLine();
            m_Server.BeginErrorReadLine();
            for (int i = 0; i < 100 && !ServerLog.Contains("listening"); i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Changes a saved data file of the main device between starts: each match of the pattern
        /// is replaced.
        /// </summary>
        public void EditSave(string file, string pattern, string replacement)
        {
            string path = Path.Combine(SaveFolder, file + ".json");
            string text = File.ReadAllText(path);
            if (!Regex.IsMatch(text, pattern))
            {
                throw new ArgumentException(file + " has no match of '" + pattern + "'");
            }
            File.WriteAllText(path, Regex.Replace(text, pattern, replacement));
        }

        /// <summary>
        /// One start of the game: the commands, then end of input. Returns what the game printed.
        /// </summary>
        public string Run(params string[] commands)
        {
            return RunAs("save", commands);
        }

        /// <summary>
        /// One start of the game on another device: its own save folder, the same server.
        /// </summary>
        public string RunAs(string device, params string[] commands)
        {
            if (m_Server == null)
            {
                StartServer();
            }
            using (Process player = Start("Player.dll", "", device))
            {
                var err = new StringBuilder();
                player.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (err) { err.AppendLine(e.Data); } };
                player.BeginErrorReadLine();
                player.StandardInput.Write(string.Join("\n", commands) + "\n");
                player.StandardInput.Close();
                string output = player.StandardOutput.ReadToEnd();
                // The timed wait returns before the last error lines are read; the plain one waits for them.
                if (player.WaitForExit(120000))
                {
                    player.WaitForExit();
                }
                lock (err) { GameLog = err.ToString(); }
                return output;
            }
        }

        /// <summary>
        /// The server goes away, as when the network is down.
        /// </summary>
        public void StopServer()
        {
            m_Server.Kill();
            m_Server.WaitForExit(5000);
        }

        private Process Start(string dll, string args, string device = "save")
        {
            var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, dll)}\" {args}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
            };
            info.Environment["UNITY_RESOURCES"] = Path.Combine(m_Dir, "Resources");
            info.Environment["UNITY_PERSISTENT_DATA_PATH"] = Path.Combine(m_Dir, device);
            return Process.Start(info);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                CopyDir(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }

        public void Dispose()
        {
            if (m_Server != null && !m_Server.HasExited)
            {
                StopServer();
            }
            m_Server?.Dispose();
            try { Directory.Delete(m_Dir, true); } catch (IOException) { }
        }
    }
}
