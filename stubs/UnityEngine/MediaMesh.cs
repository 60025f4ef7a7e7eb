// Stand-in for the Unity engine: Mesh, BoneWeight and CombineInstance (mesh data, joined for real).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Up to four bones that move a vertex, with their weights.</summary>
    public struct BoneWeight
    {
        public int boneIndex0;
        public int boneIndex1;
        public int boneIndex2;
        public int boneIndex3;
        public float weight0;
        public float weight1;
        public float weight2;
        public float weight3;
    }

    /// <summary>One mesh (one of its sub-meshes) to join, with the matrix that places it.</summary>
    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        BoneWeight[] m_BoneWeights = new BoneWeight[0];
        Matrix4x4[] m_Bindposes = new Matrix4x4[0];

        public int vertexCount { get { return m_Vertices.Length; } }

        // Like the engine, the getters hand out copies and the setters keep copies.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_UV.Clone(); }
            set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public BoneWeight[] boneWeights
        {
            get { return (BoneWeight[])m_BoneWeights.Clone(); }
            set { m_BoneWeights = value == null ? new BoneWeight[0] : (BoneWeight[])value.Clone(); }
        }

        public Matrix4x4[] bindposes
        {
            get { return (Matrix4x4[])m_Bindposes.Clone(); }
            set { m_Bindposes = value == null ? new Matrix4x4[0] : (Matrix4x4[])value.Clone(); }
        }

        /// <summary>How many sub-meshes: one for a new mesh; triangles are not kept here, so only the count is.</summary>
        public int subMeshCount { get; private set; } = 1;

        /// <summary>Nothing reads bounds here, so there is nothing to recalculate.</summary>
        public void RecalculateBounds()
        {
        }

        /// <summary>
        /// Replaces this mesh by the given ones joined: vertices (moved by each instance's matrix
        /// when useMatrices), uvs, bone weights (bone indices shifted past the bind poses of the
        /// meshes before) and bind poses; one sub-mesh in all when mergeSubMeshes, else one per
        /// instance.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            List<CombineInstance> parts = new List<CombineInstance>();
            for (int i = 0; i < combine.Length; i++)
            {
                if (combine[i].mesh == null)
                {
                    Debug.LogError("Combine mesh instance " + i + " is null.");
                    continue;
                }
                if (combine[i].subMeshIndex < 0 || combine[i].subMeshIndex >= combine[i].mesh.subMeshCount)
                {
                    Debug.LogError("Submesh index " + combine[i].subMeshIndex + " is invalid for mesh " + combine[i].mesh.name);
                    continue;
                }
                parts.Add(combine[i]);
            }

            bool anyUV = false, anyWeights = false;
            foreach (CombineInstance ci in parts)
            {
                anyUV |= ci.mesh.m_UV.Length > 0;
                anyWeights |= ci.mesh.m_BoneWeights.Length > 0;
            }

            List<Vector3> verts = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<BoneWeight> weights = new List<BoneWeight>();
            List<Matrix4x4> binds = new List<Matrix4x4>();

            foreach (CombineInstance ci in parts)
            {
                Mesh m = ci.mesh;
                int boneOffset = binds.Count;
                int n = m.m_Vertices.Length;
                Matrix4x4 inverse = ci.transform.inverse;

                for (int v = 0; v < n; v++)
                {
                    verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(m.m_Vertices[v]) : m.m_Vertices[v]);
                    if (anyUV) uvs.Add(v < m.m_UV.Length ? m.m_UV[v] : Vector2.zero);
                    if (anyWeights)
                    {
                        BoneWeight w = v < m.m_BoneWeights.Length ? m.m_BoneWeights[v] : new BoneWeight();
                        w.boneIndex0 += boneOffset;
                        w.boneIndex1 += boneOffset;
                        w.boneIndex2 += boneOffset;
                        w.boneIndex3 += boneOffset;
                        weights.Add(w);
                    }
                }

                // A bind pose maps the moved vertices as it mapped the original ones.
                foreach (Matrix4x4 bp in m.m_Bindposes) binds.Add(useMatrices ? bp * inverse : bp);
            }

            m_Vertices = verts.ToArray();
            m_UV = uvs.ToArray();
            m_BoneWeights = weights.ToArray();
            m_Bindposes = binds.ToArray();
            subMeshCount = mergeSubMeshes || parts.Count == 0 ? 1 : parts.Count;
        }
    }
}
