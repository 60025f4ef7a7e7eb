// Stand-in for the Unity engine: Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, TrailRenderer) and MeshFilter.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds the materials; nothing is drawn. Like the engine, reading <see cref="material"/>
    /// first gives this renderer its own copy of the shared material.
    /// </summary>
    public class Renderer : Component
    {
        Material m_Material;
        // The copies this renderer made for itself (or was given through material).
        HashSet<Material> m_Owned = new HashSet<Material>();

        public bool enabled { get; set; } = true;

        /// <summary>Shown: enabled and on an active object (there is no camera to cull here).</summary>
        public bool isVisible
        {
            get { return enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public Material material
        {
            get
            {
                if (m_Material != null && !m_Owned.Contains(m_Material))
                {
                    Material copy = new Material(m_Material);
                    copy.name = m_Material.name + " (Instance)";
                    m_Material = copy;
                    m_Owned.Add(copy);
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                if (value != null) m_Owned.Add(value);
            }
        }

        protected internal override void AfterClone(Component source)
        {
            base.AfterClone(source);
            // A copy shares the source's materials; it makes its own on its first read of material.
            m_Owned = new HashSet<Material>();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>How long the trail lasts, in seconds.</summary>
        public float time { get; set; } = 5f;
    }

    public class MeshFilter : Component
    {
    }
}
