// Stand-in for the Unity engine: Mesh, BoneWeight and CombineInstance (mesh data, joined for real).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Up to four bones that move a vertex, with their weights.</summary>
    public struct BoneWeight : IEquatable<BoneWeight>
    {
        public int boneIndex0;
        public int boneIndex1;
        public int boneIndex2;
        public int boneIndex3;
        public float weight0;
        public float weight1;
        public float weight2;
        public float weight3;

        public static bool operator ==(BoneWeight a, BoneWeight b) { return a.Equals(b); }
        public static bool operator !=(BoneWeight a, BoneWeight b) { return !a.Equals(b); }

        public bool Equals(BoneWeight other)
        {
            return boneIndex0 == other.boneIndex0 && boneIndex1 == other.boneIndex1
                && boneIndex2 == other.boneIndex2 && boneIndex3 == other.boneIndex3
                && weight0 == other.weight0 && weight1 == other.weight1
                && weight2 == other.weight2 && weight3 == other.weight3;
        }

        public override bool Equals(object other) { return other is BoneWeight && Equals((BoneWeight)other); }

        public override int GetHashCode()
        {
            return boneIndex0 ^ (boneIndex1 << 8) ^ (boneIndex2 << 16) ^ (boneIndex3 << 24) ^ weight0.GetHashCode();
        }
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
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        BoneWeight[] m_BoneWeights = new BoneWeight[0];
        Matrix4x4[] m_Bindposes = new Matrix4x4[0];
        List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
        Bounds m_Bounds;

        public Mesh()
        {
        }

        public int vertexCount { get { return m_Vertices.Length; } }

        // Like the engine, the getters hand out copies and the setters keep copies.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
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

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                if (value < 0) value = 0;
                while (m_SubMeshes.Count > value) m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
                while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]);
            }
        }

        /// <summary>Every sub-mesh's triangles in one list; setting makes a single sub-mesh.</summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] t in m_SubMeshes) all.AddRange(t);
                return all.ToArray();
            }
            set
            {
                int[] t = value ?? new int[0];
                if (!CheckTriangles(t)) return;
                m_SubMeshes = new List<int[]> { (int[])t.Clone() };
                RecalculateBounds();
            }
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            int[] t = triangles ?? new int[0];
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
                return;
            }
            if (!CheckTriangles(t)) return;
            m_SubMeshes[submesh] = (int[])t.Clone();
            RecalculateBounds();
        }

        bool CheckTriangles(int[] t)
        {
            if (t.Length % 3 != 0)
            {
                Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                return false;
            }
            foreach (int i in t)
            {
                if (i < 0 || i >= m_Vertices.Length)
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>Box around the vertices, in the mesh's own space.</summary>
        public Bounds bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                lo = Vector3.Min(lo, v);
                hi = Vector3.Max(hi, v);
            }
            Bounds b = new Bounds();
            b.SetMinMax(lo, hi);
            m_Bounds = b;
        }

        /// <summary>Vertex normals from the triangles around each vertex (weighted by area).</summary>
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            foreach (int[] t in m_SubMeshes)
            {
                for (int i = 0; i + 2 < t.Length; i += 3)
                {
                    Vector3 a = m_Vertices[t[i]], b = m_Vertices[t[i + 1]], c = m_Vertices[t[i + 2]];
                    Vector3 face = Vector3.Cross(b - a, c - a);
                    n[t[i]] += face;
                    n[t[i + 1]] += face;
                    n[t[i + 2]] += face;
                }
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        /// <summary>
        /// Replaces this mesh by the given ones joined: vertices (moved by each instance's matrix
        /// when useMatrices), normals, uvs, bone weights (bone indices shifted past the bind poses
        /// of the meshes before) and bind poses, and the triangles of each instance's sub-mesh with
        /// their indices shifted; one sub-mesh in all when mergeSubMeshes, else one per instance.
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

            bool anyNormals = false, anyUV = false, anyWeights = false;
            foreach (CombineInstance ci in parts)
            {
                anyNormals |= ci.mesh.m_Normals.Length > 0;
                anyUV |= ci.mesh.m_UV.Length > 0;
                anyWeights |= ci.mesh.m_BoneWeights.Length > 0;
            }

            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<BoneWeight> weights = new List<BoneWeight>();
            List<Matrix4x4> binds = new List<Matrix4x4>();
            List<int[]> subMeshes = new List<int[]>();
            List<int> merged = new List<int>();

            foreach (CombineInstance ci in parts)
            {
                Mesh m = ci.mesh;
                int vertexOffset = verts.Count;
                int boneOffset = binds.Count;
                int n = m.m_Vertices.Length;
                Matrix4x4 normalMatrix = ci.transform.inverse.transpose;
                Matrix4x4 inverse = ci.transform.inverse;

                for (int v = 0; v < n; v++)
                {
                    verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(m.m_Vertices[v]) : m.m_Vertices[v]);
                    if (anyNormals)
                    {
                        Vector3 nv = v < m.m_Normals.Length ? m.m_Normals[v] : Vector3.zero;
                        norms.Add(useMatrices ? normalMatrix.MultiplyVector(nv).normalized : nv);
                    }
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

                int[] source = m.m_SubMeshes[ci.subMeshIndex];
                bool flip = useMatrices && ci.transform.determinant < 0f;
                int[] shifted = new int[source.Length];
                for (int t = 0; t + 2 < source.Length; t += 3)
                {
                    shifted[t] = source[t] + vertexOffset;
                    shifted[t + 1] = source[flip ? t + 2 : t + 1] + vertexOffset;
                    shifted[t + 2] = source[flip ? t + 1 : t + 2] + vertexOffset;
                }
                if (mergeSubMeshes) merged.AddRange(shifted);
                else subMeshes.Add(shifted);
            }

            m_Vertices = verts.ToArray();
            m_Normals = norms.ToArray();
            m_UV = uvs.ToArray();
            m_BoneWeights = weights.ToArray();
            m_Bindposes = binds.ToArray();
            if (mergeSubMeshes) subMeshes.Add(merged.ToArray());
            if (subMeshes.Count == 0) subMeshes.Add(new int[0]);
            m_SubMeshes = subMeshes;
            RecalculateBounds();
        }

        /// <summary>A separate copy of all the data (MeshFilter.mesh makes one).</summary>
        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name;
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.m_Normals = (Vector3[])m_Normals.Clone();
            m.m_UV = (Vector2[])m_UV.Clone();
            m.m_BoneWeights = (BoneWeight[])m_BoneWeights.Clone();
            m.m_Bindposes = (Matrix4x4[])m_Bindposes.Clone();
            m.m_SubMeshes = new List<int[]>();
            foreach (int[] t in m_SubMeshes) m.m_SubMeshes.Add((int[])t.Clone());
            m.m_Bounds = m_Bounds;
            return m;
        }
    }
}
