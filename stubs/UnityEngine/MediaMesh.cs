// Stand-in for the Unity engine: Mesh, BoneWeight and CombineInstance (mesh data, joined for real).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Up to four bones that move a vertex, with the first one's weight.</summary>
    public struct BoneWeight
    {
        public int boneIndex0;
        public int boneIndex1;
        public int boneIndex2;
        public int boneIndex3;
        public float weight0;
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

        /// <summary>Triangles are not kept here, so every mesh counts as one sub-mesh.</summary>
        public int subMeshCount { get { return 1; } }

        /// <summary>Nothing reads bounds here, so there is nothing to recalculate.</summary>
        public void RecalculateBounds()
        {
        }

        /// <summary>
        /// Replaces this mesh by the given ones joined into one sub-mesh, as SkinnedMeshCombiner
        /// asks: vertices moved by each instance's matrix, uvs, bone weights (bone indices shifted
        /// past the bind poses of the meshes before) and bind poses.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<BoneWeight> weights = new List<BoneWeight>();
            List<Matrix4x4> binds = new List<Matrix4x4>();

            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                int boneOffset = binds.Count;
                for (int v = 0; v < m.m_Vertices.Length; v++)
                {
                    verts.Add(ci.transform.MultiplyPoint3x4(m.m_Vertices[v]));
                    uvs.Add(v < m.m_UV.Length ? m.m_UV[v] : Vector2.zero);
                    BoneWeight w = v < m.m_BoneWeights.Length ? m.m_BoneWeights[v] : new BoneWeight();
                    w.boneIndex0 += boneOffset;
                    w.boneIndex1 += boneOffset;
                    w.boneIndex2 += boneOffset;
                    w.boneIndex3 += boneOffset;
                    weights.Add(w);
                }

                // A bind pose maps the moved vertices as it mapped the original ones.
                Matrix4x4 inverse = ci.transform.inverse;
                foreach (Matrix4x4 bp in m.m_Bindposes) binds.Add(bp * inverse);
            }

            m_Vertices = verts.ToArray();
            m_UV = uvs.ToArray();
            m_BoneWeights = weights.ToArray();
            m_Bindposes = binds.ToArray();
        }
    }
}
