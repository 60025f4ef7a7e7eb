// Stand-in for the Unity engine: GameObject, the holder of components, with activation, tags and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        private string m_Tag = "Untagged";

        /// <summary>
        /// Unity also offers a parameterless constructor and one that takes component types to add;
        /// this stub has only the constructor taking a name.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            AttachComponent(m_Transform);
            Scene.RegisterGameObject(this);
        }

        /// <summary>A bare object for Instantiate: no Transform, not registered yet.</summary>
        internal GameObject(string name, bool bare)
        {
            this.name = name;
        }

        /// <summary>Instantiate: the copy takes the source's name, tag, flags and activity.</summary>
        internal void CopyStateFrom(GameObject src)
        {
            name = src.name;
            m_Tag = src.m_Tag;
            m_ActiveSelf = src.m_ActiveSelf;
            isStatic = src.isStatic;
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Transform) m_Transform = (Transform)c;
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Scene.ActiveInHierarchyChanged(this, now);
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, unlike Unity, which throws for a tag that is not
            // defined in the project's tag list.
            set { m_Tag = value; }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool isStatic { get; set; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>At run time a script on an active object gets Awake and OnEnable at once. An
        /// object holds one Rigidbody: a second is not added, and null is returned.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
                throw new InvalidOperationException("A GameObject has one Transform.");
            if (componentType == typeof(Rigidbody) && GetComponent<Rigidbody>() != null)
            {
                Debug.LogError("AddComponent: " + name + " already has a Rigidbody; no second one is added.");
                return null;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            Scene.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        /// <summary>Components on this object and its descendants, depth first; inactive objects
        /// are skipped unless <paramref name="includeInactive"/>.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy) CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            foreach (Transform child in m_Transform.m_Children)
            {
                GameObject go = child.m_GameObject;
                if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf)) continue;
                go.CollectInChildren(list, includeInactive);
            }
        }

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, true, options);
        }

        /// <summary>The first active object in the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            return Scene.FindGameObject(name);
        }
    }
}
