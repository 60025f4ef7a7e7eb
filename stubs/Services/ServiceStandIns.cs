// Part of the service stand-ins: puts every one of them back to its starting state
// (EngineHost.Reset calls it).
namespace Services
{
    public static class ServiceStandIns
    {
        public static void ResetAll()
        {
            AdNetwork.Reset();
            AppStore.Reset();
            ShareService.Reset();
            GamesService.Reset();
            PromoFeed.Clear();
            TimeSource.Reset();
        }
    }
}
