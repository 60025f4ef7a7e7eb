// Stand-in for the Unity engine: Texture and Texture2D (sizes only, no pixels; PackTextures lays out a real atlas).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    public sealed class Texture2D : Texture
    {
        int m_Width;
        int m_Height;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public override int width { get { return m_Width; } }
        public override int height { get { return m_Height; } }

        /// <summary>
        /// Packs the textures into this one, which becomes the atlas: power-of-two sides, grown
        /// until they fit. Returns each texture's rectangle in 0..1 atlas space, in the given
        /// order, with padding pixels between neighbours.
        /// </summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding)
        {
            int count = textures.Length;
            int[] w = new int[count], h = new int[count];
            int side = 1;
            for (int i = 0; i < count; i++)
            {
                w[i] = textures[i].width;
                h[i] = textures[i].height;
                while (side < Math.Max(w[i], h[i])) side *= 2;
            }

            int atlasW = side, atlasH = side;
            int[] px, py;
            while (!ShelfPack(w, h, padding, atlasW, atlasH, out px, out py))
            {
                if (atlasW <= atlasH) atlasW *= 2;
                else atlasH *= 2;
            }

            m_Width = atlasW;
            m_Height = atlasH;
            Rect[] rects = new Rect[count];
            for (int i = 0; i < count; i++)
            {
                rects[i] = new Rect((float)px[i] / atlasW, (float)py[i] / atlasH, (float)w[i] / atlasW, (float)h[i] / atlasH);
            }
            return rects;
        }

        // Rows ("shelves") of textures, tallest first; false when they do not fit.
        static bool ShelfPack(int[] w, int[] h, int padding, int atlasW, int atlasH, out int[] px, out int[] py)
        {
            int count = w.Length;
            px = new int[count];
            py = new int[count];
            List<int> order = new List<int>();
            for (int i = 0; i < count; i++) order.Add(i);
            order.Sort((a, b) => h[b] != h[a] ? h[b].CompareTo(h[a]) : (w[b] != w[a] ? w[b].CompareTo(w[a]) : a.CompareTo(b)));

            int x = 0, y = 0, shelfHeight = 0;
            foreach (int i in order)
            {
                if (w[i] > atlasW) return false;
                if (x > 0 && x + w[i] > atlasW)
                {
                    y += shelfHeight + padding;
                    x = 0;
                    shelfHeight = 0;
                }
                if (y + h[i] > atlasH) return false;
                px[i] = x;
                py[i] = y;
                x += w[i] + padding;
                shelfHeight = Math.Max(shelfHeight, h[i]);
            }
            return true;
        }
    }
}
