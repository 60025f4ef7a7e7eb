// Stand-in for the Unity engine: GUIText, GUI, GUIStyle and Gizmos (nothing is drawn; what would be drawn is recorded).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A text on the screen: its text and its own font material (for the colour).</summary>
    public class GUIText : Behaviour
    {
        Material m_Material;

        public string text { get; set; } = "";

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(Shader.Find("GUI/Text Shader"));
                    m_Material.name = "Font Material";
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        protected internal override void AfterClone(Component source)
        {
            base.AfterClone(source);
            if (m_Material != null) m_Material = new Material(m_Material);
        }
    }

    /// <summary>How a GUI text looks (nothing of it is used here).</summary>
    public class GUIStyle
    {
    }

    public static class GUI
    {
        /// <summary>A label drawn by GUI.Label: its text.</summary>
        public struct LabelCall
        {
            public string text;
        }

        static int s_Frame = -1;

        /// <summary>The labels drawn during the latest frame's OnGUI (cleared when a new frame draws).</summary>
        public static readonly List<LabelCall> Labels = new List<LabelCall>();

        internal static void Reset()
        {
            Labels.Clear();
            s_Frame = -1;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Time.frameCount != s_Frame)
            {
                Labels.Clear();
                s_Frame = Time.frameCount;
            }
            Labels.Add(new LabelCall { text = text });
        }
    }

    public static class Gizmos
    {
        /// <summary>A gizmo drawing: "Line" or "WireSphere" (with its radius), with its colour.</summary>
        public struct Call
        {
            public string kind;
            public Color color;
            public float radius;
        }

        /// <summary>Every gizmo drawn so far, in order (a test clears it).</summary>
        public static readonly List<Call> Calls = new List<Call>();

        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Calls.Add(new Call { kind = "Line", color = color });
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Calls.Add(new Call { kind = "WireSphere", color = color, radius = radius });
        }
    }
}
