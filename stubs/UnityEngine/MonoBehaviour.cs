// Stand-in for the Unity engine: MonoBehaviour, the base of every script, with coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_EnableSent;
        internal bool m_Started;

        /// <summary>Runs the routine to its first yield at once; the rest follows frame by frame.
        /// On an inactive object nothing starts (the engine logs an error) and null is returned.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }

        /// <summary>Starts the method of that name (any visibility) as a coroutine.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("StartCoroutine: " + GetType().Name + " has no routine called " + methodName + ".");
                return null;
            }
            if (!Coroutines.CanStart(this)) return null;
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        /// <summary>Calls the method of that name after <paramref name="time"/> seconds of game time
        /// (at the earliest in the next frame).</summary>
        public void Invoke(string methodName, float time)
        {
            Coroutines.AddInvoke(this, methodName, time);
        }

        /// <summary>Drops every pending Invoke of this script.</summary>
        public void CancelInvoke()
        {
            Coroutines.CancelInvokes(this);
        }

    }
}
