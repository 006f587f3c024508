using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Presentation boundary for the native radar panel view-model: the star text, the
/// summary, the gap notice, the radar bars and the radar plan. When no rating row and
/// no detail are available the panel shows the empty-rating copy; otherwise the
/// <c>FundDetailFundRatingPanelPresenter</c> assembles the content carried through here.
/// </summary>
public static class FundDetailNativeRadarPresenter
{
    /// <summary>The shared empty-rating caption. The literal lives once in
    /// <see cref="FundDetailEmptyCopyPresenter.EmptyRatingMessage"/>.</summary>
    public static string EmptyRatingMessage => FundDetailEmptyCopyPresenter.EmptyRatingMessage;

    /// <summary>The shared "open fund detail for the original radar chart" hint text.</summary>
    public const string OpenDetailHintText = "";

    /// <summary>Builds the native radar panel view-model. When both the list row and the
    /// detail are absent the panel shows the empty copy (risk-level memo appended when
    /// the state carries a real reading) with an all-placeholder radar plan; otherwise
    /// the <see cref="FundDetailFundRatingPanelPresenter"/> assembles the summary, bars,
    /// gap notice, radar plan and peer rank.</summary>
    /// <param name="state">Detail state carrying the risk-level text that seeds the
    /// empty-rating memo line (ignored once a row/detail is present).</param>
    /// <param name="listRow">Session-cached rating-list row, or null.</param>
    /// <param name="detail">Per-fund rating detail, or null.</param>
    /// <returns>The native radar visual.</returns>
    public static FundDetailNativeRadarVisual Build(
        FundDetailState? state,
        FundRatingRow? listRow,
        FundRatingDetailSnapshot? detail)
    {
        // Both sources missing is the only path that skips the rating-panel presenter; a single
        // non-null row or detail is enough to take the full path below.
        if (listRow is null && detail is null)
        {
            // The presenter itself owns the radar-empty memo composition: include the
            // supplied risk level only when the state carries a real reading.
            var riskLevel = state?.RiskLevelText?.Trim() ?? string.Empty;
            // A risk text that still shows the loading prefix or the no-risk marker is not a
            // reading, so the memo is left off rather than echoing placeholder copy after the
            // empty caption.
            var showMemo = !string.IsNullOrWhiteSpace(riskLevel)
                           && !riskLevel.Contains(
                               FundDetailChromeTextCopyPresenter.LoadingPrefix,
                               StringComparison.Ordinal)
                           && !riskLevel.Contains(
                               FundDetailNativeRadarCopyPresenter.NoRiskNeedle,
                               StringComparison.Ordinal);
            var summary = showMemo
                ? EmptyRatingMessage + FundDetailNativeRadarCopyPresenter.RiskMemoPrefix + riskLevel
                : EmptyRatingMessage;
            // The empty path always hides the gap notice, bars and polygon, but still passes a
            // concrete all-placeholder plan so the shell never receives a null plan here.
            return new FundDetailNativeRadarVisual(
                "---",
                summary,
                string.Empty,
                false,
                Array.Empty<FundDetailRadarBarVisual>(),
                false,
                string.Empty,
                false,
                FundDetailPolygonRadarPresenter.Build(null, null, null, null, null),
                "---");
        }

        // Only this path reaches the rating-panel presenter; the state's risk text is not used for
        // the memo here.
        var panel = FundDetailFundRatingPanelPresenter.Build(state, listRow, detail);
        // The risk-gap notice takes precedence over the flags notice; with neither, the text is
        // empty, which also turns off the gap-notice flag below.
        var gapNotice = panel.ShowRiskGapNotice
            ? FundDetailEmptyCopyPresenter.RiskGapNotice
            : panel.FlagsNoticeText ?? string.Empty;
        // ShowRadarBars is always false on both paths, so the bars are carried but the shell is
        // told not to populate that row.
        return new FundDetailNativeRadarVisual(
            panel.StarText,
            panel.SummaryText,
            gapNotice,
            !string.IsNullOrWhiteSpace(gapNotice),
            panel.RadarBars,
            false,
            string.Empty,
            panel.ShowRadarPolygon,
            panel.RadarPlan,
            panel.PeerRankText);
    }
}

/// <summary>
/// The native radar panel view-model.
/// </summary>
/// <param name="StarsText">Star row text (placeholder when no rating is available).</param>
/// <param name="SummaryText">Radar summary text.</param>
/// <param name="GapNoticeText">Risk-level / source gap notice (empty when hidden).</param>
/// <param name="ShowGapNotice">True when the shell should render the gap-notice line.</param>
/// <param name="RadarBars">The radar factor bars.</param>
/// <param name="ShowRadarBars">True when the shell should populate the radar bars row.</param>
/// <param name="OpenDetailHint">Open-detail hint text.</param>
/// <param name="ShowRadarPolygon">True when the radar drawing should show.</param>
/// <param name="RadarPlan">The radar render plan, or null.</param>
/// <param name="PeerRankText">The detail peer rank text.</param>
public sealed record FundDetailNativeRadarVisual(
    string StarsText,
    string SummaryText,
    string GapNoticeText,
    bool ShowGapNotice,
    IReadOnlyList<FundDetailRadarBarVisual> RadarBars,
    bool ShowRadarBars,
    string OpenDetailHint,
    bool ShowRadarPolygon = false,
    FundDetailPolygonRadarPlan? RadarPlan = null,
    string PeerRankText = "---")
{
    /// <summary>The radar plan exposed on this visual: the supplied
    /// <see cref="RadarPlan"/> verbatim when present, otherwise an all-placeholder plan
    /// built via <see cref="FundDetailPolygonRadarPresenter.Build"/>.</summary>
    public FundDetailPolygonRadarPlan ResolvedRadarPlan =>
        RadarPlan ?? FundDetailPolygonRadarPresenter.Build(null, null, null, null, null);
}

/// <summary>
/// Per-host-instance tab selection for the native fund-detail right rail, plus the
/// token/version counters that let later fund-detail opens invalidate stale background
/// peer-share and radar prefetch results.
/// </summary>
public sealed class FundDetailNativeRailState
{
    /// <summary>Peer-share prefetch token: incremented on every build start; a
    /// completion applies only when its captured value still equals the committed token.</summary>
    int _peerSharePrefetchToken;

    /// <summary>Radar/summary prefetch version.</summary>
    int _radarPrefetchVersion;

    /// <summary>Currently selected rail tab.</summary>
    public FundDetailNativeRailTab Tab { get; set; }

    /// <summary>The token a 亲兄弟-tab build captures at start; a completion applies
    /// only when its captured value still equals the committed token.</summary>
    public int PeerSharePrefetchToken => Volatile.Read(ref _peerSharePrefetchToken);

    /// <summary>The version a radar build captures at start; a completion applies only
    /// when it still matches the committed version.</summary>
    public int RadarPrefetchVersion => Volatile.Read(ref _radarPrefetchVersion);

    /// <summary>Invalidates outstanding 亲兄弟 peer-share builds. Returns the
    /// committed token.</summary>
    public int BumpPeerSharePrefetchToken() => Interlocked.Increment(ref _peerSharePrefetchToken);

    /// <summary>Invalidates outstanding radar prefetches. Returns the
    /// committed version.</summary>
    public int BumpRadarPrefetchVersion() => Interlocked.Increment(ref _radarPrefetchVersion);

    /// <summary>True when a 亲兄弟 build completion's captured token is still current.</summary>
    public bool MatchesPeerSharePrefetchToken(int token) => token == PeerSharePrefetchToken;

    /// <summary>True when a radar prefetch completion's captured version is still current.</summary>
    public bool MatchesRadarPrefetchVersion(int version) => version == RadarPrefetchVersion;

    /// <summary>Restores the default 亲兄弟 tab selection.</summary>
    public void ResetTab()
    {
        // SameCompany is the default tab, so a reset brings back the peer-list panel.
        Tab = FundDetailNativeRailTab.SameCompany;
    }
}

/// <summary>
/// Selection visual for the native fund-detail right-rail tabs: the active tab and
/// which panels show.
/// </summary>
/// <param name="ActiveTab">Active rail tab.</param>
/// <param name="ShowPeerList">True when the 亲兄弟 panel shows.</param>
/// <param name="ShowNavList">True when the 净值列表 panel shows.</param>
/// <param name="ShowQuoteProfile">True when the 报价详情 panel shows.</param>
/// <param name="ShowRadarPanel">True when the 雷达图 panel shows.</param>
public sealed record FundDetailNativeRailTabVisual(
    FundDetailNativeRailTab ActiveTab,
    bool ShowPeerList,
    bool ShowNavList,
    bool ShowQuoteProfile,
    bool ShowRadarPanel);

/// <summary>
/// Native presenter for the fund-detail rail tabs — panel visibility plus the tab
/// caption sizing values.
/// </summary>
public static class FundDetailNativeRailTabPresenter
{
    /// <summary>Maximum tab caption length.</summary>
    public const int TabMaxChars = 4;

    /// <summary>Exact equal width every caption button is rendered at.</summary>
    public const double TabButtonWidth = 56;

    /// <summary>Builds the tab visual for the active selection.</summary>
    /// <param name="active">Active rail tab.</param>
    /// <returns>The tab visual.</returns>
    public static FundDetailNativeRailTabVisual Build(FundDetailNativeRailTab active)
    {
        // Only the peer list and NAV list depend on the active tab; the quote profile and radar
        // panels are always shown.
        return new FundDetailNativeRailTabVisual(
            active,
            active == FundDetailNativeRailTab.SameCompany,
            active == FundDetailNativeRailTab.NavList,
            true,
            true);
    }

    /// <summary>True when <paramref name="tab"/> is the active tab (drives the
    /// button On/Off visual state).</summary>
    public static bool IsTabActive(FundDetailNativeRailTab tab, FundDetailNativeRailTab active)
    {
        return tab == active;
    }
}

/// <summary>
/// Native presenter for NAV-state numeric text. Guards a user-facing span against
/// '---' rows and extracts the primary number from the board-row slash join.
/// </summary>
public static class FundDetailNativeValueTextPresenter
{
    /// <summary>
    /// Guards a NAV-state numeric text cell: returns <paramref name="preferred"/> when
    /// it carries a real reading, the <paramref name="fallback"/> otherwise, else '---'.
    /// </summary>
    public static string PreferDisplayText(string preferred, string fallback)
    {
        // Any text containing "---" counts as a placeholder, even if it also carries digits, so it
        // falls through to the fallback.
        if (!string.IsNullOrWhiteSpace(preferred) && !preferred.Contains("---", StringComparison.Ordinal))
        {
            return preferred.Trim();
        }

        if (!string.IsNullOrWhiteSpace(fallback) && !fallback.Contains("---", StringComparison.Ordinal))
        {
            return fallback.Trim();
        }

        return "---";
    }

    /// <summary>
    /// Extracts the trailing date segment of the '·'-separated header subtitle;
    /// falls back to '---' when the last segment is not a date.
    /// </summary>
    public static string ExtractSetupDateText(string subtitleText)
    {
        if (string.IsNullOrWhiteSpace(subtitleText))
        {
            return "---";
        }

        // Only the last non-empty segment is checked, so a subtitle whose date sits earlier in the
        // string still yields "---".
        var parts = subtitleText.Split('·', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (parts.Length == 0)
        {
            return "---";
        }

        var tail = parts[^1];
        // Invariant culture keeps the result independent of the machine locale; the tail is
        // returned as typed, not reformatted.
        return DateTime.TryParse(tail, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _)
            ? tail
            : "---";
    }

    /// <summary>Extracts the leading rise reading (e.g. <c>+0.0240</c>) from a board
    /// row's <c>rise / percent</c> join; empty when unavailable.</summary>
    public static string ExtractPrimaryChangeText(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return string.Empty;
        }

        // Only the text before the first slash is kept, so "+0.0240 / 0.11%" gives "+0.0240".
        var head = text.Split('/')[0].Trim();
        return string.IsNullOrWhiteSpace(head) ? string.Empty : head;
    }

    /// <summary>Extracts the primary percent token (e.g. <c>-0.11%</c>) ending at the
    /// first percent sign of <paramref name="text"/>; empty when unavailable.</summary>
    public static string ExtractPrimaryPercentText(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return string.Empty;
        }

        var percentIndex = text.IndexOf('%');
        // An index of 0 means the percent sign is first, with no number before it.
        if (percentIndex <= 0)
        {
            return string.Empty;
        }

        var start = percentIndex - 1;
        // Walks left over digits, '.', '+' and '-', so "涨 -0.11%" gives "-0.11%"; a stray sign run
        // such as "--%" passes this scan unchanged.
        while (start >= 0)
        {
            var ch = text[start];
            if (!char.IsDigit(ch) && ch != '.' && ch != '-' && ch != '+')
            {
                break;
            }

            start--;
        }

        start++;
        // When the character before '%' is not numeric, start moves back to percentIndex and the
        // result is empty.
        return start >= percentIndex ? string.Empty : text[start..(percentIndex + 1)];
    }

    /// <summary>Parses the signed number immediately preceding the first percent sign of
    /// <paramref name="text"/>; 0 when unavailable.</summary>
    public static double ParsePrimaryPercent(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return 0d;
        }

        var percentIndex = text.IndexOf('%');
        if (percentIndex <= 0)
        {
            return 0d;
        }

        // This uses the same backward scan as ExtractPrimaryPercentText but stops before the
        // percent sign; "-0.11%" parses to -0.11.
        var start = percentIndex - 1;
        while (start >= 0)
        {
            var ch = text[start];
            if (!char.IsDigit(ch) && ch != '.' && ch != '-' && ch != '+')
            {
                break;
            }

            start--;
        }

        start++;
        if (start >= percentIndex)
        {
            return 0d;
        }

        // A token that the scan accepts but that is not a number, such as "+-", parses to 0
        // instead of throwing.
        return double.TryParse(
            text[start..percentIndex],
            System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture,
            out var value)
            ? value
            : 0d;
    }

    /// <summary>Parses a signed quote reading (rise / percent). Tries the percent token
    /// first, then falls back to the leading numeric token; 0 when unavailable.</summary>
    public static double ParseSignedNumber(string text)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return 0d;
        }

        var fromPercent = ParsePrimaryPercent(text);
        // Any text containing '%' keeps the percent result even when it is zero, so "0.00%" never
        // falls through to the leading-number path.
        if (FundDetailTrendScalarPresenter.IsMeaningfullyNonZero(fromPercent) || text.Contains('%'))
        {
            return fromPercent;
        }

        // Only a leading '+' is stripped; "+0.0240 元" parses to 0.024 through the forward scan
        // below.
        var trimmed = text.Trim().TrimStart('+');
        var index = 0;
        while (index < trimmed.Length)
        {
            var ch = trimmed[index];
            if (!char.IsDigit(ch) && ch != '.' && ch != '-' && ch != '+')
            {
                break;
            }

            index++;
        }

        if (index <= 0)
        {
            return 0d;
        }

        return double.TryParse(
            trimmed[..index],
            System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture,
            out var value)
            ? value
            : 0d;
    }

    /// <summary>True when a cached 估值 trend has no time-axis ratios and its time
    /// span and point count mark it as a stale dense non-continuous series.</summary>
    public static bool IsStaleNonContinuousGuZhiCache(FundDetailGuZhiTrendChartData chart)
    {
        // Caches that carry time-axis ratios, or have fewer than two points to span, are never
        // treated as stale.
        if (chart.XRatios is { Count: > 0 } || chart.Times.Count < 2)
        {
            return false;
        }

        return FundDetailTrendHitTestPresenter.IsStaleDenseNonContinuousCache(
            FundDetailTrendHitTestPresenter.ResolveSpanDays(chart.Times[0], chart.Times[^1]),
            chart.Times.Count);
    }

    /// <summary>True when every board-row date/nav/rise cell is empty — the gate for
    /// the legacy board-row quote fallback.</summary>
    public static bool IsLegacyBoardQuoteEmpty(
        string latestDate,
        string latestNav,
        string accNav,
        string riseText,
        string risePctText)
    {
        return string.IsNullOrWhiteSpace(latestDate)
               && string.IsNullOrWhiteSpace(latestNav)
               && string.IsNullOrWhiteSpace(accNav)
               && string.IsNullOrWhiteSpace(riseText)
               && string.IsNullOrWhiteSpace(risePctText);
    }
}
