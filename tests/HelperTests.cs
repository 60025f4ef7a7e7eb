/*
 * Checks CalculateAngle.GetAngle on worked points and the Utils hierarchy searches, both found and
 * not found. The searches run on a small tagged tree: Root > Arm > Hand > Item, plus a second Item
 * directly under Root.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HelperTests : EngineTest
    {
        static Transform Node(string name, string tag, Transform parent)
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        /// <summary>The angle of a line, and searches down and up the hierarchy, found or not.</summary>
        [Fact]
        public void AngleAndHierarchySearches()
        {
            // (0,0)→(1,1) is 45°. (2,3)→(4,1) has dx = 2 and dy = -2, giving -45°, with z ignored.
            // A line straight up is 90°.
            Assert.Equal(45f, CalculateAngle.GetAngle(Vector3.zero, new Vector3(1, 1, 0)), 3);
            Assert.Equal(-45f, CalculateAngle.GetAngle(new Vector3(2, 3, 5), new Vector3(4, 1, 0)), 3);
            Assert.Equal(90f, CalculateAngle.GetAngle(Vector3.zero, new Vector3(0, 3, 0)), 3);

            Transform root = Node("Root", "Respawn", null);
            Transform arm = Node("Arm", "Untagged", root);
            Transform hand = Node("Hand", "Finish", arm);
            Transform deep = Node("Item", "Player", hand);
            Node("Item", "Player", root);

            // The root itself counts as a match for the name search.
            Assert.Same(root, Utils.FindChildByName(root, "Root"));
            // The nested Item under Hand is returned, not the later one directly under Root; Arm
            // was attached to Root before that second Item.
            Assert.Same(deep, Utils.FindChildByName(root, "Item"));
            Assert.Null(Utils.FindChildByName(root, "Leg"));
            Assert.Same(hand, Utils.FindChildByTag(root, "Finish"));
            Assert.Same(deep, Utils.FindChildByTag(root, "Player"));
            // Searching down from Arm never reaches Root's tag, because the child searches only
            // look downward.
            Assert.Null(Utils.FindChildByTag(arm, "Respawn"));
            Assert.Same(root.gameObject, Utils.FindParentByTag(deep, "Respawn"));
            Assert.Same(hand.gameObject, Utils.FindParentByTag(deep, "Finish"));
            // FindParentByTag skips the node it starts from: Hand's own "Finish" tag gives null,
            // and so does Root, which has no parent.
            Assert.Null(Utils.FindParentByTag(hand, "Finish"));
            Assert.Null(Utils.FindParentByTag(root, "Respawn"));
        }
    }
}
