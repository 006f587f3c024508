/*
 * Allows a quiet soft refresh only with no progress overlay and with a realtime current value or a
 * guzhiCacheHasSource cache.
 */
namespace Mivarel.Presentation;

public static class FoundationQuietSoftRefreshPresenter
{
    public static bool ShouldSoftRefresh(bool showProgressOverlay, bool currentIsRealtimeValue, bool guzhiCacheHasSource)
    {
        if (showProgressOverlay)
        {
            return false;
        }

        return currentIsRealtimeValue || guzhiCacheHasSource;
    }
}
