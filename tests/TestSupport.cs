using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from a fresh engine with empty PlayerPrefs in a folder of its own.</summary>
    public abstract class EngineTest : IDisposable
    {
        readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            EngineHost.Reset();
            EngineHost.PersistentDataPath = prefsFolder;
        }

        public void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(prefsFolder))
                Directory.Delete(prefsFolder, true);
        }

        /// <summary>A new object named after the component it is given, at a position.</summary>
        protected static T Make<T>(Vector3 at = default, bool active = true) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.transform.position = at;
            go.SetActive(active);
            return go.AddComponent<T>();
        }

        protected static void AssertNoExceptions()
        {
            Assert.DoesNotContain(EngineHost.Logs, line => line.StartsWith("Exception:"));
        }
    }

    /// <summary>Tests through the start's scene, driven as a player does: commands of example/Program.</summary>
    public abstract class SceneTest : EngineTest
    {
        protected static string Do(string command)
        {
            var output = new StringWriter();
            Program.Execute(command, output);
            return output.ToString();
        }

        /// <summary>Builds the scene and waits until loading is over and the main menu is up.</summary>
        protected static void ToMenu()
        {
            Scene.Build();
            Do("wait 12");
        }

        /// <summary>From the menu through the first launch's tutorial into a run.</summary>
        protected static void StartRun()
        {
            ToMenu();
            Do("click MainUI_Controller OnClick_PlayButton");
            Do("click Tutorials_Controller OnClick_Continue_to_Play");
        }
    }
}
