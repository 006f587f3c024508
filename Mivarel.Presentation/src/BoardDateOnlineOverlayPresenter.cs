/*
 * Decides whether the board's latest-date caption should be overlaid with a newer snapshot as-of
 * date, and builds per-row date patches for board rows that lag behind it. Evaluate produces a
 * Decision, and BuildRowDatePatches returns nothing unless that Decision says to overlay, so
 * callers evaluate first and pass the result on. Dates are parsed through the staleness presenter
 * and written back as yyyy-MM-dd in the invariant culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 当前榜单现场在线补算时：用快照 as-of 覆盖各区榜单截面的最新交易日（展示层口径）。
/// </summary>
public static class BoardDateOnlineOverlayPresenter
{
    public readonly record struct Decision(
        bool ShouldOverlayCaption,
        DateOnly? BoardMaxLatestDate,
        DateOnly? SnapshotAsOfDate,
        string? OverlayCaptionText,
        string? HintText);

    /// <summary>单行日期覆盖（按基金代码匹配板上行）。</summary>
    public readonly record struct RowDatePatch(
        string Code,
        string LatestDateText,
        string? PrevDateText);

    public static Decision Evaluate(DateOnly? boardMaxLatestDate, string? snapshotAsOfText)
    {
        // With no board date there is nothing to compare, so every field stays null.
        if (boardMaxLatestDate is not { } boardMax)
            return new Decision(false, null, null, null, null);

        if (!NavBinLocalStalenessPresenter.TryParseBoardLatestDate(snapshotAsOfText, out var asOf))
            return new Decision(false, boardMax, null, null, null);

        // An overlay applies only when the snapshot is strictly newer. An equal or later board
        // date still records both dates but sets no caption.
        if (boardMax >= asOf)
            return new Decision(false, boardMax, asOf, null, null);

        var liveYmd = asOf.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        var localYmd = boardMax.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        var overlay = BoardDateOnlineOverlayCopyPresenter.FormatOverlayHint(localYmd, liveYmd);
        // OverlayCaptionText holds only the live date, while the hint names both the live and the
        // local date.
        return new Decision(true, boardMax, asOf, liveYmd, overlay);
    }

    public static Decision EvaluateFromLatestDateTexts(
        IEnumerable<string?> boardLatestDateTexts,
        string? snapshotAsOfText)
        => Evaluate(
            NavBinLocalStalenessPresenter.TryGetMaxLatestDate(boardLatestDateTexts),
            snapshotAsOfText);

    /// <summary>
    /// 仅覆盖本地板各行「最新日」落后于快照 as-of 的行；prev 取快照中的前一日（可解析时）。
    /// </summary>
    public static IReadOnlyList<RowDatePatch> BuildRowDatePatches(
        Decision decision,
        IEnumerable<(string Code, string LatestDateText)> boardRows,
        IReadOnlyDictionary<string, (string LatestDateText, string? PrevDateText)> snapshotByCode)
    {
        ArgumentNullException.ThrowIfNull(boardRows);
        ArgumentNullException.ThrowIfNull(snapshotByCode);

        if (!decision.ShouldOverlayCaption)
            return Array.Empty<RowDatePatch>();

        var patches = new List<RowDatePatch>();
        var seen = new HashSet<string>(StringComparer.Ordinal);
        foreach (var row in boardRows)
        {
            // Blank and repeated codes are skipped, so only the first row with a given code can
            // yield a patch.
            if (string.IsNullOrWhiteSpace(row.Code) || !seen.Add(row.Code))
                continue;
            if (!snapshotByCode.TryGetValue(row.Code, out var live))
                continue;
            if (!NavBinLocalStalenessPresenter.TryParseBoardLatestDate(live.LatestDateText, out var asOf))
                continue;
            // A local date that fails to parse counts as behind, so such rows are patched as well.
            if (NavBinLocalStalenessPresenter.TryParseBoardLatestDate(row.LatestDateText, out var localLatest)
                && localLatest >= asOf)
                continue;

            var latestYmd = asOf.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string? prevYmd = null;
            if (NavBinLocalStalenessPresenter.TryParseBoardLatestDate(live.PrevDateText, out var livePrev))
                prevYmd = livePrev.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            patches.Add(new RowDatePatch(row.Code, latestYmd, prevYmd));
        }

        return patches;
    }
}
