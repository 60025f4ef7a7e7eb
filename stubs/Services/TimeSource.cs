// Stand-in for the date service the game asks for today's date: the machine's clock, which a test
// may replace by a fixed time or by no time at all.
using System;

namespace Services
{
    public static class TimeSource
    {
        static bool      useClock = true;
        static DateTime? fixedNow;

        /// <summary>The current local time; null when the source has none.</summary>
        public static DateTime? Now
        {
            get { return useClock ? DateTime.Now : fixedNow; }
        }

        /// <summary>
        /// Fixes Now at the given time (it does not advance); null means the source has no time,
        /// as when the service cannot be reached. ServiceStandIns.ResetAll goes back to the clock.
        /// </summary>
        public static void Set(DateTime? now)
        {
            useClock = false;
            fixedNow = now;
        }

        internal static void Reset()
        {
            useClock = true;
            fixedNow = null;
        }
    }
}
