/*
 * Merges the skinned meshes found under this object into one SkinnedMeshRenderer on it when it
 * starts. Each source mesh's bone weights are shifted past the bones gathered before it, and its
 * bones are appended. Its texture goes into a list for a single atlas, and its source object is
 * destroyed. The merged mesh's UVs are then remapped into each mesh's atlas rectangle, and bones,
 * weights and bind poses are set last.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinnedMeshCombiner : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SkinnedMeshRenderer[] meshes = GetComponentsInChildren<SkinnedMeshRenderer>();
        List<Transform> bones = new List<Transform>();
        List<BoneWeight> boneWeights = new List<BoneWeight>();
        List<CombineInstance> combiners = new List<CombineInstance>();
        List<Texture2D> textures = new List<Texture2D>();
        int subMeshCount = 0;
        // One slot for each sub-mesh; the slots are indexed by mesh.
        foreach (SkinnedMeshRenderer r in meshes) subMeshCount += r.sharedMesh.subMeshCount;

        int[] meshVertexCounts = new int[subMeshCount];
        int boneOffset = 0;
        for (int j = 0; j < meshes.Length; j++)
        {
            SkinnedMeshRenderer smr = meshes[j];
            BoneWeight[] meshBoneweight = smr.sharedMesh.boneWeights;

            foreach (BoneWeight bw in meshBoneweight)
            {
                BoneWeight bWeight = bw;

                // Bone indices are local to each renderer's bones array; adding the count already
                // collected points them into the combined list. For example, if the first mesh has
                // 20 bones, the second mesh's index 3 becomes 23.
                bWeight.boneIndex0 += boneOffset;
                bWeight.boneIndex1 += boneOffset;
                bWeight.boneIndex2 += boneOffset;
                bWeight.boneIndex3 += boneOffset;
                boneWeights.Add(bWeight);

            }
            boneOffset += smr.bones.Length;

            foreach (Transform bone in smr.bones)
            {
                bones.Add(bone);
            }

            // A mesh without a texture adds a blank one, so each mesh keeps its atlas rectangle.
            Texture2D texture = smr.GetComponent<Renderer>().material.mainTexture as Texture2D;
            textures.Add(texture != null ? texture : new Texture2D(1, 1));

            CombineInstance ci = new CombineInstance();
            ci.mesh = smr.sharedMesh;
            meshVertexCounts[j] = ci.mesh.vertexCount;
            // The world matrix bakes each part's placement into the merged vertices.
            ci.transform = smr.transform.localToWorldMatrix;
            combiners.Add(ci);

            // Destroy takes effect after the current update, so the rest of Start still runs with
            // these objects present.
            Destroy(smr.gameObject);
        }

        List<Matrix4x4> bindposes = new List<Matrix4x4>();
        for (int i = 0; i < bones.Count; i++)
        {
            bindposes.Add(bones[i].worldToLocalMatrix * transform.worldToLocalMatrix);
        }

        SkinnedMeshRenderer r2 = gameObject.AddComponent<SkinnedMeshRenderer>();
        r2.sharedMesh = new Mesh();
        // Sub-meshes are merged into one, so one material covers them all. Vertices follow the
        // order of the combiners, which the UV loop relies on.
        r2.sharedMesh.CombineMeshes(combiners.ToArray(), true, true);

        Texture2D tex = new Texture2D(128, 128);
        // PackTextures returns one rectangle per input texture, in the same order and in 0 to 1
        // atlas coordinates.
        Rect[] rects = tex.PackTextures(textures.ToArray(), 0);

        Vector2[] uvs = r2.sharedMesh.uv;
        Vector2[] atlasUVS = new Vector2[uvs.Length];
        int meshNumber = 0; int vertNumber = 0;
        for (int j = 0; j < atlasUVS.Length; j++)
        {
            // The meshes' vertex ranges follow each other; when j reaches the current mesh's end
            // the next rect is used.
            if (j >= meshVertexCounts[meshNumber] + vertNumber)
            {
                vertNumber += meshVertexCounts[meshNumber];
                meshNumber++;
            }
            // Lerp maps a 0 to 1 UV into the rectangle, so u 0.5 in a rect from 0.5 to 1 becomes
            // 0.75. UVs outside 0 to 1 are clamped.
            atlasUVS[j].x = Mathf.Lerp(rects[meshNumber].xMin, rects[meshNumber].xMax, uvs[j].x);
            atlasUVS[j].y = Mathf.Lerp(rects[meshNumber].yMin, rects[meshNumber].yMax, uvs[j].y);
        }

        Material mat = new Material(Shader.Find("Diffuse"));
        mat.mainTexture = tex;
        r2.sharedMesh.uv = atlasUVS;

        r2.sharedMaterial = mat;

        r2.bones = bones.ToArray();
        r2.sharedMesh.boneWeights = boneWeights.ToArray();
        r2.sharedMesh.bindposes = bindposes.ToArray();
        r2.sharedMesh.RecalculateBounds();
    }


}
