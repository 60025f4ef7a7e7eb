// Stand-in for the Unity engine: Object, the base of what the engine holds, with its null semantics, Instantiate and Destroy.
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        private string m_Name = "";
        internal int m_InstanceId = ++s_NextInstanceId;
        internal bool m_Destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? ""; }

        internal static int NextInstanceId() { return ++s_NextInstanceId; }

        /// <summary>Instantiate of an object that is neither a GameObject nor a component.</summary>
        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = NextInstanceId();
            copy.m_Destroyed = false;
            return copy;
        }

        /// <summary>True for a null reference and for an object that was destroyed.</summary>
        internal static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o is null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>A copy of a GameObject (with its hierarchy) or of a component's GameObject
        /// (the copy's matching component is returned); other objects are copied field by field.</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Scene.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Scene.DestroyNow(obj);
        }

        /// <summary>Every live object of the type in the running scene (active ones only), in
        /// creation order; the array's element type is <paramref name="type"/>.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Scene.FindObjectsOfType(type);
        }

        /// <summary>There is one scene that is never unloaded, so this keeps what it always keeps.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
