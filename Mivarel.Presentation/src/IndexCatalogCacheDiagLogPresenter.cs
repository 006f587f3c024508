/*
 * Builds the invariant-culture log lines for the startup index catalog cache: one for skipping
 * when the board count is too small, and one that records the applied counts.
 */
using System;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>启动缓存诊断文案。</summary>
public static class IndexCatalogCacheDiagLogPresenter
{
    public static string BuildBoardTooSmallSkipLog(int boardCount)
        => string.Create(CultureInfo.InvariantCulture, $"skip: board too small ({boardCount})");

    /// <summary>
    /// now is written in round-trip "O" format and allocMb with two decimals, so 3.14159 logs as
    /// 3.14; a null savedAtUtc prints as empty.
    /// </summary>
    public static string BuildAppliedStartupLog(
        DateTimeOffset now,
        int board,
        int status,
        int global,
        int valuation,
        int industry,
        string? savedAtUtc,
        double allocMb)
        => string.Create(CultureInfo.InvariantCulture, $"[{now:O}] index-catalog-cache applied board={board} status={status} global={global} valuation={valuation} industry={industry} savedAt={savedAtUtc} allocMb={allocMb:F2} allocKind=perThread");
}
