// Stand-in for the ad network: banners shown or hidden, full-screen ads counted and a rewarded
// video that is ready only when the host or a test says so; nothing is shown, each call is logged.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    public enum Banner { Top, Bottom }

    public static class AdNetwork
    {
        /// <summary>Whether a rewarded video is loaded; set by the host or a test, never by the network.</summary>
        public static bool VideoReady;

        public static int FullScreenAdsShown { get; private set; }

        static readonly HashSet<Banner> bannersShown = new HashSet<Banner>();

        public static void ShowBanner(Banner banner)
        {
            if (bannersShown.Add(banner))
                Debug.Log("AdNetwork: " + banner + " banner shown");
        }

        public static void HideBanner(Banner banner)
        {
            if (bannersShown.Remove(banner))
                Debug.Log("AdNetwork: " + banner + " banner hidden");
        }

        public static void ShowFullScreenAd()
        {
            FullScreenAdsShown++;
            Debug.Log("AdNetwork: full-screen ad shown (" + FullScreenAdsShown + ")");
        }

        /// <summary>
        /// Shows the rewarded video when one is ready and returns its request, which reports the
        /// video watched on a later frame; returns null when no video is ready. The video stays
        /// ready afterwards until the host or a test says otherwise.
        /// </summary>
        public static VideoRequest ShowRewardedVideo()
        {
            if (!VideoReady)
            {
                Debug.Log("AdNetwork: no rewarded video ready");
                return null;
            }
            Debug.Log("AdNetwork: rewarded video shown");
            return new VideoRequest(Time.frameCount);
        }

        internal static void Reset()
        {
            VideoReady         = false;
            bannersShown.Clear();
            FullScreenAdsShown = 0;
        }
    }

    /// <summary>A rewarded video being shown: watched to the end once a frame has passed.</summary>
    public class VideoRequest
    {
        readonly int shownFrame;

        internal VideoRequest(int frame)
        {
            shownFrame = frame;
        }

        public bool IsWatched
        {
            get { return Time.frameCount > shownFrame; }
        }
    }
}
