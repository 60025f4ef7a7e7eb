/*
 * Builds small scenes by hand on EngineTest and checks one component at a time: Water_Controller,
 * ShakeMe, Traffic_Signs, Ctrl_RandomObject, Ctrl_Track, Coin_Parent's spacing and
 * ObstaclePrefab_Controller's mirroring. Child makes a named child of a parent and places it at a
 * world position.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SceneEffectTests : EngineTest
    {
        static Transform Child(Transform parent, Vector3 at, string name = "Child")
        {
            Transform t = new GameObject(name).transform;
            // Parenting comes first and the world position is set after it, so the child ends up
            // exactly at the given point whatever the parent's transform is.
            t.SetParent(parent, false);
            t.position = at;
            return t;
        }

        /// <summary>Water scrolls, ShakeMe tilts and comes back, one sign shows, one random child stays, the track is marked.</summary>
        [Fact]
        public void EffectsDoWhatTheirCodeSays()
        {
            var surface = Make<MeshRenderer>(Vector3.zero);
            surface.sharedMaterial = new Material(Shader.Find("Water"));
            var water = surface.gameObject.AddComponent<Water_Controller>();
            var shake = Make<ShakeMe>(Vector3.zero);
            var signs = Make<Traffic_Signs>(Vector3.zero);
            signs.m_SignCollection = new List<GameObject>();
            var random = Make<Ctrl_RandomObject>(Vector3.zero);
            for (int i = 0; i < 3; i++)
            {
                signs.m_SignCollection.Add(Child(signs.transform, Vector3.zero).gameObject);
                Child(random.transform, Vector3.zero);
            }
            var track = Make<Ctrl_Track>(new Vector3(0, 0, 10));
            var part = Child(track.transform, Vector3.zero).gameObject.AddComponent<MeshRenderer>();
            EngineHost.StartScene();
            // After start, exactly one sign is shown, and it is the one at the controller's Index.
            Assert.Single(signs.m_SignCollection, s => s.activeSelf);
            Assert.True(signs.m_SignCollection[signs.Index].activeSelf);

            EngineHost.Run(1);
            // One second of play moves the water texture offset to (1, 0), one unit along x per
            // second.
            Assert.True(surface.material.GetTextureOffset("_MainTex") == new Vector2(1, 0));
            // Of the three children, only one remains after one second.
            Assert.Equal(1, random.transform.childCount);
            Assert.Equal("Track", track.gameObject.tag);
            Assert.True(part.gameObject.isStatic);
            // A track at z = 10 reports its end at z = 46, 36 units further on.
            Assert.True(track.GetTrackEndPosition() == new Vector3(0, 0, 46));
            // After one second ShakeMe has tilted below -0.1 in rotation z. After 1.3 seconds more
            // it has swung back by more than 0.1.
            float z = shake.transform.rotation.z;
            Assert.True(z < -0.1f);
            EngineHost.Run(1.3f);
            Assert.True(shake.transform.rotation.z > z + 0.1f);
            AssertNoExceptions();
        }

        /// <summary>Coin_Parent puts coin i at 3·i along z.</summary>
        [Fact]
        public void CoinParentSpacesItsCoinsThreeApart()
        {
            var runner = new GameObject("Player_Controller");
            runner.AddComponent<CharacterController>();
            runner.AddComponent<Player_Controller>();
            var parent = Make<Coin_Parent>(Vector3.zero);
            for (int i = 0; i < 3; i++)
            {
                // Every coin starts at (2, 1, 7), and only z is checked after start: 0, 3 and 6.
                Transform coin = Child(parent.transform, new Vector3(2, 1, 7));
                Child(coin, Vector3.zero, "Obj_Coin");
                parent.m_Coins.Add(coin.gameObject.AddComponent<Coin_Controller>());
            }
            EngineHost.StartScene();
            for (int i = 0; i < 3; i++)
                Assert.Equal(3f * i, parent.m_Coins[i].transform.localPosition.z, 3);
            AssertNoExceptions();
        }

        /// <summary>An even draw mirrors x of plain children and of a parent-tagged child's children, an odd one does not; all nodes come back on.</summary>
        [Fact]
        public void ObstacleLayoutMirrorsOnEvenDrawsOnly()
        {
            var root = new GameObject("Obstacle");
            root.AddComponent<ObstaclePrefab_Controller>();
            Transform group = Child(root.transform, new Vector3(1, 0, 0));
            group.gameObject.tag = "Coin_Parent";
            GameObject item = Child(group, new Vector3(2, 0, 5)).gameObject;
            Transform plain = Child(root.transform, new Vector3(-1.5f, 0, 3));
            root.SetActive(false);
            EngineHost.StartScene();
            float sign = 1;
            int evens = 0;
            for (int seed = 1; seed <= 6; seed++)
            {
                // Each seed is drawn once to predict whether the draw is even, then set again so
                // the controller gets the same draw. Sign carries over from pass to pass, so each
                // even draw flips x again from its last mirrored value. The tagged group itself
                // keeps x = 1, while its child and the plain child flip. The hidden item must come
                // back on.
                Random.InitState(seed);
                bool even = Random.Range(1, 11) % 2 == 0;
                Random.InitState(seed);
                item.SetActive(false);
                root.SetActive(true);
                if (even) { sign = -sign; evens++; }
                Assert.Equal(1f, group.position.x, 3);
                Assert.Equal(2f * sign, item.transform.position.x, 3);
                Assert.Equal(-1.5f * sign, plain.position.x, 3);
                Assert.True(item.activeSelf);
                root.SetActive(false);
            }
            // The six seeds must give at least one even and at least one odd draw, so both
            // branches are checked.
            Assert.InRange(evens, 1, 5);
        }
    }
}
