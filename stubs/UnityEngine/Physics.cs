// Stand-in for the Unity engine: colliders (BoxCollider, CharacterController), Rigidbody and the trigger messages of each fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A collider, seen as a world-aligned box.</summary>
    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        /// <summary>The world box as min and max corners.</summary>
        internal virtual void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 p = transform.position;
            min = p;
            max = p;
        }

        /// <summary>A box of local centre and size in world space (rotation and scale applied).</summary>
        internal static void BoxToWorld(Transform t, Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            Vector3 c = t.TransformPoint(center);
            Vector3 s = t.lossyScale;
            Vector3 h = new Vector3(Mathf.Abs(size.x * s.x) * 0.5f, Mathf.Abs(size.y * s.y) * 0.5f, Mathf.Abs(size.z * s.z) * 0.5f);
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(h.x, 0f, 0f);
            Vector3 ay = r * new Vector3(0f, h.y, 0f);
            Vector3 az = r * new Vector3(0f, 0f, h.z);
            Vector3 e = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            min = c - e;
            max = c + e;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            BoxToWorld(transform, center, size, out min, out max);
        }
    }

    /// <summary>An upright capsule moved by Move; the ground is the plane y = 0.</summary>
    public class CharacterController : Collider
    {
        private const float GroundTolerance = 1e-4f;

        public float height { get; set; } = 2f;

        public float radius { get; set; } = 0.5f;

        public Vector3 center { get; set; }

        /// <summary>Whether the last Move ended on the ground going down (or level).</summary>
        public bool isGrounded { get; private set; }

        /// <summary>Moves the transform by <paramref name="motion"/>; the capsule's bottom is not let
        /// below y = 0, and resting there while not moving up grounds it.</summary>
        public void Move(Vector3 motion)
        {
            Transform t = transform;
            t.position = t.position + motion;
            Vector3 min, max;
            GetWorldBox(out min, out max);
            if (min.y < 0f) t.position = t.position + new Vector3(0f, -min.y, 0f);
            isGrounded = min.y <= GroundTolerance && motion.y <= 0f;
        }

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            float h = Mathf.Max(height * Mathf.Abs(s.y) * 0.5f, r);
            Vector3 c = t.TransformPoint(center);
            min = new Vector3(c.x - r, c.y - h, c.z - r);
            max = new Vector3(c.x + r, c.y + h, c.z + r);
        }
    }

    /// <summary>Marks an object as a moving body for trigger messages; it is not simulated.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool freezeRotation { get; set; }
    }

    /// <summary>Trigger messages: a pair of overlapping colliders where one is a trigger and one
    /// belongs to a body (a CharacterController, or a Rigidbody on its object or a parent) gets
    /// OnTriggerEnter when the overlap starts and OnTriggerExit when it ends while both are still
    /// there. A collider that is deactivated or destroyed leaves its pairs silently.</summary>
    internal static class TriggerPhysics
    {
        private struct Pair
        {
            internal Collider A;
            internal Collider B;
        }

        private static Dictionary<(int, int), Pair> s_Touching = new Dictionary<(int, int), Pair>();

        internal static void Reset()
        {
            s_Touching.Clear();
        }

        private static bool Live(Collider c)
        {
            return !c.m_Destroyed && Scene.InScene(c.m_GameObject) && c.m_GameObject.activeInHierarchy;
        }

        /// <summary>The object that carries the collider's body, or null.</summary>
        private static GameObject Body(Collider c)
        {
            if (c is CharacterController) return c.m_GameObject;
            for (Transform t = c.transform; t != null; t = t.m_Parent)
                if (t.m_GameObject.GetComponent<Rigidbody>() != null) return t.m_GameObject;
            return null;
        }

        internal static void Step()
        {
            List<Collider> live = new List<Collider>();
            foreach (Collider c in Scene.s_Colliders)
                if (Live(c)) live.Add(c);
            int n = live.Count;
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            GameObject[] body = new GameObject[n];
            for (int i = 0; i < n; i++)
            {
                live[i].GetWorldBox(out min[i], out max[i]);
                body[i] = Body(live[i]);
            }
            Dictionary<(int, int), Pair> now = new Dictionary<(int, int), Pair>();
            for (int i = 0; i < n; i++)
            {
                if (body[i] == null) continue;
                for (int j = 0; j < n; j++)
                {
                    if (i == j || (body[j] != null && j < i)) continue;
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (ReferenceEquals(a.m_GameObject, b.m_GameObject) || ReferenceEquals(body[i], body[j])) continue;
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y
                        || min[i].z > max[j].z || min[j].z > max[i].z) continue;
                    Collider first = a.m_InstanceId < b.m_InstanceId ? a : b;
                    Collider second = ReferenceEquals(first, a) ? b : a;
                    now[(first.m_InstanceId, second.m_InstanceId)] = new Pair { A = first, B = second };
                }
            }
            Dictionary<(int, int), Pair> before = s_Touching;
            s_Touching = now;
            foreach (KeyValuePair<(int, int), Pair> kv in before)
            {
                if (now.ContainsKey(kv.Key) || !Live(kv.Value.A) || !Live(kv.Value.B)) continue;
                Send(kv.Value.A, "OnTriggerExit", kv.Value.B);
                Send(kv.Value.B, "OnTriggerExit", kv.Value.A);
            }
            foreach (KeyValuePair<(int, int), Pair> kv in now)
            {
                if (before.ContainsKey(kv.Key)) continue;
                Send(kv.Value.A, "OnTriggerEnter", kv.Value.B);
                Send(kv.Value.B, "OnTriggerEnter", kv.Value.A);
            }
        }

        /// <summary>To every script on the collider's object (disabled ones too, as the engine does),
        /// while that object is active.</summary>
        private static void Send(Collider to, string message, Collider other)
        {
            GameObject go = to.m_GameObject;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) return;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) Messages.Call(mb, message, other);
            }
        }
    }
}
