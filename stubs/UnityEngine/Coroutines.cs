// Stand-in for the Unity engine: coroutines (Coroutine, YieldInstruction, WaitForSeconds) and Invoke, run by the frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Waits that many seconds of scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>A running routine; yielding it waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal Coroutine m_WaitingOn;
        internal List<Coroutine> m_Waiters;

        internal Coroutine()
        {
        }
    }

    internal static class Coroutines
    {
        private sealed class PendingInvoke
        {
            internal MonoBehaviour Owner;
            internal string Method;
            internal double Due;
            internal int FrameAsked;
            internal bool Done;
        }

        /// <summary>Time values within this of each other count as reached (sums of frame times
        /// are not exact).</summary>
        private const double Tolerance = 1e-5;

        private static readonly List<Coroutine> s_Running = new List<Coroutine>();
        private static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();

        internal static void Clear()
        {
            foreach (Coroutine c in s_Running) c.m_Done = true;
            s_Running.Clear();
            s_Invokes.Clear();
        }

        internal static bool CanStart(MonoBehaviour owner)
        {
            if (owner.m_Destroyed)
            {
                Debug.LogError("StartCoroutine: " + owner.GetType().Name + " is destroyed; nothing started.");
                return false;
            }
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: " + owner.name + " is not active; nothing started.");
                return false;
            }
            return true;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null || !CanStart(owner)) return null;
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.m_Done) return;
            if (!more)
            {
                Finish(co);
                return;
            }
            object current = co.m_Routine.Current;
            co.m_ResumeFrame = Time.frameCount + 1;
            co.m_ResumeTime = double.NegativeInfinity;
            WaitForSeconds wait = current as WaitForSeconds;
            if (wait != null) co.m_ResumeTime = Time.s_Time + wait.m_Seconds;
            // A yielded IEnumerator, which Unity runs as a nested routine and waits on, counts
            // here as a plain one-frame wait, as does any value other than WaitForSeconds or an
            // unfinished Coroutine.
            Coroutine inner = current as Coroutine;
            if (inner != null && !inner.m_Done)
            {
                co.m_WaitingOn = inner;
                // Several routines may wait on one Coroutine here, and all go on when it finishes;
                // Unity logs an error when a second routine yields a Coroutine that another
                // already waits on.
                if (inner.m_Waiters == null) inner.m_Waiters = new List<Coroutine>();
                inner.m_Waiters.Add(co);
            }
        }

        /// <summary>A finished routine lets the routines waiting on it go on at once.</summary>
        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            if (co.m_Waiters == null) return;
            foreach (Coroutine waiter in co.m_Waiters)
            {
                if (waiter.m_WaitingOn != co || waiter.m_Done) continue;
                waiter.m_WaitingOn = null;
                Advance(waiter);
            }
        }

        /// <summary>The frame's coroutine step (after Update): pending invokes, then each routine
        /// whose wait is over.</summary>
        internal static void Tick()
        {
            RunInvokes();
            int count = s_Running.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = s_Running[i];
                if (co.m_Done || co.m_WaitingOn != null) continue;
                if (Time.frameCount < co.m_ResumeFrame) continue;
                if (Time.s_Time + Tolerance < co.m_ResumeTime) continue;
                Advance(co);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running)
                if (ReferenceEquals(co.m_Owner, owner)) co.m_Done = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            if (Messages.Find(owner.GetType(), method, 0) == null)
            {
                Debug.LogError("Invoke: " + owner.GetType().Name + " has no method called " + method + ".");
                return;
            }
            s_Invokes.Add(new PendingInvoke
            {
                Owner = owner, Method = method, Due = Time.s_Time + time, FrameAsked = Time.frameCount
            });
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            foreach (PendingInvoke p in s_Invokes)
                if (ReferenceEquals(p.Owner, owner)) p.Done = true;
        }

        /// <summary>Invokes whose time has come, in the order they were asked for; they run on
        /// disabled scripts and inactive objects too, not on destroyed ones.</summary>
        private static void RunInvokes()
        {
            int count = s_Invokes.Count;
            for (int i = 0; i < count; i++)
            {
                PendingInvoke p = s_Invokes[i];
                if (p.Done) continue;
                if (p.Owner.m_Destroyed) { p.Done = true; continue; }
                if (Time.frameCount <= p.FrameAsked || Time.s_Time + Tolerance < p.Due) continue;
                p.Done = true;
                MethodInfo m = Messages.Find(p.Owner.GetType(), p.Method, 0);
                Messages.Invoke(p.Owner, m, null);
            }
            s_Invokes.RemoveAll(p => p.Done);
        }
    }
}
