// Stand-in for the phone's share sheet and the social network share: records what was shared and
// logs it.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    public static class ShareService
    {
        /// <summary>One entry a share, "channel: text".</summary>
        public static readonly List<string> Shared = new List<string>();

        public static void Share(string channel, string text)
        {
            Shared.Add(channel + ": " + text);
            Debug.Log("ShareService: " + channel + ": " + text);
        }

        internal static void Reset()
        {
            Shared.Clear();
        }
    }
}
