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
        Material[] m_Materials = new Material[0];
        // The copies this renderer made for itself (or was given through material/materials).
        HashSet<Material> m_Owned = new HashSet<Material>();
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>Shown: enabled and on an active object (there is no camera to cull here).</summary>
        public bool isVisible
        {
            get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                m_Materials = m_Materials.Length == 0 ? new Material[1] : (Material[])m_Materials.Clone();
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                OwnMaterials(1);
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                if (value != null) m_Owned.Add(value);
            }
        }

        public Material[] materials
        {
            get
            {
                OwnMaterials(m_Materials.Length);
                return sharedMaterials;
            }
            set
            {
                sharedMaterials = value;
                foreach (Material m in m_Materials)
                    if (m != null) m_Owned.Add(m);
            }
        }

        // Replaces the first count shared materials that are not this renderer's own by copies.
        void OwnMaterials(int count)
        {
            for (int i = 0; i < count && i < m_Materials.Length; i++)
            {
                Material shared = m_Materials[i];
                if (shared == null || m_Owned.Contains(shared)) continue;
                Material copy = new Material(shared);
                copy.name = shared.name + " (Instance)";
                m_Materials = (Material[])m_Materials.Clone();
                m_Materials[i] = copy;
                m_Owned.Add(copy);
            }
        }

        /// <summary>The world box around the mesh drawn (a point at the object when there is none).</summary>
        public Bounds bounds
        {
            get
            {
                Mesh mesh = DrawnMesh();
                if (mesh == null) return new Bounds(transform.position, Vector3.zero);
                Bounds local = mesh.bounds;
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = local.center, e = local.extents;
                Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3(
                        c.x + ((i & 1) == 0 ? -e.x : e.x),
                        c.y + ((i & 2) == 0 ? -e.y : e.y),
                        c.z + ((i & 4) == 0 ? -e.z : e.z));
                    world.Encapsulate(m.MultiplyPoint3x4(corner));
                }
                return world;
            }
        }

        internal virtual Mesh DrawnMesh()
        {
            return null;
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
        internal override Mesh DrawnMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter != null ? filter.sharedMesh : null;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        public Transform[] bones { get; set; } = new Transform[0];

        internal override Mesh DrawnMesh()
        {
            return sharedMesh;
        }
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>How long the trail lasts, in seconds.</summary>
        public float time { get; set; } = 5f;
    }

    public class MeshFilter : Component
    {
        Mesh m_OwnMesh;

        public Mesh sharedMesh { get; set; }

        /// <summary>Like the engine, the first read makes this filter its own copy of the shared mesh.</summary>
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) return null;
                if (!ReferenceEquals(sharedMesh, m_OwnMesh))
                {
                    m_OwnMesh = sharedMesh.Copy();
                    m_OwnMesh.name = sharedMesh.name + " Instance";
                    sharedMesh = m_OwnMesh;
                }
                return m_OwnMesh;
            }
            set
            {
                sharedMesh = value;
                m_OwnMesh = value;
            }
        }

        protected internal override void AfterClone(Component source)
        {
            base.AfterClone(source);
            m_OwnMesh = null;
        }
    }
}
