/*
 * Runs the game with no display and drives it from text commands. Main builds the scene with
 * Scene.Build, then passes each line of standard input to Execute, which turns it into engine
 * input, frame steps or printed state. When input is redirected, lines are handled one after
 * another, and frames advance only inside commands such as wait and back. At a terminal, a
 * background thread queues the lines while the main loop steps one frame per pass, and the
 * Stopwatch keeps those frames FrameTime apart. Frames and Report share the static timing and
 * progress fields, so Main must set RealTime before any frame runs.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does Unity's part for the game: builds the scene, runs its frames and applies one command a
    /// line from standard input at a frame boundary. When input is a terminal the frames run in real
    /// time between commands; when it is redirected, frames run only for the commands that need them,
    /// without waiting. The end of input ends the program.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed once at the start in terminal mode, and again after every command that is
        /// rejected.
        /// </summary>
        const string Usage = "commands: swipe left|right|up|down, back, click OBJECT METHOD, screen, pause, resume, video on|off, wait SECONDS, status, quit";

        /// <summary>
        /// Set once in Main. It decides whether Frames sleeps to keep the frames in real time.
        /// </summary>
        static bool RealTime;
        /// <summary>
        /// Clock and FirstFrame together give the pacing baseline: the Stopwatch starts at the
        /// first paced frame, and FirstFrame records Time.frameCount at that moment.
        /// </summary>
        static readonly Stopwatch Clock = new Stopwatch();
        static int FirstFrame;
        /// <summary>
        /// The last progress-bar value that Report has seen. A line is printed only when the bar
        /// differs from it, and it starts at 0, so nothing is printed until the bar moves.
        /// </summary>
        static float PartsShown;

        public static void Main()
        {
            // Redirected input is handled as a script: there is no usage banner, no reader thread
            // and no sleeping between frames.
            RealTime = !Console.IsInputRedirected;
            Scene.Build();
            if (!RealTime)
            {
                string line;
                // The && stops before Execute when the input is at its end, so Execute never gets
                // a null line. The loop also ends as soon as Execute returns false.
                while ((line = Console.ReadLine()) != null && Execute(line, Console.Out)) { }
                return;
            }

            Console.WriteLine(Usage);
            // The queue keeps Console.ReadLine, which blocks, off the frame loop. The reader
            // thread adds lines and the main loop takes them.
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    lines.Add(line);
                // Once nothing more can be added and the queue has drained, IsCompleted becomes
                // true, which ends the main loop after the last queued command.
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!lines.IsCompleted && !EngineHost.QuitRequested)
            {
                // TryTake with no timeout returns at once. A frame therefore runs on every pass
                // whether or not a line arrived, and at most one command is applied per frame.
                if (lines.TryTake(out var line) && !Execute(line, Console.Out))
                    return;
                Frames(1, Console.Out);
            }
        }

        /// <summary>Applies one command; false when the program should end (quit, or the game quit).</summary>
        public static bool Execute(string line, TextWriter output)
        {
            // A null separator array splits on any whitespace, and RemoveEmptyEntries drops
            // repeated spaces, so a blank or all-space line gives zero words and is ignored.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            // Only the argument is lower-cased. The click command reads words[1] and words[2] as
            // typed, so it keeps their original casing for the lookup and the message.
            string argument = words.Length > 1 ? words[1].ToLowerInvariant() : "";
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                    return false;
                case "status":
                    output.WriteLine(Status());
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same way in every locale. Text
                    // that is not a number, and negative values, count as unknown commands.
                    if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f)
                        return Unknown(line, output);
                    // Seconds become a frame count. If FrameTime were 0.02, "wait 1" would run 50
                    // frames. Math.Round rounds midpoints to even, and a wait shorter than half a
                    // frame runs no frames.
                    Frames((int)Math.Round(seconds / EngineHost.FrameTime), output);
                    break;
                case "swipe":
                    Vector2 direction = argument == "left" ? Vector2.left : argument == "right" ? Vector2.right
                        : argument == "up" ? Vector2.up : argument == "down" ? Vector2.down : Vector2.zero;
                    // Vector2.zero marks a direction word that matched none of the four.
                    if (direction == Vector2.zero)
                        return Unknown(line, output);
                    EngineHost.Swipe(direction);
                    // A swipe does not step a frame here; Report only prints loading progress if
                    // the bar has already moved.
                    Report(output);
                    break;
                case "back":
                    // Releasing Escape stands for the back key. The frame that follows lets the
                    // game see the key-up before the next command.
                    EngineHost.KeyUp(KeyCode.Escape);
                    Frames(1, output);
                    break;
                case "click":
                    // Both an object name and a method name are required; anything more or less is
                    // rejected.
                    if (words.Length != 3)
                        return Unknown(line, output);
                    GameObject target = GameObject.Find(words[1]);
                    if (target == null)
                        output.WriteLine("click: no active object named " + words[1]);
                    else
                        target.SendMessage(words[2]);
                    break;
                case "screen":
                    // FindObjectsOfType returns only active objects. Each control is printed with
                    // its path from the scene root, and labels add their text in quotes.
                    foreach (dfControl control in UnityEngine.Object.FindObjectsOfType(typeof(dfControl)))
                        if (Shown(control.transform))
                            output.WriteLine(PathOf(control.transform) + (control is dfLabel label ? ": \"" + label.Text + "\"" : ""));
                    break;
                case "pause":
                case "resume":
                    // Every active object gets OnApplicationPause with true for pause and false
                    // for resume. DontRequireReceiver lets objects without that method be skipped
                    // quietly.
                    foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
                        go.SendMessage("OnApplicationPause", words[0].ToLowerInvariant() == "pause", SendMessageOptions.DontRequireReceiver);
                    break;
                case "video":
                    if (argument != "on" && argument != "off")
                        return Unknown(line, output);
                    // The ad network's video-ready flag is set directly, so commands that follow
                    // see a video as available or not.
                    Services.AdNetwork.VideoReady = argument == "on";
                    break;
                default:
                    return Unknown(line, output);
            }
            // A command that makes the game ask to quit ends the program, even though the command
            // itself succeeded.
            return !EngineHost.QuitRequested;
        }

        /// <summary>The status line: time, run state, score, coins, stars, lane and speed.</summary>
        public static string Status()
        {
            // The line reads Time.time and the two singletons as they are at this frame boundary.
            GameManager game = GameManager.Instance;
            Player_Controller player = Player_Controller.Instance;
            // The invariant culture prints t and speed with a dot and two decimals. When
            // Score_String is null, the local score is padded to six digits, so 42 prints as
            // "000042".
            return string.Format(CultureInfo.InvariantCulture, "status: t={0:F2} running={1} score={2} coins={3} stars={4} lane={5} speed={6:F2}",
                Time.time, game.IsPlayerRunning, game.Score_String ?? game.Score_Local.ToString("D6"), game.Coins_Local, game.Stars_Local,
                player.CurrentLane, player.MoveSpeed);
        }

        /// <summary>Whether a screen would show it: it and every control above it visible, with opacity above 0.</summary>
        static bool Shown(Transform t)
        {
            // The walk goes from the object itself up to the root. Transforms without a dfControl
            // are passed over, while any control along the way that is invisible or has an opacity
            // of 0 or below hides the object.
            for (; t != null; t = t.parent)
            {
                dfControl control = t.GetComponent<dfControl>();
                if (control != null && (!control.IsVisible || control.Opacity <= 0f))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Recursive, with the root name first, for example "GameLoader/Panel_Splash/PB_Loading".
        /// </summary>
        static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        static bool Unknown(string line, TextWriter output)
        {
            // The line is echoed trimmed, followed by the usage, and true is returned, so bad
            // input never ends the program.
            output.WriteLine("unknown command: " + line.Trim());
            output.WriteLine(Usage);
            return true;
        }

        /// <summary>Runs frames, one FrameTime apart in real time when input is a terminal.</summary>
        static void Frames(int count, TextWriter output)
        {
            // The baseline is set at the first paced call only. Later batches keep scheduling
            // against it, so time spent waiting for a command is caught up rather than added to.
            if (RealTime && !Clock.IsRunning)
            {
                Clock.Start();
                FirstFrame = Time.frameCount;
            }
            // A quit requested by the game in the middle of a batch stops the remaining frames.
            for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
            {
                if (RealTime)
                {
                    // The time left until this frame is due. With FrameTime 0.02 and 10 frames
                    // since the baseline, the target is 200 ms; if 185 ms have passed, the loop
                    // sleeps 15 ms. When it is behind schedule, due is 0 or less and frames run
                    // back to back until it catches up.
                    double due = (Time.frameCount - FirstFrame) * EngineHost.FrameTime * 1000.0 - Clock.Elapsed.TotalMilliseconds;
                    if (due > 0)
                        Thread.Sleep(TimeSpan.FromMilliseconds(due));
                }
                // Report runs after each step, so each change in the loader's progress is printed
                // on the frame it happens.
                EngineHost.Step();
                Report(output);
            }
        }

        /// <summary>Prints each part GameLoader counts as loaded, as its progress bar shows them.</summary>
        static void Report(TextWriter output)
        {
            GameLoader loader = GameLoader.Instance;
            // Without a loader or a bar there is nothing to report. An unchanged value is skipped
            // so the same line is not printed again.
            if (loader == null || loader.progressBar == null || loader.progressBar.Value == PartsShown)
                return;
            PartsShown = loader.progressBar.Value;
            // The whole part of the bar counts the loaded parts, and the name printed is the entry
            // at parts - 1. Values of 0, or above the list's count, update PartsShown but print
            // nothing.
            int parts = (int)PartsShown;
            if (parts > 0 && parts <= loader.EnableList.Count)
                output.WriteLine("loading: {0}/{1} parts, {2} loaded", parts, loader.EnableList.Count, loader.EnableList[parts - 1].name);
        }
    }
}
