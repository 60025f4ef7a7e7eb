// Stand-in for the Unity engine: calling script methods by name (engine messages and SendMessage).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The instance method of that name and parameter count, of any visibility,
        /// declared on the type or one of its bases (the engine's own classes excluded).</summary>
        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            s_Cache[key] = found;
            return found;
        }

        /// <summary>Calls a method as the engine does: an exception is logged and the frame goes
        /// on; a method that returns IEnumerator is started as a coroutine.</summary>
        internal static void Invoke(MonoBehaviour target, MethodInfo method, object[] args)
        {
            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null) target.StartCoroutine(routine);
        }

        /// <summary>Sends an engine message with no argument, if the script has it.</summary>
        internal static void Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m != null) Invoke(target, m, null);
        }

        /// <summary>Sends an engine message with one argument, if the script has it.</summary>
        internal static void Call(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            if (m != null) Invoke(target, m, new object[] { arg });
        }

        internal static bool Has(MonoBehaviour target, string name)
        {
            return Find(target.GetType(), name, 0) != null;
        }

        /// <summary>SendMessage: every script on an active object that has the method gets it,
        /// enabled or not.</summary>
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (!go.m_Destroyed && go.activeInHierarchy)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    MethodInfo one = Find(mb.GetType(), name, 1);
                    MethodInfo none = Find(mb.GetType(), name, 0);
                    if (one != null && hasValue && Accepts(one, value))
                    {
                        received = true;
                        Invoke(mb, one, new object[] { value });
                    }
                    else if (none != null)
                    {
                        received = true;
                        Invoke(mb, none, null);
                    }
                    else if (one != null)
                    {
                        received = true;
                        Debug.LogError("SendMessage: " + mb.GetType().Name + "." + name + " does not take that argument.");
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage: nothing on " + go.name + " has " + name + ".");
        }

        private static bool Accepts(MethodInfo m, object value)
        {
            Type p = m.GetParameters()[0].ParameterType;
            if (value == null) return !p.IsValueType;
            return p.IsInstanceOfType(value);
        }
    }
}
