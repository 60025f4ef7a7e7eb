// Stand-in for the app store's in-app purchases: every purchase answers unpaid (cancelled); only
// a test's own call may let the next one be paid.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    public static class AppStore
    {
        /// <summary>Makes the next purchase, and only that one, answer paid. Set only by tests.</summary>
        public static bool NextPurchasePaid;

        /// <summary>The product of every purchase asked for, in order.</summary>
        public static readonly List<string> Requested = new List<string>();

        /// <summary>Returns true when the purchase was paid.</summary>
        public static bool Purchase(string productId)
        {
            Requested.Add(productId);
            bool paid = NextPurchasePaid;
            NextPurchasePaid = false;
            Debug.Log("AppStore: purchase of " + productId + (paid ? " paid" : " not paid (cancelled)"));
            return paid;
        }

        internal static void Reset()
        {
            NextPurchasePaid = false;
            Requested.Clear();
        }
    }
}
