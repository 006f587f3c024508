/*
 * Decides, from plain flags and counts, whether the main chart already painted can stand in for
 * the requested index while data loads. HasPaintedChartMatching produces the flag that the other
 * three methods take as input. That flag decides whether the old screen stays up during a history
 * fetch, whether finishing is treated as a memory hit, and whether the entry skeleton is shown.
 */
namespace Mivarel.Presentation;

/// <summary>主图骨架/复用门控（WinForms 转发 <c>HasPaintedChartMatching</c> 等）。</summary>
public static class IndexMarketChartSkeletonGatePresenter
{
    /// <summary>
    /// 是否存在与当前请求指数一致且已有日K/分时点位的已绘主图（供 LOADING 门控）。
    /// 宿主勿单靠 <c>minuteSeries</c> 非空：筛选页下 scout 日K 落 minuteSeries 可导致误判已画。
    /// </summary>
    public static bool HasPaintedChartMatching(
        string? seriesCode,
        string? requestCode,
        int dailyBarCount,
        int minutePriceCount)
    {
        // Null or blank codes become empty, and an empty code on either side means no match, so
        // two missing codes never count as equal.
        var pc = (seriesCode ?? string.Empty).Trim();
        var rc = (requestCode ?? string.Empty).Trim();
        if (pc.Length == 0 || rc.Length == 0)
        {
            return false;
        }

        // Codes compare trimmed and case-insensitively, so " sh000001" matches "SH000001".
        if (!string.Equals(pc, rc, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // A matching code alone is not enough; at least one daily bar or one minute price must
        // exist.
        return dailyBarCount > 0 || minutePriceCount > 0;
    }

    /// <summary>拉历史时是否保留当前屏（先拉后清，避免裸白底）。</summary>
    /// <param name="hasPaintedChartMatching">已绘主图是否命中请求码</param>
    /// <param name="useMinutePath">本请求是否走分时路径</param>
    /// <param name="hasMinuteSeries">本地是否已有可用分钟序列</param>
    /// <remarks>
    /// 禁止仅凭「已有主图」在分时路径 Hold 旧画面（minuteSeries 常为 scout 或旧码日K）。
    /// </remarks>
    public static bool ShouldKeepChartDuringLoad(
        bool hasPaintedChartMatching,
        bool useMinutePath,
        bool hasMinuteSeries)
    {
        if (!hasPaintedChartMatching)
        {
            return false;
        }

        // On the minute path, a matching chart is kept only when a usable minute series is already
        // present locally.
        if (useMinutePath && !hasMinuteSeries)
        {
            return false;
        }

        return true;
    }

    /// <summary>FinishAsync 是否按「内存热缓存移出」路径处理。</summary>
    public static bool ShouldTreatAsMemoryHit(bool hasPaintedChartMatching)
        => hasPaintedChartMatching;

    /// <summary>进入/切换详情时是否先显示骨架（避免误杀已高亮指数的叠底交互）。</summary>
    public static bool ShouldShowEnterChartSkeleton(
        bool wasBrowse,
        bool codeChanged,
        bool hasPaintedChartMatching)
    {
        // A painted matching chart suppresses the skeleton even if the code changed. Otherwise the
        // skeleton shows when coming from browse or when switching code.
        if (hasPaintedChartMatching)
            return false;
        return wasBrowse || codeChanged;
    }
}
