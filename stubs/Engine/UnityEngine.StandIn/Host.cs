// Part of the Unity engine stand-in: the player loop. Frame() runs one frame, Wait() runs frames
// in real time, Show() prints the screen, Execute() runs one player command, Run() drives the game
// from a command stream until end of input or Application.Quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine.StandIn
{
    public static class Host
    {
        private const double FrameSeconds = 1.0 / 30.0;
        private static readonly object s_LogLock = new object();
        private static TextWriter s_Log;
        private static bool s_InFrame;

        // Where Debug output and the stand-ins' notes go (stderr unless set).
        public static TextWriter LogOutput
        {
            get { return s_Log ?? Console.Error; }
            set { s_Log = value; }
        }

        public static bool QuitRequested { get; private set; }

        internal static void RequestQuit()
        {
            QuitRequested = true;
        }

        internal static void WriteLog(string line)
        {
            lock (s_LogLock)
            {
                LogOutput.WriteLine(line);
                LogOutput.Flush();
            }
        }

        // One frame: HTTP outcomes, Start, Update, coroutines, Invoke timers, tweens, LateUpdate,
        // end-of-frame coroutines, then the destroys that are due.
        public static void Frame()
        {
            if (s_InFrame)
            {
                Debug.LogError("Host.Frame called from inside a frame");
                return;
            }
            s_InFrame = true;
            try
            {
                Time.BeginFrame();
                Input.BeginFrame();
                MainThread.Drain();
                Scene.RunStarts();
                Scene.RunUpdates("Update");
                Coroutines.Update();
                Invoker.Update();
                DG.Tweening.Core.TweenRunner.Update();
                Scene.RunUpdates("LateUpdate");
                Coroutines.EndOfFrame();
                Scene.RunDestroys();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        // Frames at about 30 per second for that many real seconds (at least one frame).
        public static void Wait(float seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            double next = 0;
            while (true)
            {
                Frame();
                double now = clock.Elapsed.TotalSeconds;
                if (QuitRequested || now >= seconds)
                {
                    return;
                }
                // The last frame falls on the end of the wait.
                next = Math.Min(next + FrameSeconds, seconds);
                if (next > now)
                {
                    Thread.Sleep((int)Math.Ceiling((next - now) * 1000));
                }
            }
        }

        public static string Show()
        {
            return HostScreen.Render();
        }

        public static string Execute(string commandLine)
        {
            return Commands.Execute(commandLine);
        }

        // Reads commands (one a line) and runs frames in real time between them; at least one frame
        // follows each command. At end of input, or once Application.Quit was called, shuts down and
        // returns 0.
        public static int Run(TextReader input, TextWriter output)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Frame();
            while (!QuitRequested)
            {
                if (lines.TryTake(out string line, TimeSpan.FromSeconds(FrameSeconds)))
                {
                    output.Write(Execute(line));
                    output.Flush();
                }
                else if (lines.IsCompleted)
                {
                    break;
                }
                if (!QuitRequested)
                {
                    Frame();
                }
            }
            Shutdown();
            return 0;
        }

        // What the player does when it closes: Application.Quit, OnApplicationQuit to every
        // behaviour that woke up and still exists, then every scene object is destroyed.
        public static void Shutdown()
        {
            QuitRequested = true;
            Scene.Broadcast("OnApplicationQuit");
            Scene.Clear();
        }
    }
}
