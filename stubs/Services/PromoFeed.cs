// Stand-in for the promotion feed: there is no promotion until the host or a test sets one.
namespace Services
{
    public static class PromoFeed
    {
        /// <summary>Empty while there is no promotion.</summary>
        public static string Title { get; private set; } = "";
        public static string Description { get; private set; } = "";
        public static string IconUrl { get; private set; } = "";
        public static string ClickUrl { get; private set; } = "";

        public static void Set(string title, string description, string iconUrl, string clickUrl)
        {
            Title       = title ?? "";
            Description = description ?? "";
            IconUrl     = iconUrl ?? "";
            ClickUrl    = clickUrl ?? "";
        }

        public static void Clear()
        {
            Set("", "", "", "");
        }
    }
}
