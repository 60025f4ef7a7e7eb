// Stand-in for the phone's share sheet and the social network share: records what was shared (with
// the image that goes with it) and logs it.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    public static class ShareService
    {
        /// <summary>One entry a share, "channel: text", with " + image path" when an image goes with it.</summary>
        public static readonly List<string> Shared = new List<string>();

        public static void Share(string channel, string text, string imagePath = null)
        {
            string entry = channel + ": " + text + (imagePath == null ? "" : " + " + imagePath);
            Shared.Add(entry);
            Debug.Log("ShareService: " + entry);
        }

        internal static void Reset()
        {
            Shared.Clear();
        }
    }
}
