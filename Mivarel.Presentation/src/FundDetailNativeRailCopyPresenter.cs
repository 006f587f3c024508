namespace Mivarel.Presentation;

/// <summary>
/// Copy/format helpers for the native fund-detail right rail.
/// </summary>
public static class FundDetailNativeRailCopyPresenter
{
    /// <summary>Bare rating-sidecar heading (no fund-code token).</summary>
    public const string FundRatingBare = "基金评级";

    /// <summary>Rating-sidecar heading: the bare <see cref="FundRatingBare"/>
    /// label when no code resolved, otherwise <c>{FundRatingBare}：{code}</c>.</summary>
    /// <param name="fundCode">Linked fund code (null/blank allowed).</param>
    /// <returns>The heading text.</returns>
    public static string FormatFundRating(string? fundCode)
    {
        // A blank code falls back to the bare heading, so no dangling colon appears.
        return string.IsNullOrWhiteSpace(fundCode)
            ? FundRatingBare
            : $"基金评级：{fundCode}";
    }

    /// <summary>Native rail heading, e.g.
    /// <c>详情右栏：亲兄弟 1 只（全量目录·...）</c>.</summary>
    /// <param name="tabLabel">Active tab caption.</param>
    /// <param name="count">Assembled row count.</param>
    /// <param name="snapshotNote">Shared disclosed-NAV snapshot sub-note.</param>
    /// <returns>The heading text.</returns>
    public static string FormatPeerList(
        string tabLabel,
        int count,
        string snapshotNote)
    {
        return $"详情右栏：{tabLabel} {count} 只（全量目录·{snapshotNote}）";
    }

    /// <summary>Shared sub-note for peer/NAV rail tabs: the latest NAV date at board
    /// time + the disclosed-NAV snapshot caveat. Empty/unknown dates fall back to the
    /// caveat alone.</summary>
    /// <param name="latestDateText">Latest NAV date text at board time.</param>
    /// <returns>The snapshot sub-note.</returns>
    public static string FormatPeerSnapshotNote(string? latestDateText)
    {
        var date = latestDateText ?? string.Empty;
        // Dates that are blank or contain the "---" placeholder are omitted, leaving only the
        // caveat "已披露净值·看板快照".
        var datePrefix = string.IsNullOrWhiteSpace(date) || date.Contains("---", StringComparison.Ordinal)
            ? string.Empty
            : $"截至 {date.Trim()} ";

        return $"{datePrefix}已披露净值·看板快照";
    }
}
