// Stand-in for the Unity engine: EngineHost, the host's side of the engine (scene start, the frame loop, input, assets, reset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>What the engine's player does around the scripts, for example/ and tests.</summary>
    public static partial class EngineHost
    {
        private static string s_DataPath;
        private static string s_PersistentDataPath;

        /// <summary>Seconds of one frame for Step and Run (unscaled).</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        /// <summary>What Application.internetReachability answers.</summary>
        public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Every URL given to Application.OpenURL, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>Every Debug line as written to standard output ("Warning: ", "Error: " and
        /// "Exception: " before those kinds).</summary>
        public static readonly List<string> Logs = new List<string>();

        /// <summary>The folder that holds Assets/Resources; by default the first such folder found
        /// going up from the current directory, then from the program's own folder.</summary>
        public static string DataPath
        {
            get
            {
                if (s_DataPath == null) s_DataPath = FindDataPath();
                return s_DataPath;
            }
            set { s_DataPath = value; }
        }

        /// <summary>What Application.persistentDataPath answers (PlayerPrefs live there); by default
        /// $XDG_DATA_HOME (or ~/.local/share) + "/EndlessRunner".</summary>
        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string root = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                    if (string.IsNullOrEmpty(root))
                        root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                    s_PersistentDataPath = Path.Combine(root, "EndlessRunner");
                }
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        private static string FindDataPath()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return d.FullName;
            }
            return Directory.GetCurrentDirectory();
        }

        /// <summary>Destroys every object (no messages) and clears assets, registered resources,
        /// time and the frame time, input, coroutines and invokes, the quit flag, logs and opened URLs; Random is
        /// seeded to a fixed value. PlayerPrefs are emptied, or with <paramref name="keepPrefs"/>
        /// kept as after a restart of the program (unsaved changes written, then read back).</summary>
        public static void Reset(bool keepPrefs = false)
        {
            Coroutines.Clear();
            Scene.Clear();
            TriggerPhysics.Reset();
            Resources.Reset();
            Time.Reset();
            Input.Reset();
            FrameTime = 1f / 30f;
            QuitRequested = false;
            InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            OpenedURLs.Clear();
            Logs.Clear();
            Random.ResetState();
            if (keepPrefs) PlayerPrefs.ReloadFromFile();
            else PlayerPrefs.ClearInMemory();
            ResetMedia();
            Services.ServiceStandIns.ResetAll();
        }

        /// <summary>Engine-media's part of Reset (recorded sounds and the like), if it has one.</summary>
        static partial void ResetMedia();

        /// <summary>Awake, then OnEnable, for each script of each active object built so far, in
        /// creation order; Start follows before each one's first Update. From now on new objects,
        /// AddComponent and Instantiate send their messages at once.</summary>
        public static void StartScene()
        {
            Scene.Start();
        }

        /// <summary>Takes the hierarchy out of the running scene: it gets no messages and is not
        /// found; Instantiate of it makes live copies.</summary>
        public static void MakeAsset(GameObject root)
        {
            Scene.MakeAsset(root);
        }

        /// <summary>Resources.Load(path) finds the asset, and LoadAll(path) or LoadAll of a folder
        /// above it does; a GameObject is taken out of the scene (MakeAsset).</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            if (asset is GameObject) MakeAsset((GameObject)asset);
            Resources.Register(path, asset);
        }

        /// <summary>Queues a touch that Input.touches reports during the next frame; a second
        /// quick tap has a tapCount of 2.</summary>
        public static void Touch(int fingerId, TouchPhase phase, Vector2 position, int tapCount = 1)
        {
            Input.QueueTouch(fingerId, phase, position, tapCount);
        }

        /// <summary>A swipe of finger 0 over two frames (both run here): Began at the screen's
        /// centre, then Moved by direction * 100 pixels.</summary>
        public static void Swipe(Vector2 direction)
        {
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Touch(0, TouchPhase.Began, centre);
            Step();
            Touch(0, TouchPhase.Moved, centre + direction * 100f);
            Step();
        }

        /// <summary>Input.GetKeyUp(key) is true during the next frame.</summary>
        public static void KeyUp(KeyCode key)
        {
            Input.QueueKeyUp(key);
        }

        /// <summary>Runs <paramref name="seconds"/> / FrameTime frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>One frame of FrameTime: Start for new scripts, FixedUpdate and trigger
        /// messages for each fixed step, Update, invokes and coroutines, LateUpdate, the engine
        /// components' frame, OnGUI, deferred destroys; PlayerPrefs are saved if they changed.</summary>
        public static void Step()
        {
            if (!Scene.s_Running) Scene.Start();
            Time.s_FrameCount++;
            Time.s_DeltaTime = FrameTime * Time.s_TimeScale;
            Time.s_Time += Time.s_DeltaTime;
            Time.s_Realtime += FrameTime;
            Input.BeginFrame();

            RunStarts();
            Time.s_InFixedStep = true;
            while (Time.s_FixedTime + Time.s_FixedDeltaTime <= Time.s_Time + 1e-7)
            {
                Time.s_FixedTime += Time.s_FixedDeltaTime;
                ForEachRunning("FixedUpdate");
                TriggerPhysics.Step();
            }
            Time.s_InFixedStep = false;

            RunStarts();
            ForEachRunning("Update");
            Coroutines.Tick();
            ForEachRunning("LateUpdate");
            EngineFrames();
            ForEachRunning("OnGUI");

            Scene.FlushDestroys();
            Scene.Compact();
            Input.EndFrame();
            PlayerPrefs.SaveIfChanged();
        }

        /// <summary>Start for each script that is enabled on an active object and has not started.</summary>
        private static void RunStarts()
        {
            List<MonoBehaviour> all = Scene.s_Behaviours;
            for (int i = 0; i < all.Count; i++)
            {
                MonoBehaviour mb = all[i];
                if (mb.m_Destroyed || mb.m_Started || !mb.m_EnableSent) continue;
                mb.m_Started = true;
                Messages.Call(mb, "Start");
            }
        }

        /// <summary>A frame message to each started script that is enabled on an active object.</summary>
        private static void ForEachRunning(string message)
        {
            List<MonoBehaviour> all = Scene.s_Behaviours;
            int count = all.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = all[i];
                if (mb.m_Destroyed || !mb.m_Started || !mb.m_EnableSent) continue;
                if (Messages.Has(mb, message)) Messages.Call(mb, message);
            }
        }

        private static void EngineFrames()
        {
            List<Component> all = Scene.s_FrameComponents;
            int count = all.Count;
            for (int i = 0; i < count; i++)
            {
                Component c = all[i];
                if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) continue;
                Behaviour b = c as Behaviour;
                if (b != null && !b.m_Enabled) continue;
                c.EngineFrame();
            }
        }
    }
}
