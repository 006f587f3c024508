/*
 * Builds a read-only diagnostic of the local history manifest for one market, and drives the heal
 * flow that schedules lagging funds for history warmup. HistManifestDiagnosticReloadController
 * collects the data root, threshold, market label, watch codes and manifest snapshot from its
 * host. HistManifestDiagnosticPresenter.Build then turns these into stale rows, summary and detail
 * text. HistManifestDiagnosticHealFlowPresenter.TryBegin turns that state into a capped list of
 * codes to schedule, and EvaluatePoll compares a later rebuilt state with the panel session's
 * deadline to decide whether to keep polling, report alignment or give up.
 * HistManifestHealController does the host-side scheduling, and
 * HistManifestDiagnosticCopyPresenter supplies every user-visible string.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;
using Mivarel.Application.Ui;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Each member pairs a UiMessages key with built-in default text, and each Format method fills that
/// text with CultureInfo.InvariantCulture, so the output does not depend on the current thread
/// culture.
/// </summary>
public static class HistManifestDiagnosticCopyPresenter
{
    public static string Title => UiMessages.Get("HistManifestTitle", "本地历史目录监控");

    public static string OpenFailed => UiMessages.Get("HistManifestOpenFailed", "无法打开本地历史目录监控");

    public static string MetricMarket => UiMessages.Get("HistManifestMetricMarket", "市场");

    public static string MetricIndexed => UiMessages.Get("HistManifestMetricIndexed", "已登记");

    public static string MetricWatch => UiMessages.Get("HistManifestMetricWatch", "监测");

    public static string MetricStale => UiMessages.Get("HistManifestMetricStale", "落后");

    public static string ActionHeal => UiMessages.Get("HistManifestActionHeal", "补洞");

    public static string ActionRefresh => UiMessages.Get("HistManifestActionRefresh", "刷新结果");

    public static string StatusDateInvalid => UiMessages.Get("HistManifestStatusDateInvalid", "日期无效");

    public static string StatusMaxLagging => UiMessages.Get("HistManifestStatusMaxLagging", "max 落后");

    public static string StatusUnregistered => UiMessages.Get("HistManifestStatusUnregistered", "未登记");

    /// <summary>
    /// Appended right after a market's count by BuildMarketBreakdownText when that count is zero or
    /// negative.
    /// </summary>
    public static string NotLoadedNote => UiMessages.Get("HistManifestNotLoadedNote", "（未加载）");

    /// <summary>
    /// Shown in the summary in place of a blank or whitespace active version.
    /// </summary>
    public static string VersionUnknown => UiMessages.Get("HistManifestVersionUnknown", "(未知)");

    /// <summary>
    /// Shown in the summary in place of a blank market label.
    /// </summary>
    public static string MarketAllThree => UiMessages.Get("HistManifestMarketAllThree", "三市场");

    public static string NoSchedulableStale => UiMessages.Get("HistManifestNoSchedulableStale", "没有可调度的落后基金。");

    public static string HealCompletedAligned => UiMessages.Get("HistManifestHealCompletedAligned", "补洞完成，监测列表已对齐。");

    /// <summary>
    /// Chosen by BuildHealScheduledStatus only when the stale total exceeds the cap and the
    /// scheduled count has reached it. For example, 350 stale funds with cap 200 give arguments
    /// (200, 350, 200).
    /// </summary>
    public static string FormatHealScheduledCapped(int scheduledCount, int staleTotal, int cap)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatHealScheduledCapped", "已调度历史补洞 {0} 只（落后 {1}，本轮上限 {2}），请等待或点「刷新结果」。"),
            scheduledCount,
            staleTotal,
            cap);
    }

    public static string FormatHealScheduled(int scheduledCount)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatHealScheduled", "已调度历史补洞 {0} 只，请等待或点「刷新结果」。"),
            scheduledCount);
    }

    /// <summary>
    /// The two note arguments follow their counts with no separator. They are either empty or
    /// NotLoadedNote, as chosen by BuildMarketBreakdownText.
    /// </summary>
    public static string FormatMarketBreakdown(
        int publicVisible,
        int collectiveVisible,
        string collectiveNote,
        int privateVisible,
        string privateNote)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatMarketBreakdown", "看板可见：公募 {0} · 集合理财 {1}{2} · 私募 {3}{4}"),
            publicVisible,
            collectiveVisible,
            collectiveNote,
            privateVisible,
            privateNote);
    }

    /// <summary>
    /// Arguments fill placeholders {0} to {7} in declaration order. BuildSummaryText has already
    /// substituted defaults for a blank market or version.
    /// </summary>
    public static string FormatSummary(
        string marketText,
        string versionText,
        int indexedCount,
        int watchCount,
        int boardVisibleFundCount,
        string marketBreakdown,
        string thresholdIso,
        int staleCount)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get(
                "HistManifestFormatSummary",
                "市场={0}；active={1}；manifest 已索引 {2} 只；监测 {3} 只（看板可见 {4}）；{5}；max_date 早于 {6} 或未索引：{7} 只。"),
            marketText,
            versionText,
            indexedCount,
            watchCount,
            boardVisibleFundCount,
            marketBreakdown,
            thresholdIso,
            staleCount);
    }

    public static string FormatDetailAllAligned(string thresholdIso)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatDetailAllAligned", "监测列表内 fund 的 hist max_date 均 ≥ {0}（或已索引且未落后）。"),
            thresholdIso);
    }

    public static string FormatDetailThresholdHeader(string thresholdIso)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatDetailThresholdHeader", "阈值 max_date ≥ {0} 视为已对齐（只读诊断，不自动全量拉 hist）。"),
            thresholdIso);
    }

    public static string FormatDetailMoreOmitted(int omittedCount)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatDetailMoreOmitted", "... 另有 {0} 只未列出"),
            omittedCount);
    }

    public static string FormatWatchTooltip(int watchCount, int boardVisibleFundCount)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatWatchTooltip", "监测 {0}（含本市场看板可见 {1}）"),
            watchCount,
            boardVisibleFundCount);
    }

    public static string FormatBoardNotLoadedHint(string market)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatBoardNotLoadedHint", " 当前「{0}」看板未加载，请先打开该市场净值看板后再刷新。"),
            market);
    }

    public static string FormatLagCriteria(string threshold)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatLagCriteria", "落后判定：监测列表中的基金，若本地历史目录监控里没有（未登记），或登记的最晚日期早于 {0}，即计入落后。"),
            threshold);
    }

    public static string FormatLagCriteriaStats(int indexedCount, string market, int watchCount, int boardVisibleFundCount, int healCap)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatLagCriteriaStats", "已登记={0} 为目录全局只数；当前市场={1}；监测={2}（看板可见 {3}）=持仓∪自选∪本市场看板；补洞每轮最多 {4} 只。"),
            indexedCount,
            market,
            watchCount,
            boardVisibleFundCount,
            healCap);
    }

    public static string FormatAlignedNoHeal(string market)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatAlignedNoHeal", "「{0}」监测列表已对齐，无需补洞。"),
            market);
    }

    public static string FormatBoardNotLoadedNoWatch(string market)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatBoardNotLoadedNoWatch", "「{0}」看板未加载，暂无监测码。"),
            market);
    }

    public static string FormatFoundStale(string market, int staleCount, int unindexed, int behind)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatFoundStale", "「{0}」发现落后 {1} 只（未登记 {2} + 日期落后 {3}），可点「补洞」。"),
            market,
            staleCount,
            unindexed,
            behind);
    }

    public static string FormatStillStale(int staleCount)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatStillStale", "仍有 {0} 只落后（可能仍在后台合并），可再点「补洞」或「刷新结果」。"),
            staleCount);
    }

    public static string FormatHealingProgress(int staleCount)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatHealingProgress", "补洞中… 剩余 {0} 只落后/未登记。"),
            staleCount);
    }

    public static string FormatHealScheduledMidStatus(int count)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("HistManifestFormatHealScheduledMidStatus", "已调度历史补洞：{0} 只，完成后请再开本地历史目录监控核对"),
            count);
    }
}

/// <summary>
/// Result of HealFlowPresenter.TryBegin. Rejected leaves ScheduleCodes empty, DataRoot null,
/// ThresholdYmd 0 and StartPoll false. Ok sets both Accepted and StartPoll to true.
/// </summary>
public sealed class HistManifestDiagnosticHealBeginResult
{
    public HistManifestDiagnosticHealBeginResult(
        bool accepted,
        string? statusText,
        IReadOnlyList<string>? scheduleCodes,
        string? dataRoot,
        int thresholdYmd,
        bool startPoll)
    {
        Accepted = accepted;
        StatusText = statusText;
        // A null list becomes an empty array, so callers can read ScheduleCodes.Count without a
        // null check.
        ScheduleCodes = scheduleCodes ?? Array.Empty<string>();
        DataRoot = dataRoot;
        ThresholdYmd = thresholdYmd;
        StartPoll = startPoll;
    }

    public bool Accepted { get; }

    public string? StatusText { get; }

    public IReadOnlyList<string> ScheduleCodes { get; }

    public string? DataRoot { get; }

    public int ThresholdYmd { get; }

    public bool StartPoll { get; }

    /// <summary>
    /// TryBegin passes no text when it rejects for a null state, a zero stale count or a heal
    /// already in flight. It passes NoSchedulableStale only when the stale rows yield no codes.
    /// </summary>
    public static HistManifestDiagnosticHealBeginResult Rejected(string? statusText = null)
        => new(false, statusText, null, null, 0, false);

    public static HistManifestDiagnosticHealBeginResult Ok(
        string statusText,
        IReadOnlyList<string> scheduleCodes,
        string dataRoot,
        int thresholdYmd)
        => new(true, statusText, scheduleCodes, dataRoot, thresholdYmd, true);
}

/// <summary>
/// Flags telling the panel what to do after one poll. Noop and Progress set every flag false.
/// Aligned sets all flags true except HealEnabled. Expired sets every flag true except
/// PushMidStatus.
/// </summary>
public sealed class HistManifestDiagnosticHealPollResult
{
    public HistManifestDiagnosticHealPollResult(
        HistManifestDiagnosticHealPollKind kind,
        string? statusText,
        bool clearHealInFlight,
        bool stopPoll,
        bool healEnabled,
        bool marketEnabled,
        bool pushMidStatus)
    {
        Kind = kind;
        StatusText = statusText;
        ClearHealInFlight = clearHealInFlight;
        StopPoll = stopPoll;
        HealEnabled = healEnabled;
        MarketEnabled = marketEnabled;
        PushMidStatus = pushMidStatus;
    }

    public HistManifestDiagnosticHealPollKind Kind { get; }

    public string? StatusText { get; }

    public bool ClearHealInFlight { get; }

    public bool StopPoll { get; }

    public bool HealEnabled { get; }

    public bool MarketEnabled { get; }

    public bool PushMidStatus { get; }
}

public static class HistManifestDiagnosticHealFlowPresenter
{
    public const int DefaultPollSeconds = 60;

    public static HistManifestDiagnosticHealBeginResult TryBegin(
        HistManifestDiagnosticState? state,
        bool healInFlight,
        string? dataRoot)
    {
        // These rejections carry no status text, so the panel shows nothing new.
        if (state is null || state.StaleFundCount <= 0 || healInFlight)
        {
            return HistManifestDiagnosticHealBeginResult.Rejected();
        }

        // StaleRows arrive sorted by fund code from Build, so the codes taken are the first ones
        // alphabetically, up to HealScheduleCap.
        var scheduleCodes = HistManifestDiagnosticPresenter.TakeHealScheduleCodes(state.StaleRows);
        if (scheduleCodes.Count == 0)
        {
            return HistManifestDiagnosticHealBeginResult.Rejected(HistManifestDiagnosticCopyPresenter.NoSchedulableStale);
        }

        // This value matches HealScheduleCap, the default cap TakeHealScheduleCodes used just
        // above, so the capped message reports the same limit that cut the list. For example, 350
        // stale funds give 200 codes and the capped text, while 120 give 120 codes and the plain
        // text.
        const int cap = 200;
        var scheduledStatus = HistManifestDiagnosticPresenter.BuildHealScheduledStatus(scheduleCodes.Count, state.StaleFundCount, cap);
        return HistManifestDiagnosticHealBeginResult.Ok(
            scheduledStatus,
            scheduleCodes,
            dataRoot!,
            state.ThresholdMaxDateYmd);
    }

    /// <summary>
    /// The checks run in a fixed order: null state gives Noop, zero stale gives Aligned, a passed
    /// deadline gives Expired, and anything else gives Progress. For example, if polling was armed
    /// at T with 60 seconds and a poll at T+61s still finds 5 stale funds, the result is Expired
    /// with the still-stale text for 5.
    /// </summary>
    public static HistManifestDiagnosticHealPollResult EvaluatePoll(
        HistManifestDiagnosticState? state,
        HistManifestPanelSessionState session,
        DateTimeOffset utcNow)
    {
        // The session is required even when the state is null and it is never consulted.
        ArgumentNullException.ThrowIfNull(session);

        if (state is null)
        {
            return new HistManifestDiagnosticHealPollResult(
                HistManifestDiagnosticHealPollKind.Noop,
                null,
                false,
                false,
                false,
                false,
                false);
        }

        // Alignment is tested before expiry, so a poll after the deadline that finds nothing stale
        // still reports completion rather than timeout.
        if (state.StaleFundCount <= 0)
        {
            return new HistManifestDiagnosticHealPollResult(
                HistManifestDiagnosticHealPollKind.Aligned,
                HistManifestDiagnosticCopyPresenter.HealCompletedAligned,
                true,
                true,
                false,
                true,
                true);
        }

        // The test uses >=, so a poll landing exactly on the deadline counts as expired. A session
        // whose deadline is still the default value is expired at once.
        if (session.IsPollExpired(utcNow))
        {
            return new HistManifestDiagnosticHealPollResult(
                HistManifestDiagnosticHealPollKind.Expired,
                HistManifestDiagnosticCopyPresenter.FormatStillStale(state.StaleFundCount),
                true,
                true,
                true,
                true,
                false);
        }

        // With every flag false, the heal stays in flight and polling continues with only the
        // remaining count refreshed.
        return new HistManifestDiagnosticHealPollResult(
            HistManifestDiagnosticHealPollKind.Progress,
            HistManifestDiagnosticCopyPresenter.FormatHealingProgress(state.StaleFundCount),
            false,
            false,
            false,
            false,
            false);
    }
}

public static class HistManifestDiagnosticPresenter
{
    /// <summary>
    /// Caps the number of stale rows written into the detail text. It does not limit the rows kept
    /// in state or scheduled for heal.
    /// </summary>
    private const int DetailRowLimit = 24;
    public const int HealScheduleCap = 200;

    /// <summary>
    /// Each distinct watched code becomes a stale row if the snapshot has no entry for it, if its
    /// max date cannot be parsed, or if its max date is below the threshold. The watch count
    /// reported is the count after normalization, and the indexed count is the whole manifest.
    /// </summary>
    public static HistManifestDiagnosticState Build(
        HistManifestSnapshot snapshot,
        IReadOnlyList<string> watchFundCodes,
        int thresholdMaxDateYmd,
        string marketLabel = "",
        int boardVisibleFundCount = 0,
        int publicBoardVisibleCount = 0,
        int collectiveBoardVisibleCount = 0,
        int privateBoardVisibleCount = 0)
    {
        ArgumentNullException.ThrowIfNull(snapshot);
        ArgumentNullException.ThrowIfNull(watchFundCodes);

        // Blank codes are dropped, the rest are trimmed, and duplicates differing only in case
        // keep their first spelling. For example, [" 000001", "000001", "", "ABC", "abc"] becomes
        // ["000001", "ABC"].
        var normalized = watchFundCodes
            .Where(static code => !string.IsNullOrWhiteSpace(code))
            .Select(static code => code.Trim())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();
        var staleRows = new List<HistManifestStaleFundRow>(normalized.Length);

        foreach (var fundCode in normalized)
        {
            // A null entry is treated the same as a missing one: the row is unregistered and shows
            // dashes for kind, dates and source.
            if (!snapshot.Funds.TryGetValue(fundCode, out var entry) || entry is null)
            {
                staleRows.Add(new HistManifestStaleFundRow(
                    fundCode,
                    "-",
                    "-",
                    "-",
                    "-",
                    HistManifestDiagnosticCopyPresenter.StatusUnregistered));
                continue;
            }

            // Gives 0 for a blank or unparseable date, which the next test reports as an invalid
            // date, not as lagging.
            var maxDateYmd = TradeDateIsoToYmd(entry.MaxDate);
            // yyyymmdd integers sort in date order, so a plain integer compare works: 20240105 <
            // 20240110 marks the fund as lagging. With a threshold of 0, only invalid dates land
            // here.
            if (maxDateYmd <= 0 || maxDateYmd < thresholdMaxDateYmd)
            {
                staleRows.Add(new HistManifestStaleFundRow(
                    fundCode,
                    entry.Kind,
                    entry.MinDate,
                    entry.MaxDate,
                    entry.Source,
                    maxDateYmd <= 0
                        ? HistManifestDiagnosticCopyPresenter.StatusDateInvalid
                        : HistManifestDiagnosticCopyPresenter.StatusMaxLagging));
            }
        }

        // The sort makes both the detail listing and the heal schedule order deterministic,
        // whatever order the watch list arrived in.
        staleRows.Sort(static (left, right) =>
            string.Compare(left.FundCode, right.FundCode, StringComparison.OrdinalIgnoreCase));

        // Thresholds below 19900101, including 0, display as "-".
        var thresholdIso = TradeDateYmdToIso(thresholdMaxDateYmd);
        var marketBreakdown = BuildMarketBreakdownText(
            publicBoardVisibleCount,
            collectiveBoardVisibleCount,
            privateBoardVisibleCount);
        var summary = BuildSummaryText(
            snapshot.ActiveVersion,
            snapshot.Funds.Count,
            normalized.Length,
            staleRows.Count,
            thresholdIso,
            marketLabel,
            boardVisibleFundCount,
            marketBreakdown);

        // marketLabel has a default of "", but a caller may pass null, so the label is normalized
        // to empty here.
        return new HistManifestDiagnosticState(
            snapshot.ActiveVersion,
            snapshot.Funds.Count,
            thresholdMaxDateYmd,
            normalized.Length,
            staleRows.Count,
            staleRows,
            summary,
            BuildDetailText(staleRows, thresholdIso),
            marketLabel ?? string.Empty,
            boardVisibleFundCount,
            thresholdIso,
            publicBoardVisibleCount,
            collectiveBoardVisibleCount,
            privateBoardVisibleCount,
            marketBreakdown);
    }

    /// <summary>
    /// Returns the codes of the first cap rows in the order given. A cap of zero or less, or an
    /// empty list, gives an empty array. For example, 350 rows with the default cap give 200 codes.
    /// </summary>
    public static IReadOnlyList<string> TakeHealScheduleCodes(
        IReadOnlyList<HistManifestStaleFundRow> staleRows,
        int cap = HealScheduleCap)
    {
        ArgumentNullException.ThrowIfNull(staleRows);
        if (cap <= 0 || staleRows.Count == 0)
        {
            return Array.Empty<string>();
        }

        var take = Math.Min(cap, staleRows.Count);
        var codes = new string[take];
        for (var index = 0; index < take; index++)
        {
            codes[index] = staleRows[index].FundCode;
        }

        return codes;
    }

    /// <summary>
    /// The capped text needs both conditions. With 200 scheduled of 350, it is used. With 150 of
    /// 150, or 150 of 350, the plain count text is used instead.
    /// </summary>
    public static string BuildHealScheduledStatus(int scheduledCount, int staleTotal, int cap = HealScheduleCap)
    {
        if (staleTotal > cap && scheduledCount >= cap)
        {
            return HistManifestDiagnosticCopyPresenter.FormatHealScheduledCapped(scheduledCount, staleTotal, cap);
        }

        return HistManifestDiagnosticCopyPresenter.FormatHealScheduled(scheduledCount);
    }

    /// <summary>
    /// Builds fixed key=value text with no UiMessages lookup, so the log line reads the same in
    /// every UI language.
    /// </summary>
    public static string BuildLogLine(HistManifestDiagnosticState state)
    {
        return $"hist-manifest diag active={state.ActiveVersion} indexed={state.IndexedFundCount} watch={state.WatchFundCount} stale={state.StaleFundCount} threshold={state.ThresholdMaxDateYmd} market={state.UniverseLabel} boardVisible={state.BoardVisibleFundCount} public={state.PublicBoardVisibleCount} collective={state.CollectiveBoardVisibleCount} private={state.PrivateBoardVisibleCount}";
    }

    /// <summary>
    /// Only the collective and private counts can get NotLoadedNote. The public count is always
    /// shown bare, even when it is zero.
    /// </summary>
    public static string BuildMarketBreakdownText(int publicVisible, int collectiveVisible, int privateVisible)
    {
        var collectiveNote = collectiveVisible <= 0 ? HistManifestDiagnosticCopyPresenter.NotLoadedNote : string.Empty;
        var privateNote = privateVisible <= 0 ? HistManifestDiagnosticCopyPresenter.NotLoadedNote : string.Empty;
        return HistManifestDiagnosticCopyPresenter.FormatMarketBreakdown(
            publicVisible,
            collectiveVisible,
            collectiveNote,
            privateVisible,
            privateNote);
    }

    /// <summary>
    /// A blank version falls back to VersionUnknown and is otherwise used untrimmed. A blank label
    /// falls back to MarketAllThree and is otherwise trimmed.
    /// </summary>
    private static string BuildSummaryText(
        string? activeVersion,
        int indexedCount,
        int watchCount,
        int staleCount,
        string thresholdIso,
        string? marketLabel,
        int boardVisibleFundCount,
        string marketBreakdown)
    {
        var version = string.IsNullOrWhiteSpace(activeVersion)
            ? HistManifestDiagnosticCopyPresenter.VersionUnknown
            : activeVersion;
        var market = string.IsNullOrWhiteSpace(marketLabel)
            ? HistManifestDiagnosticCopyPresenter.MarketAllThree
            : marketLabel.Trim();

        return HistManifestDiagnosticCopyPresenter.FormatSummary(
            market,
            version,
            indexedCount,
            watchCount,
            boardVisibleFundCount,
            marketBreakdown,
            thresholdIso,
            staleCount);
    }

    /// <summary>
    /// With no stale rows, returns a single all-aligned sentence. Otherwise it writes a header, a
    /// blank line, and up to DetailRowLimit tab-separated rows, then an omitted-count line. For
    /// example, 30 rows list 24 and report 6 more.
    /// </summary>
    private static string BuildDetailText(IReadOnlyList<HistManifestStaleFundRow> staleRows, string thresholdIso)
    {
        if (staleRows.Count == 0)
        {
            return HistManifestDiagnosticCopyPresenter.FormatDetailAllAligned(thresholdIso);
        }

        var builder = new System.Text.StringBuilder();
        builder.AppendLine(HistManifestDiagnosticCopyPresenter.FormatDetailThresholdHeader(thresholdIso));
        builder.AppendLine();
        var take = Math.Min(staleRows.Count, DetailRowLimit);
        for (var index = 0; index < take; index++)
        {
            var row = staleRows[index];
            builder.AppendLine(FormattableString.Invariant(
                $"{row.FundCode}\t{row.Status}\tmax={row.MaxDate}\t{row.Kind}\t{row.Source}"));
        }

        if (staleRows.Count > DetailRowLimit)
        {
            builder.AppendLine(HistManifestDiagnosticCopyPresenter.FormatDetailMoreOmitted(staleRows.Count - DetailRowLimit));
        }

        // TrimEnd drops the trailing line break added by the last AppendLine.
        return builder.ToString().TrimEnd();
    }

    /// <summary>
    /// Parses with the invariant culture, so it accepts any date form that culture allows, not only
    /// yyyy-MM-dd. For example, "2024-03-05" gives 20240305, while blank or unparseable input gives
    /// 0.
    /// </summary>
    internal static int TradeDateIsoToYmd(string? iso)
    {
        if (string.IsNullOrWhiteSpace(iso))
        {
            return 0;
        }

        if (DateOnly.TryParse(iso, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        return 0;
    }

    /// <summary>
    /// Splits the integer by digit position. For example, 20240305 gives year 2024, month 3 and day
    /// 5, printed as "2024-03-05".
    /// </summary>
    private static string TradeDateYmdToIso(int ymd)
    {
        if (ymd < 19900101)
        {
            return "-";
        }

        var year = ymd / 10000;
        var month = (ymd / 100) % 100;
        var day = ymd % 100;
        return FormattableString.Invariant($"{year:0000}-{month:00}-{day:00}");
    }
}

public sealed class HistManifestDiagnosticReloadResult
{
    public HistManifestDiagnosticReloadResult(
        HistManifestDiagnosticState state,
        bool boardLoaded,
        string logLine)
    {
        // A null state throws, while a null log line becomes empty, so LogLine is never null.
        State = state ?? throw new ArgumentNullException(nameof(state));
        BoardLoaded = boardLoaded;
        LogLine = logLine ?? string.Empty;
    }

    public HistManifestDiagnosticState State { get; }

    public bool BoardLoaded { get; }

    public string LogLine { get; }
}

/// <summary>
/// Reload asks its host for the root, threshold, label, watch codes and snapshot, in that order,
/// then builds the state and logs it once through the host.
/// </summary>
public sealed class HistManifestDiagnosticReloadController
{
    private readonly IHistManifestDiagnosticReloadHost _host;

    public HistManifestDiagnosticReloadController(IHistManifestDiagnosticReloadHost host)
    {
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    public HistManifestDiagnosticReloadResult Reload(ChromeNavUniverse market)
    {
        var dataRoot = _host.ResolveDataRoot();
        var thresholdYmd = _host.ResolveThresholdYmd();
        var marketLabel = _host.ResolveMarketLabel(market);
        // Reports through out parameters how many watched codes come from the board and whether
        // that market's board was loaded.
        var watchFundCodes = _host.BuildDiagnosticWatchFundCodes(market, out var boardVisibleFundCount, out var boardLoaded);
        var snapshot = _host.LoadSnapshot(dataRoot);
        // Only the selected market's breakdown slot receives the board-visible count, and the
        // other two get 0. For example, Collective with 40 visible gives public 0, collective 40
        // and private 0, and the private slot then shows NotLoadedNote.
        var publicVisible = market == ChromeNavUniverse.Public ? boardVisibleFundCount : 0;
        var collectiveVisible = market == ChromeNavUniverse.Collective ? boardVisibleFundCount : 0;
        var privateVisible = market == ChromeNavUniverse.Private ? boardVisibleFundCount : 0;
        var state = HistManifestDiagnosticPresenter.Build(
            snapshot,
            watchFundCodes,
            thresholdYmd,
            marketLabel,
            boardVisibleFundCount,
            publicVisible,
            collectiveVisible,
            privateVisible);

        // boardLoaded is appended here and not by BuildLogLine, so it appears only in reload logs.
        var logLine = HistManifestDiagnosticPresenter.BuildLogLine(state) + $" boardLoaded={boardLoaded}";
        _host.LogNavStore(logLine);
        return new HistManifestDiagnosticReloadResult(state, boardLoaded, logLine);
    }
}

public sealed class HistManifestHealController
{
    private readonly IHistManifestHealHost _host;

    public HistManifestHealController(IHistManifestHealHost host)
    {
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    /// <summary>
    /// Each argument left at its default is resolved from the host. The call returns silently when
    /// there is no root or no funds, or when nothing is behind the threshold. Otherwise it logs the
    /// lagging funds, schedules their warmup and logs the count. It sets the panel status only when
    /// asked.
    /// </summary>
    public void TryHealWatchList(
        string? dataRoot = null,
        IReadOnlyList<string>? fundCodes = null,
        int thresholdYmd = 0,
        string logTag = "hist-watch-heal",
        bool updateMidStatus = false)
    {
        var root = string.IsNullOrWhiteSpace(dataRoot)
            ? _host.ResolveDataRoot()
            : dataRoot.Trim();
        // A threshold of zero or less means the host's threshold is used.
        var threshold = thresholdYmd > 0 ? thresholdYmd : _host.ResolveThresholdYmd();
        // Only a null list triggers the host's watch list. An explicit empty list ends the call
        // early.
        var funds = fundCodes ?? _host.BuildWatchFundCodes();
        if (funds.Count == 0 || string.IsNullOrWhiteSpace(root))
        {
            return;
        }

        var behind = _host.ListFundsBehind(root, funds, threshold);
        if (behind.Count == 0)
        {
            return;
        }

        _host.LogStaleFunds(root, behind, threshold, logTag);
        _host.ScheduleWarmup(root, behind, threshold);
        _host.LogNavStore($"{logTag} scheduled count={behind.Count} threshold={threshold}");
        if (updateMidStatus)
        {
            _host.SetStatus(HistManifestDiagnosticCopyPresenter.FormatHealScheduledMidStatus(behind.Count));
        }
    }

    /// <summary>
    /// Favorites are warmed as a whole, without first filtering for lagging ones. The watch-list
    /// heal then runs with the same root and threshold. With no favorites, the watch-list heal
    /// alone runs, using host defaults.
    /// </summary>
    public void ScheduleFavoriteWarmup()
    {
        var favorites = _host.ReadFavoriteFundCodes();
        if (favorites.Count == 0)
        {
            TryHealWatchList(logTag: "hist-watch-heal-after-favorites");
            return;
        }

        var root = _host.ResolveDataRoot();
        var threshold = _host.ResolveThresholdYmd();
        _host.LogStaleFunds(root, favorites, threshold, "favorite-funds");
        _host.ScheduleWarmup(root, favorites, threshold);
        TryHealWatchList(root, thresholdYmd: threshold, logTag: "hist-watch-heal-after-favorites");
    }

    /// <summary>
    /// Acts only when the manifest reports no funds. It then reads the active version and, if one
    /// is found, schedules a reconcile of that version's directory. A read failure is logged only
    /// when it carries an error message.
    /// </summary>
    public void TryScheduleReconcileIfNeeded()
    {
        var dataRoot = _host.ResolveDataRoot();
        var fundCount = _host.LoadManifestFundCount(dataRoot);
        if (fundCount > 0)
        {
            return;
        }

        if (!_host.TryReadActiveVersion(dataRoot, out var activeVersion, out var error))
        {
            if (!string.IsNullOrWhiteSpace(error))
            {
                _host.LogWarn("hist-manifest reconcile skip: " + error);
            }
            return;
        }

        if (string.IsNullOrWhiteSpace(activeVersion))
        {
            return;
        }

        // The version directory is expected under the data root as versions/<activeVersion>.
        var versionDir = Path.Combine(dataRoot, "versions", activeVersion);
        _host.ScheduleVersionReconcile(dataRoot, activeVersion, versionDir);
        _host.LogNavStore("hist-manifest reconcile scheduled active=" + activeVersion);
    }
}

/// <summary>
/// Mutable heal-poll state for one panel session, read by EvaluatePoll through IsPollExpired. For
/// example, ArmPollSeconds(60, T) sets the deadline to T+60s, and a poll at exactly T+60s counts as
/// expired.
/// </summary>
public sealed class HistManifestPanelSessionState
{
    public DateTimeOffset PollDeadline { get; set; }

    public bool HealInFlight { get; set; }

    public bool SuppressMarketChange { get; set; }

    public bool IsPollExpired(DateTimeOffset utcNow) => utcNow >= PollDeadline;

    public void ArmPollSeconds(int seconds, DateTimeOffset utcNow) =>
        PollDeadline = utcNow.AddSeconds(seconds);

    /// <summary>
    /// Resetting PollDeadline to its default places it before any real time, so IsPollExpired
    /// returns true until the poll is armed again.
    /// </summary>
    public void Clear()
    {
        PollDeadline = default;
        HealInFlight = false;
        SuppressMarketChange = false;
    }
}
