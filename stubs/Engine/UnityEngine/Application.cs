// Stand-in for UnityEngine's Application (the Unity engine is not here). persistentDataPath is
// the env UNITY_PERSISTENT_DATA_PATH (read at each access) or <LocalApplicationData>/MergeCar.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static string productName { get { return "MergeCar"; } }
        public static string identifier { get { return "com.sydatia.mergecar"; } }
        public static string version { get { return "1.0.0"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MergeCar");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The host stops after the current frame.
        public static void Quit()
        {
            Host.RequestQuit();
        }

        public static void OpenURL(string url)
        {
            Host.WriteLog("[Application.OpenURL] " + url);
        }
    }
}
