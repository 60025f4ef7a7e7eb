/*
 * Tests the SC_SphereCollider and SC_RectCollider from TalsaTo. Collider<T> makes one at the
 * origin, sets its ColliderColor and TargetTransform by reflection, with the shared target, and
 * adds Hits to count OnSCTriggerEnter. At moves the target and steps one frame. The tests then
 * count entries and read the recorded Gizmos calls.
 */
using TalsaTo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SimpleColliderTests : EngineTest
    {
        class Hits : MonoBehaviour
        {
            public int Count;
            void OnSCTriggerEnter() { Count++; }
        }

        /// <summary>
        /// Shared by Collider and At. Each test assigns a new target before building colliders,
        /// because Collider reads it.
        /// </summary>
        static Transform target;

        static Hits Collider<T>(SC_ColorList colour) where T : MonoBehaviour
        {
            var go = new GameObject(typeof(T).Name);
            var c = go.AddComponent<T>();
            typeof(T).GetField("ColliderColor").SetValue(c, colour);
            typeof(T).GetField("TargetTransform").SetValue(c, target);
            return go.AddComponent<Hits>();
        }

        static void At(float x, float y, float z)
        {
            target.position = new Vector3(x, y, z);
            EngineHost.Step();
        }

        /// <summary>One OnSCTriggerEnter per entry for either shape; gizmos in the chosen colour.</summary>
        [Fact]
        public void EnterIsSentOncePerEntryAndGizmosTakeTheColour()
        {
            target = new GameObject("Target").transform;
            target.position = new Vector3(0, 0, 5);
            Hits sphere = Collider<SC_SphereCollider>(SC_ColorList.Red);
            sphere.GetComponent<SC_SphereCollider>().Collider_Size = 1;
            Hits rect = Collider<SC_RectCollider>(SC_ColorList.Green);
            EngineHost.StartScene();

            // The first step sees the target at z = 5, outside both shapes. z = 0.4 enters both,
            // and the move to (0.2, 0, 0) stays inside, so neither counts again. At z = 0.9 the
            // target leaves the rectangle but not the sphere of size 1, so returning to the origin
            // counts for the rectangle only. z = 3 leaves both, so the next return counts for
            // both.
            EngineHost.Step();
            At(0, 0, 0.4f);
            At(0.2f, 0, 0);
            Assert.Equal(1, sphere.Count);
            Assert.Equal(1, rect.Count);
            At(0, 0, 0.9f);
            Assert.Equal(1, rect.Count);
            At(0, 0, 0);
            Assert.Equal(1, sphere.Count);
            Assert.Equal(2, rect.Count);
            At(0, 0, 3);
            At(0, 0, 0);
            Assert.Equal(2, sphere.Count);
            Assert.Equal(3, rect.Count);

            sphere.gameObject.SendMessage("OnDrawGizmos");
            rect.gameObject.SendMessage("OnDrawGizmos");
            // One wire sphere with radius 1 for the sphere collider, then four lines for the
            // rectangle's edges, each in its own chosen colour.
            Assert.Equal(new[] { "WireSphere", "Line", "Line", "Line", "Line" }, Gizmos.Calls.ConvertAll(c => c.kind));
            Assert.Equal(1f, Gizmos.Calls[0].radius);
            Assert.Equal(Color.red, Gizmos.Calls[0].color);
            Assert.All(Gizmos.Calls.GetRange(1, 4), c => Assert.Equal(Color.green, c.color));
            AssertNoExceptions();
        }

        /// <summary>The rectangle lies in its plane: the two axis-aligned ones, and the local one turning with the object.</summary>
        [Fact]
        public void RectangleFollowsItsPlane()
        {
            target = new GameObject("Target").transform;
            target.position = new Vector3(1.5f, 0, 0);
            var hits = new Hits[3];
            for (int i = 0; i < 3; i++)
            {
                hits[i] = Collider<SC_RectCollider>(SC_ColorList.White);
                var rc = hits[i].GetComponent<SC_RectCollider>();
                rc.Rec_Size = new Vector2(4, 2);
                // The loop index is cast to the plane orientation, giving three colliders with the
                // same 4 by 2 rectangle, one per orientation.
                rc.ColliderOrientPlane = (SC_PlaneOrientation)i;
            }
            // Turning the first collider 90 degrees about y tests that its rectangle turns with
            // the object.
            hits[0].transform.rotation = Quaternion.Euler(0, 90, 0);
            EngineHost.StartScene();

            var counts = new System.Collections.Generic.List<string>();
            EngineHost.Step();
            counts.Add(string.Join(",", System.Array.ConvertAll(hits, h => h.Count)));
            At(0, 1.5f, 0);
            counts.Add(string.Join(",", System.Array.ConvertAll(hits, h => h.Count)));
            At(0, 0, -1.5f);
            counts.Add(string.Join(",", System.Array.ConvertAll(hits, h => h.Count)));
            // At (1.5, 0, 0) only colliders 1 and 2 hold the target. Moving it to (0, 1.5, 0)
            // enters collider 0 and leaves the other two. Moving it to (0, 0, -1.5) enters 1 and 2
            // again, while collider 0 holds the target throughout.
            Assert.Equal(new[] { "0,1,1", "1,1,1", "1,2,2" }, counts);
        }
    }
}
