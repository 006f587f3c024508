/*
 * Holds two fixed delay constants and formats one log line that reports per-overlay prewarm
 * durations under the WarmActionOverlays key.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>对应 WinForms Program.WarmupActionOverlaysBackground 文案契约，不绑定桌面计时器。</summary>
public static class ActionOverlayDeferredTimingPresenter
{
    public const int DelayMs = 900;
    public const int GuzhiDeferredDelayMs = 700;

    /// <summary>
    /// Formatting with InvariantCulture keeps the numbers free of culture-specific formatting.
    /// Timings left out by the caller print as 0, so every line carries all nine keys.
    /// </summary>
    public static string BuildTimingLog(
        string isoNow,
        long seasonMs,
        long compareMs,
        long smartPickMs,
        long announcementMs,
        long privatePeMs,
        long trendMs = 0,
        long researchMs = 0,
        long portfolioMs = 0,
        long timerBuyMs = 0) =>
        string.Create(CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm-deferred key=WarmActionOverlays seasonMs={seasonMs} compareMs={compareMs} smartPickMs={smartPickMs} announcementMs={announcementMs} privatePeMs={privatePeMs} trendMs={trendMs} researchMs={researchMs} portfolioMs={portfolioMs} timerBuyMs={timerBuyMs}");
}
