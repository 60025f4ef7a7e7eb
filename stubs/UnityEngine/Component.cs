// Stand-in for the Unity engine: Component and Behaviour, the parts a GameObject is made of.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.m_Transform; } }

        internal override string GetName() { return m_GameObject != null ? m_GameObject.name : base.GetName(); }

        internal override void SetName(string value)
        {
            if (m_GameObject != null) m_GameObject.name = value;
            else base.SetName(value);
        }

        public string tag { get { return m_GameObject.tag; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>Called once per frame, after LateUpdate, for each component on an active object
        /// in the running scene (a Behaviour only while enabled).</summary>
        protected internal virtual void EngineFrame()
        {
        }

        /// <summary>Called on each copy Instantiate made, after its fields were copied from
        /// <paramref name="source"/>.</summary>
        protected internal virtual void AfterClone(Component source)
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour) Scene.EnabledChanged((MonoBehaviour)this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
