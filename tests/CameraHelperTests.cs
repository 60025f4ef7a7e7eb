/*
 * Checks the camera helper components against one shared target at (2,1,10), turned 90° about y.
 * Each helper gets its own object, and the scene starts once. The aims are sampled after one
 * frame, then positions and aims after three more seconds. Near compares positions within 0.05
 * units, and Off measures how far a transform points away from a spot.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CameraHelperTests : EngineTest
    {
        static void Near(Vector3 want, Vector3 got)
        {
            Assert.True(Vector3.Distance(want, got) < 0.05f, want + " != " + got);
        }

        static float Off(Transform t, Vector3 at)
        {
            // This is 1 minus the cosine between the forward axis and the direction to the point:
            // 0 when aimed exactly, 1 at 90°, 2 when facing away.
            return 1f - Vector3.Dot(t.rotation * Vector3.forward, (at - t.position).normalized);
        }

        /// <summary>Each helper ends up placed and turned as its code says.</summary>
        [Fact]
        public void HelpersFollowOrFaceTheirTarget()
        {
            Transform target = new GameObject("Target").transform;
            Vector3 t = new Vector3(2, 1, 10);
            target.position = t;
            // A yaw of 90 turns the target's forward to +x, so target-relative offsets appear
            // along x: (-8,6,10) is the target plus (-10,5,0).
            target.eulerAngles = new Vector3(0, 90, 0);
            var follow = Make<CameraFollow>(Vector3.zero);
            follow.mTargetToFollow = target;
            var smooth = Make<SmoothFollow>(Vector3.zero);
            smooth.target = target;
            smooth.Follow = true;
            smooth.LookAtOffHeight = 1;
            var look = Make<SmoothLookAt>(new Vector3(12, 1, 10));
            look.Target = target;
            var snap = Make<SmoothLookAt>(new Vector3(12, 1, 10));
            snap.Target = target;
            // snap and look differ only in Smooth. Both start aimed along +z at a target straight
            // along -x (Off = 1). After one step, only the unsmoothed one is on target, while the
            // smoothed one is still over 60° off (Off > 0.5).
            snap.Smooth = false;
            var copy = Make<PlayerFollower>(Vector3.zero);
            copy.mTargetToFollow = target;
            EngineHost.StartScene();

            EngineHost.Step();
            Assert.True(Off(snap.transform, t) < 1e-4f);
            Assert.True(Off(look.transform, t) > 0.5f);
            EngineHost.Run(3);

            // CameraFollow settles 0.2 above the target and 1 unit short of it in z.
            Near(new Vector3(2, 1.2f, 9), follow.transform.position);
            Assert.True(Off(follow.transform, t) < 1e-4f);
            Near(new Vector3(-8, 6, 10), smooth.transform.position);
            // The aim point is one unit above the target, matching LookAtOffHeight = 1.
            Assert.True(Off(smooth.transform, t + Vector3.up) < 1e-4f);
            Assert.True(Off(look.transform, t) < 1e-4f);
            Near(t, copy.transform.position);
            AssertNoExceptions();
        }
    }
}
