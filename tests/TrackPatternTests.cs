/*
 * Tests PatternManager's pattern file round trip and PoolManager's laying of track pieces. Track
 * registers a prefab carrying a Ctrl_Track of a given length under the tracks resource folder. The
 * file test points both the current directory and DataPath at a temporary folder, then restores
 * both and deletes the folder in finally.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TrackPatternTests : EngineTest
    {
        static void Track(string name, float length)
        {
            var go = new GameObject(name);
            go.AddComponent<Ctrl_Track>().TrackLength = length;
            // Registered under this path so the code under test can load the piece by name.
            EngineHost.RegisterAsset("InGame/Prefabs/Pf_Tracks/" + name, go);
        }

        /// <summary>PopulateData writes the pattern file with the prefab names; item^repeat cells are read back.</summary>
        [Fact]
        public void PatternFileIsWrittenAndReadBack()
        {
            string dataPath = EngineHost.DataPath, cwd = Environment.CurrentDirectory;
            string temp = Path.Combine(Path.GetTempPath(), "pattern-" + Guid.NewGuid().ToString("N"));
            // Both the current directory and DataPath point at temp, so this relative path
            // resolves to the same file under either base.
            string file = Path.Combine(temp, "Assets/Resources/SCCache/ArrayData.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            try
            {
                Environment.CurrentDirectory = EngineHost.DataPath = temp;
                Track("Track_A", 10);
                Track("Track_B", 20);
                var pm = new GameObject("PatternManager").AddComponent<PatternManager>();
                pm.Pat_Row = 2;
                pm.Pat_Col = 3;
                pm.PopulateData();
                Assert.Equal(new[] { "Track_A", "Track_B" }, pm.PfName_Array);
                // With Pat_Row 2 and Pat_Col 3, the file holds three lines of two default cells
                // each, every cell item 0 with repeat 1.
                Assert.Equal(string.Concat(Enumerable.Repeat("0^1/0^1/\n", 3)), File.ReadAllText(file));

                // The blank line is skipped. The read gives two cells per line over two lines.
                File.WriteAllText(file, "1^3/0^2/\n\n0^1/1^4/\n");
                pm.ReadArrayDataFromFile();
                Assert.Equal(2, pm.Pat_Row);
                Assert.Equal(2, pm.Pat_Col);
                // The first array index is a cell's place in its line, and the second is the
                // line's place among the non-empty lines.
                Assert.Equal(new[] { 1, 3, 0, 2, 0, 1, 1, 4 }, new[] { pm.PatternArray[0, 0], pm.PatternArray[1, 0], pm.PatternArray[0, 1], pm.PatternArray[1, 1] }
                    .SelectMany(c => new[] { c.ItemIndex, c.RepeatCount }));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                EngineHost.DataPath = dataPath;
                Directory.Delete(temp, true);
            }
        }

        /// <summary>The pool holds each cell's repeat count of copies, laid end to end in the pattern's order.</summary>
        [Fact]
        public void PoolLaysPiecesEndToEndInPatternOrder()
        {
            Track("Track_A", 10);
            Track("Track_B", 20);
            Track("Track_C", 30);
            var pool = new GameObject("PoolManager").AddComponent<PoolManager>();
            EngineHost.StartScene();
            EngineHost.Step();

            Assert.Equal(4, pool.PrefabCollection.Count);
            var laid = pool.PrefabCollection.Where(p => p.activeSelf).OrderBy(p => p.transform.position.z).ToList();
            // Pieces are ordered by z, and the active ones appear in the order A, A, B, C.
            Assert.Equal(new[] { "Track_A", "Track_A", "Track_B", "Track_C" }, laid.Select(p => p.name));
            for (int i = 1; i < laid.Count; i++)
                Assert.Equal(laid[i - 1].GetComponent<Ctrl_Track>().GetTrackEndPosition(), laid[i].transform.position);
            Assert.Equal(Vector3.zero, laid[0].transform.position);
            AssertNoExceptions();
        }
    }
}
