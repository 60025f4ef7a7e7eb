// Stand-in for the Unity engine: Application (platform, quit, URLs, data paths, reachability, log event, screenshots), Screen and Caching.
using System;
using System.IO;
using System.IO.Compression;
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
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for every Debug message.</summary>
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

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

        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

        /// <summary>Set by the host or a test through EngineHost.InternetReachability.</summary>
        public static NetworkReachability internetReachability { get { return EngineHost.InternetReachability; } }

        /// <summary>Writes a blank PNG of the screen's size times <paramref name="superSize"/>.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = superSize < 1 ? 1 : superSize;
            File.WriteAllBytes(filename, BlankPng(Screen.width * scale, Screen.height * scale));
        }

        private static byte[] BlankPng(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8; // bit depth
            header[9] = 2; // RGB
            WriteChunk(png, "IHDR", header);
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 3]; // filter byte 0, then black pixels
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteBigEndian(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) typeAndData[i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
            s.Write(typeAndData, 0, typeAndData.Length);
            byte[] crc = new byte[4];
            WriteBigEndian(crc, 0, Crc32(typeAndData));
            s.Write(crc, 0, 4);
        }

        private static void WriteBigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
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
