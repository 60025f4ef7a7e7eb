/*
 * Tests that a SkinnedMeshCombiner on a root object merges the skinned parts under it into one
 * SkinnedMeshRenderer on that root, with an atlas texture. Part and Bone build fixtures under the
 * static root, so each test assigns root before calling either. After the scene starts and steps
 * once, the tests read the merged mesh, bone list, bind poses and the atlas on the shared
 * material.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SkinnedMeshCombinerTests : EngineTest
    {
        /// <summary>
        /// Shared by Part and Bone as the parent of everything they create; each test sets it
        /// first.
        /// </summary>
        static Transform root;

        static GameObject Part(string name, Vector3 at, int textureSize, params Transform[] bones)
        {
            var go = new GameObject(name);
            go.transform.SetParent(root, false);
            go.transform.localPosition = at;
            var smr = go.AddComponent<SkinnedMeshRenderer>();
            var mesh = new Mesh();
            mesh.vertices = new[] { Vector3.zero, Vector3.right, Vector3.one, Vector3.up };
            mesh.uv = new[] { Vector2.zero, Vector2.right, new Vector2(1, 1), Vector2.up };
            // Vertex i is fully weighted to bone i % bones.Length. With two bones the weights run
            // 0,1,0,1; with one bone they are all 0.
            mesh.boneWeights = Enumerable.Range(0, 4).Select(i => new BoneWeight { boneIndex0 = i % bones.Length, weight0 = 1 }).ToArray();
            smr.sharedMesh = mesh;
            smr.bones = bones;
            // A textureSize of 0 leaves mainTexture null, which UntexturedPartJoins relies on.
            smr.sharedMaterial = new Material(Shader.Find("Diffuse")) { mainTexture = textureSize > 0 ? new Texture2D(textureSize, textureSize) : null };
            return go;
        }

        static Transform Bone(string name)
        {
            var t = new GameObject(name).transform;
            t.SetParent(root, false);
            // Height is the name's length, so "Hip" sits at y=3 and "Spine" at y=5. Distinct
            // positions give each bone a different bind pose.
            t.localPosition = new Vector3(0, name.Length, 0);
            return t;
        }

        /// <summary>The parts become one skinned mesh: vertices, shifted bone weights, a bind pose per bone, uvs in the atlas.</summary>
        [Fact]
        public void PartsAreJoinedIntoOneSkinnedMeshWithAnAtlas()
        {
            root = new GameObject("Character").transform;
            Transform hips = Bone("Hip"), spine = Bone("Spine"), neck = Bone("Neck");
            GameObject body = Part("Body", Vector3.zero, 64, hips, spine);
            GameObject head = Part("Head", new Vector3(0, 2, 0), 32, neck);
            root.gameObject.AddComponent<SkinnedMeshCombiner>();
            EngineHost.StartScene();
            EngineHost.Step();

            Assert.True(body == null && head == null);
            var smr = root.GetComponent<SkinnedMeshRenderer>();
            Mesh mesh = smr.sharedMesh;
            Assert.Equal(new[] { hips, spine, neck }, smr.bones);
            // Vertex 6 is the head's third vertex, Vector3.one, moved by the head's local position
            // (0,2,0) to give (1,3,1).
            Assert.Equal(new Vector3(1, 3, 1), mesh.vertices[6]);
            // The body keeps indices 0 and 1. The head's neck index 0 is shifted past the body's
            // two bones to 2.
            Assert.Equal(new[] { 0, 1, 0, 1, 2, 2, 2, 2 }, mesh.boneWeights.Select(w => w.boneIndex0));
            Assert.Equal(smr.bones.Select(b => b.worldToLocalMatrix), mesh.bindposes);

            var atlas = (Texture2D)smr.sharedMaterial.mainTexture;
            // Converts the uvs to atlas pixels so that rectangle sizes can be compared with
            // texture sizes.
            var uv = mesh.uv.Select(p => new Vector2(p.x * atlas.width, p.y * atlas.height)).ToArray();
            // Corners 0 and 2 of a part's quad carry uv (0,0) and (1,1), giving its min x, min y,
            // max x and max y in pixels.
            float[] Box(int first) => new[] { uv[first].x, uv[first].y, uv[first + 2].x, uv[first + 2].y };
            Assert.True(uv.Take(4).All(p => p.x >= uv[0].x && p.y >= uv[0].y && p.x <= uv[2].x && p.y <= uv[2].y));
            Assert.True(uv.Skip(4).All(p => p.x >= uv[4].x && p.y >= uv[4].y && p.x <= uv[6].x && p.y <= uv[6].y));
            float[] a = Box(0), b = Box(4);
            // Each rectangle is exactly its source texture's size, 64 and 32, so the textures are
            // placed unscaled.
            Assert.Equal(new[] { 64f, 64f, 32f, 32f }, new[] { a[2] - a[0], a[3] - a[1], b[2] - b[0], b[3] - b[1] });
            // The two rectangles must be separated along x or along y, meaning they do not
            // overlap.
            Assert.True(a[2] <= b[0] || b[2] <= a[0] || a[3] <= b[1] || b[3] <= a[1]);
            AssertNoExceptions();
        }

        /// <summary>A part without a texture keeps its own atlas rectangle, so the parts after it still join.</summary>
        [Fact]
        public void UntexturedPartJoins()
        {
            root = new GameObject("Character").transform;
            Transform hips = Bone("Hip");
            // Size 0 gives the body no texture.
            Part("Body", Vector3.zero, 0, hips);
            Part("Head", new Vector3(0, 2, 0), 32, hips);
            root.gameObject.AddComponent<SkinnedMeshCombiner>();
            EngineHost.StartScene();
            EngineHost.Step();

            var smr = root.GetComponent<SkinnedMeshRenderer>();
            Assert.NotNull(smr.sharedMaterial);
            // Four uvs per part, so both parts must be present in the merged mesh.
            Assert.Equal(8, smr.sharedMesh.uv.Length);
            AssertNoExceptions();
        }
    }
}
