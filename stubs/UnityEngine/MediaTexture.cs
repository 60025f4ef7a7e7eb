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
        /// Packs the textures into this one, which becomes the atlas (power-of-two sides, no
        /// larger than maximumAtlasSize; the textures are scaled down by halves when they do not
        /// fit). Returns each texture's rectangle in 0..1 atlas space, in the given order, with
        /// padding pixels between neighbours.
        /// </summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048)
        {
            if (textures == null) throw new ArgumentNullException("textures");
            int count = textures.Length;
            Rect[] rects = new Rect[count];
            if (count == 0) return rects;
            if (maximumAtlasSize < 1) maximumAtlasSize = 1;
            padding = Math.Max(0, padding);

            for (float scale = 1f; ; scale *= 0.5f)
            {
                int[] w = new int[count], h = new int[count];
                int largest = 1;
                for (int i = 0; i < count; i++)
                {
                    w[i] = textures[i] == null ? 0 : Math.Max(textures[i].width > 0 ? 1 : 0, (int)(textures[i].width * scale));
                    h[i] = textures[i] == null ? 0 : Math.Max(textures[i].height > 0 ? 1 : 0, (int)(textures[i].height * scale));
                    largest = Math.Max(largest, Math.Max(w[i], h[i]));
                }
                int side = 1;
                while (side < largest) side *= 2;
                if (side > maximumAtlasSize) continue;

                int atlasW = side, atlasH = side;
                while (atlasW <= maximumAtlasSize && atlasH <= maximumAtlasSize)
                {
                    int[] px, py;
                    if (ShelfPack(w, h, padding, atlasW, atlasH, out px, out py))
                    {
                        m_Width = atlasW;
                        m_Height = atlasH;
                        for (int i = 0; i < count; i++)
                        {
                            rects[i] = new Rect((float)px[i] / atlasW, (float)py[i] / atlasH, (float)w[i] / atlasW, (float)h[i] / atlasH);
                        }
                        return rects;
                    }
                    if (atlasW <= atlasH) atlasW *= 2;
                    else atlasH *= 2;
                }
                if (largest <= 1 && scale < 1e-6f)
                {
                    // Even single pixels do not fit: give up with everything at the origin.
                    m_Width = m_Height = maximumAtlasSize;
                    return rects;
                }
            }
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
