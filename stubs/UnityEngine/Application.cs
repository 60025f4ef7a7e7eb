// Stand-in for the Unity engine: Application (platform, quit, URLs, data path, reachability, screenshots), Screen and Caching.
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        /// <summary>The machine this runs on.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>Asks the host loop to end (EngineHost.QuitRequested).</summary>
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        /// <summary>Recorded in EngineHost.OpenedURLs and logged.</summary>
        public static void OpenURL(string url)
        {
            EngineHost.OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>EngineHost.PersistentDataPath; like the engine, the folder exists once asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.PersistentDataPath);
                return EngineHost.PersistentDataPath;
            }
        }

        /// <summary>Set by the host or a test through EngineHost.InternetReachability.</summary>
        public static NetworkReachability internetReachability { get { return EngineHost.InternetReachability; } }

        /// <summary>Writes a blank placeholder image (a 1 x 1 black PNG): nothing is drawn here.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, BlankPng);
        }

        private static readonly byte[] BlankPng =
        {
            137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 1, 0, 0, 0, 1, 8, 0, 0, 0, 0,
            58, 126, 155, 85, 0, 0, 0, 10, 73, 68, 65, 84, 120, 156, 99, 96, 0, 0, 0, 2, 0, 1, 72, 175, 164, 113,
            0, 0, 0, 0, 73, 69, 78, 68, 174, 66, 96, 130
        };
    }

    /// <summary>A fixed 1280 x 720 screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }

    /// <summary>Nothing is downloaded, so there is nothing to clean.</summary>
    public static class Caching
    {
        public static bool CleanCache() { return true; }
    }
}
