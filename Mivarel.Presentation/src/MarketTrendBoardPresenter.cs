/*
 * Turns MarketEmaBoardRow records and MarketEmaConclusionSnapshot data into display text, sort
 * orders, tones and chart readout strips for a market trend board, with no UI type involved. Row
 * text flows through ToRow, which merges stance wording, a de-duplicated signal note and a
 * structure badge into one list line. Snapshot text combines structure flags normalized by
 * NormalizeFlag, per-index broken or channel checks, and a theme-lead assessment that compares a
 * growth-vane index with broad-base indices. BuildChartReadoutStrip and BuildMarketReadoutStrip
 * assemble these into three lights plus advice and scenario copy. All members are static; the only
 * shared state is constants and read-only keyword sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application.Market;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 行业走向展示逻辑：与 WinForms 解耦，供屏幕快照与 UI 共用。
/// </summary>
public static class MarketTrendBoardPresenter
{
    /// <summary>
    /// Placeholder for a missing value. Fallback produces it for blank input, and many methods
    /// compare against it with ordinal equality to treat a stance as absent, so changing it changes
    /// that detection everywhere.
    /// </summary>
    public const string EmptyText = "---";
    /// <summary>
    /// IsStale flags data only when the lag is strictly greater than this, so a lag of 6 days is
    /// stale and a lag of 5 days is not.
    /// </summary>
    public const int FreshnessWarnDays = 5;
    /// <summary>
    /// Caps both TakeConclusionTop and TakeDisplayTop at three rows per list.
    /// </summary>
    public const int LeaderBoardCount = 3;

    /// <summary>
    /// Localized through UiMessages by key; the Chinese literal is used as the default text.
    /// </summary>
    public static string NoDataHint => UiMessages.Get("MarketTrendBoardNoDataHint", "暂无趋势数据，请确认服务端已生成结构结论。");
    /// <summary>
    /// Limit on peak-watch entries across boards and catalog items together, not per list.
    /// </summary>
    public const int PeakWatchCount = 3;

    /// <summary>
    /// Keeps the input order unchanged; a null or empty input yields an empty list rather than
    /// null.
    /// </summary>
    public static IReadOnlyList<MarketTrendRow> BuildIndexRows(IReadOnlyList<MarketEmaBoardRow>? rows)
    {
        if (rows is null || rows.Count == 0) return [];
        return [.. rows.Select(ToRow)];
    }

    /// <summary>
    /// Sorts by StanceSortKey descending, then ChangeSortKey descending, with an ordinal Code
    /// comparison as the last tiebreaker so equal rows always come out in the same order.
    /// </summary>
    public static IReadOnlyList<MarketTrendRow> BuildBoardRows(IReadOnlyList<MarketEmaBoardRow>? rows)
    {
        if (rows is null || rows.Count == 0) return [];
        return
        [
            .. rows.Select(ToRow)
                .OrderByDescending(r => r.StanceSortKey)
                .ThenByDescending(r => r.ChangeSortKey)
                .ThenBy(r => r.Code, StringComparer.Ordinal)
        ];
    }

    /// <summary>
    /// Builds one display row from a raw board row. The stance and its signal note are resolved
    /// first, then the structure badge may override a bullish stance before the list line and hint
    /// are composed.
    /// </summary>
    public static MarketTrendRow ToRow(MarketEmaBoardRow row)
    {
        // Reader-facing stance text wins when present; the raw Stance is used only when
        // StanceReader is blank.
        var raw = string.IsNullOrWhiteSpace(row.StanceReader) ? row.Stance : row.StanceReader;
        var stance = Fallback(raw);

        // The note is compared against the stance before the override below, so a note that merely
        // repeats the original stance is dropped even if the stance is then replaced.
        var signalNote = ResolveDistinctSignalNote(stance, row.SignalNote);
        var structureBadge = FormatStructureBadge(row);
        // A broken or down-channel badge next to a bullish momentum reading is replaced with "承压".
        // For example, stance "偏多推进" with Broken377 set becomes "承压", giving the list line "承压 ·
        // 已破位".
        if (!string.IsNullOrEmpty(structureBadge)
            && string.Equals(ResolveMomentumLightText(stance), "偏多", StringComparison.Ordinal))
            stance = "承压";

        // The list line uses the possibly overridden stance, so it never shows a bullish phrase
        // next to a structure badge.
        var consultText = BuildStanceListLine(stance, signalNote, structureBadge);
        // The hint prefers the distinct signal note, falls back to the stance, and becomes empty
        // rather than showing the "---" placeholder.
        var hintText = !string.IsNullOrEmpty(signalNote)
            ? signalNote
            : string.Equals(stance, EmptyText, StringComparison.Ordinal)
                ? string.Empty
                : stance;

        // A blank Name falls back to Code. The raw ChangePct and StanceScore are passed alongside
        // the formatted text, and the final field is always empty here.
        return new MarketTrendRow(
            row.Code,
            string.IsNullOrWhiteSpace(row.Name) ? row.Code : row.Name,
            FormatChangePct(row.ChangePct),
            ToneByChange(row.ChangePct),
            consultText,
            hintText,
            row.ChangePct,
            row.StanceScore,
            string.Empty);
    }

    /// <summary>
    /// 列表第四列：走向判读 + 可选异常 + 结构提示，用 · 连接，全程短文案便于判断。
    /// </summary>
    public static string BuildStanceListLine(string stanceText, string? distinctNote, string? structureBadge)
    {
        // At most three parts: stance, structure badge and signal note, in that order.
        var parts = new List<string>(3);

        var stance = NormalizeReaderText(stanceText);
        // The placeholder is never shown as a part; if nothing else is added, the method returns
        // it as the whole line instead.
        if (!string.IsNullOrEmpty(stance) && !string.Equals(stance, EmptyText, StringComparison.Ordinal))
            parts.Add(stance);

        var badge = NormalizeReaderText(structureBadge);
        // The badge is skipped when an existing part equals it or already contains it, so a stance
        // that already includes the badge wording is not repeated.
        if (!string.IsNullOrEmpty(badge)
            && !parts.Exists(p => string.Equals(p, badge, StringComparison.Ordinal)
                                  || p.Contains(badge, StringComparison.Ordinal)))
        {
            parts.Add(badge);
        }

        var note = NormalizeReaderText(distinctNote);
        // The note is checked for containment in both directions, unlike the badge. A note that is
        // shorter than a part and contained in it is dropped, and so is one that contains a part.
        if (!string.IsNullOrEmpty(note)
            && !parts.Exists(p => string.Equals(p, note, StringComparison.Ordinal)
                                  || p.Contains(note, StringComparison.Ordinal)
                                  || note.Contains(p, StringComparison.Ordinal)))
        {
            parts.Add(note);
        }

        // Parts are joined with " · ". For example, stance "承压", badge "已破位" and note "放量" give
        // "承压 · 已破位 · 放量".
        return parts.Count == 0 ? EmptyText : string.Join(" · ", parts);
    }

    public static string NoStructureHintText =>
        UiMessages.Get("MarketTrendBoardNoStructureHint", "暂无结构提示");

    public static string ScenarioDisclaimer =>
        UiMessages.Get("MarketTrendBoardScenarioDisclaimer", "情景示意，不是点位预测");

    /// <summary>自选列表副标题：结构标签 · 走向短语（与结构重复时只保留结构）。</summary>
    public static string BuildBrowseAiReadoutLabel(MarketEmaBoardRow row)
    {
        // When no structure label can be derived, the whole label is empty, even if the row
        // carries a stance.
        var structure = BuildStructureBandReaderLabel(row);
        if (string.IsNullOrWhiteSpace(structure))
            return string.Empty;

        var stance = NormalizeReaderText(string.IsNullOrWhiteSpace(row.StanceReader) ? row.Stance : row.StanceReader);
        if (string.IsNullOrEmpty(stance) || string.Equals(stance, EmptyText, StringComparison.Ordinal))
            return structure;

        // The arguments are deliberately swapped: the structure label acts as the base text and
        // the stance acts as the note. A stance that repeats or overlaps the structure label is
        // therefore dropped, and only the structure is returned.
        var angle = ResolveDistinctSignalNote(structure, stance);
        if (string.IsNullOrEmpty(angle))
            return structure;

        return structure + " · " + angle;
    }

    /// <summary>与图表情景一致的读数结构标签，供列表/图表/结论共用。</summary>
    public static string BuildStructureBandReaderLabel(MarketEmaBoardRow row)
    {
        // Checks run in priority order: broken, then down channel, then no data, then support
        // zone. A row counts as broken either through its flag or through one of the EmaPosition
        // warning labels. When only one of Ema377 and LatestClose is present, the row still gets
        // the support-zone label.
        if (row.Broken377 || IsIndexBroken(row))
            return "中长期支撑已破";
        if (row.InDownChannel)
            return "下跌通道区";
        if (row.Ema377 is null && row.LatestClose is null)
            return string.Empty;
        return "中长期支撑区";
    }

    /// <summary>
    /// Uses invariant culture so the decimal separator is always a dot, for example "+1.23%" or
    /// "-0.50%". Because of the third section, a value that rounds to zero at two decimals shows as
    /// "0.00%" with no sign.
    /// </summary>
    public static string FormatChangePct(decimal pct)
        => pct.ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture) + "%";

    public static AccountOverviewValueTone ToneByChange(decimal pct)
    {
        // Strict comparisons, so exactly zero maps to Neutral.
        if (pct > 0) return AccountOverviewValueTone.Up;
        if (pct < 0) return AccountOverviewValueTone.Down;
        return AccountOverviewValueTone.Neutral;
    }

    /// <summary>
    /// Any count of zero or below, including a negative count, is shown as the no-data suffix.
    /// </summary>
    public static string BuildSectionHeader(string title, int count)
        => count > 0 ? $"{title}（{count}）" : $"{title}（无数据）";

    public static string BuildHeaderText(string tradeDate, int staleLagDays = 0)
    {
        // A blank date shows as "未知" rather than an empty field.
        var date = string.IsNullOrWhiteSpace(tradeDate) ? "未知" : tradeDate.Trim();
        // The lag note is shown only for a positive staleLagDays; the default of 0 gives the plain
        // header.
        return staleLagDays > 0
            ? $"统计日 {date}（数据滞后 {staleLagDays} 天，请核查扫描调度）"
            : $"统计日 {date}";
    }

    /// <summary>结论区顶部「大势定调」独立行，文案与表格内大势副标题同源、自洽。</summary>
    public static string BuildRegimeLine(
        string? regimeReader,
        string? regime = null,
        IReadOnlyList<MarketEmaBoardRow>? marketIndices = null)
    {
        var body = ResolveRegimeReaderDisplay(regimeReader, regime, marketIndices);
        // The "大势：" prefix is added only when there is body text, so callers can test for an empty
        // string.
        return string.IsNullOrWhiteSpace(body) ? string.Empty : "大势：" + body;
    }

    /// <summary>
    /// 大势卡「市场叙事」行口径：先成长风向内部是否分化（only one broken），否则 server 已净化整句。
    /// </summary>
    public static string ResolveRegimeReaderDisplay(
        string? regimeReader,
        string? regime = null,
        IReadOnlyList<MarketEmaBoardRow>? marketIndices = null)
    {
        var rg = (regime ?? string.Empty).Trim();
        var readerRaw = (regimeReader ?? string.Empty).Trim();
        // Divergence is detected either from the regime code "成长分化" or from any of four phrases
        // inside the reader text; all matches are ordinal and case-sensitive.
        var divergedCn = string.Equals(rg, "成长分化", StringComparison.Ordinal)
                         || readerRaw.Contains("一端", StringComparison.Ordinal)
                         || readerRaw.Contains("走势分化", StringComparison.Ordinal)
                         || readerRaw.Contains("内部不一致", StringComparison.Ordinal)
                         || readerRaw.Contains("内部不同步", StringComparison.Ordinal);
        if (divergedCn)
        {
            // Prefers a sentence naming the actual broken and holding indices. The generic
            // sentence below is used only when index data cannot show exactly one side broken.
            var divergedCopy = BuildGrowthDivergedReader(marketIndices);
            if (!string.IsNullOrWhiteSpace(divergedCopy))
                return divergedCopy!;
            return "成长内部分化：创业板与科创50（当前成长风向标）一强一弱——一只已跌破中长期支撑、另一只尚未跌破；"
                   + "短线宜谨慎，先看权重能否稳住。";
        }

        // Text that is not divergent is passed through the long-only sanitizer after trimming; a
        // null reader becomes an empty string.
        return MarketTrendLongOnlyCopy.Sanitize(readerRaw);
    }

    /// <summary>双成长风向标「一强一弱」——只在当前索引池有数据时返回。</summary>
    public static string? BuildGrowthDivergedReader(IReadOnlyList<MarketEmaBoardRow>? marketIndices)
    {
        // Returns null unless both a growth-board row and a growth-vane row exist and exactly one
        // of them is broken.
        if (marketIndices is null || marketIndices.Count == 0)
            return null;
        // Each lookup takes the first matching row. A single row can satisfy both predicates, for
        // example group "growth" with a name containing "科创"; both lookups then return it, the
        // brokenness values match, and the method returns null.
        var chiNext = marketIndices.FirstOrDefault(IsChiNextBoard);
        var growthVane = marketIndices.FirstOrDefault(IsGrowthVaneBoard);
        if (chiNext is null || growthVane is null)
            return null;

        var chiNextBroken = IsIndexBroken(chiNext);
        var growthBroken = IsIndexBroken(growthVane);
        // If both are broken or both are intact, this is not a one-strong-one-weak split.
        if (chiNextBroken == growthBroken)
            return null;

        var brokenRow = chiNextBroken ? chiNext : growthVane;
        var holdingRow = chiNextBroken ? growthVane : chiNext;
        var brokenName = DisplayIndexName(brokenRow);
        var holdingName = DisplayIndexName(holdingRow);
        return $"成长内部分化：{brokenName}已跌破中长期支撑，{holdingName}尚未跌破；"
               + "两边步调不一，不宜按全面转空或全面转多来做，短线宜谨慎。";
    }

    /// <summary>
    /// Broken means either the Broken377 flag or an exact, trimmed EmaPosition of one of three
    /// warning labels. A row can therefore count as broken without its flag.
    /// </summary>
    private static bool IsIndexBroken(MarketEmaBoardRow row)
    {
        if (row.Broken377) return true;
        var pos = (row.EmaPosition ?? string.Empty).Trim();
        // Only these exact strings match after trimming; other EmaPosition values, or a different
        // case, count as not broken.
        return pos is "EMA警戒" or "EMA偏空" or "EMA下跌趋势";
    }

    /// <summary>
    /// Matches by a code substring, by a name containing "创业板", or by group "growth" ignoring case.
    /// Uppercasing the code leaves its digits unchanged.
    /// </summary>
    private static bool IsChiNextBoard(MarketEmaBoardRow row)
    {
        var code = (row.Code ?? string.Empty).Trim().ToUpperInvariant();
        var name = row.Name ?? string.Empty;
        var group = row.Group ?? string.Empty;
        return code.Contains("399006", StringComparison.Ordinal)
               || name.Contains("创业板", StringComparison.Ordinal)
               || string.Equals(group, "growth", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Group "growth_vane" is checked first, ignoring case; any name containing "科创" also matches.
    /// </summary>
    private static bool IsGrowthVaneBoard(MarketEmaBoardRow row)
    {
        var code = (row.Code ?? string.Empty).Trim().ToUpperInvariant();
        var name = row.Name ?? string.Empty;
        return string.Equals(row.Group ?? string.Empty, "growth_vane", StringComparison.OrdinalIgnoreCase)
               || code.Contains("000688", StringComparison.Ordinal)
               || name.Contains("科创", StringComparison.Ordinal);
    }

    /// <summary>
    /// The name is trimmed, but the Code fallback is returned as stored.
    /// </summary>
    private static string DisplayIndexName(MarketEmaBoardRow row)
        => !string.IsNullOrWhiteSpace(row.Name) ? row.Name.Trim() : row.Code;

    /// <summary>
    /// Accepts only the exact yyyy-MM-dd form in invariant culture after trimming; slashes, compact
    /// digits or a time part make it fail.
    /// </summary>
    public static bool TryParseTradeDate(string? tradeDate, out DateTime date)
        => DateTime.TryParseExact(
            (tradeDate ?? string.Empty).Trim(),
            "yyyy-MM-dd",
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out date);

    public static bool IsStale(string tradeDate, DateTime today, out int lagDays)
    {
        // lagDays stays 0 when the date does not parse, so callers see "not stale, no lag".
        lagDays = 0;
        if (!TryParseTradeDate(tradeDate, out var date))
            return false;

        // Both sides are truncated to dates, so the value is whole days. A trade date later than
        // today gives a negative lag, which is never stale.
        lagDays = (int)(today.Date - date.Date).TotalDays;
        return lagDays > FreshnessWarnDays;
    }

    public static string BuildStaleText(string tradeDate, int lagDays)
        => $"数据滞后 {lagDays} 天（统计日 {tradeDate}），请检查 tvbot 行业走向扫描调度。";

    /// <summary>
    /// Always lists all four groups; a globalCount left at its default is shown as "（0）".
    /// </summary>
    public static string BuildConclusionSummary(
        int indexCount,
        int catalogCount,
        int boardCount,
        int globalCount = 0)
        => $"大盘指数（{indexCount}） · 核心指数（{catalogCount}） · 行业板块（{boardCount}） · 国际指数（{globalCount}）";

    /// <summary>当日影响（一句话）：由服务端 global_market_driver_sentence 直出，Desktop 不解析明文。</summary>
    public static string BuildDriverLine(string? driverSentence)
    {
        // The server sentence is only trimmed, not parsed; blank input gives an empty string.
        if (!string.IsNullOrWhiteSpace(driverSentence))
            return driverSentence.Trim();
        return string.Empty;
    }

    /// <summary>
    /// 结论区快速浏览：按结论快照里牛/熊榜单自身名次逐行陈列（与页面底部「行业板块」无关）。
    /// <paramref name="rows"/> 须已按服务端 rank 排序。
    /// </summary>
    public static IReadOnlyList<MarketTrendRow> TakeConclusionTop(
        IReadOnlyList<MarketEmaBoardRow>? rows)
    {
        if (rows is null || rows.Count == 0)
            return [];

        // Takes the first three rows in the given order without re-sorting, so a caller that
        // passes unsorted rows gets an arbitrary top three.
        return [.. rows.Take(LeaderBoardCount).Select(ToRow)];
    }

    public static string FormatConclusionBoardEntry(MarketTrendRow row)
    {
        // Same preference as the hint in ToRow: signal note, then stance, then nothing when the
        // stance is the placeholder.
        var signal = !string.IsNullOrWhiteSpace(row.SignalNoteText)
            ? row.SignalNoteText.Trim()
            : string.Equals(row.StanceText, EmptyText, StringComparison.Ordinal)
                ? string.Empty
                : row.StanceText.Trim();

        // Trailing full stops and spaces are removed so the signal sits cleanly inside the
        // parentheses of the format below.
        signal = signal.TrimEnd('。', '.', ' ');

        // With no signal, only the name is shown. Otherwise the localized template receives the
        // name as {0} and the signal as {1}, giving for example "半导体（放量）".
        return string.IsNullOrWhiteSpace(signal)
            ? row.Name
            : string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MarketTrendFormatConclusionBoardEntry", "{0}（{1}）"), row.Name, signal);
    }

    public static string BuildDirectionBoardSummaryText(
        IReadOnlyList<MarketTrendRow> bullishTop,
        IReadOnlyList<MarketTrendRow> bearishTop)
    {
        // Each side is capped at three entries independently.
        var bull = TakeDisplayTop(bullishTop);
        var bear = TakeDisplayTop(bearishTop);
        // Returns empty when both lists are empty; a single non-empty side is still rendered.
        if (bull.Count == 0 && bear.Count == 0)
            return string.Empty;

        var groups = new List<string>(2);

        if (bull.Count > 0)
            groups.Add("偏多：" + string.Join("、", bull.Select(FormatConclusionBoardEntry)));

        if (bear.Count > 0)
            groups.Add("承压：" + string.Join("、", bear.Select(FormatConclusionBoardEntry)));

        // The groups are joined with a full-width semicolon and entries within a group with "、",
        // for example "偏多：A、B；承压：C".
        return string.Join("；", groups);
    }

    public static string BuildStanceCountsLine(IReadOnlyDictionary<string, int>? stanceCounts)
    {
        if (stanceCounts is null || stanceCounts.Count == 0)
            return string.Empty;

        // Fixed display order for known stance keys. A key is listed only when it is present with
        // a positive count.
        var order = new[]
        {
            "偏多推进",
            "回踩蓄势",
            "回踩未稳",
            "弱势反抽",
            "多头动能转弱",
            "回踩承压",
            "偏空下行",
            "临界观察",
            "方向不明",
        };

        var parts = new List<string>();
        foreach (var key in order)
        {
            if (!stanceCounts.TryGetValue(key, out var count) || count <= 0)
                continue;
            parts.Add($"{key} {count}");
        }

        // Keys outside the fixed order are appended afterwards in ordinal key order. For example
        // {"方向不明":2,"偏多推进":5,"X":1} renders as "走向分布：偏多推进 5 · 方向不明 2 · X 1".
        foreach (var kvp in stanceCounts.OrderBy(k => k.Key, StringComparer.Ordinal))
        {
            if (order.Contains(kvp.Key, StringComparer.Ordinal) || kvp.Value <= 0)
                continue;
            parts.Add($"{kvp.Key} {kvp.Value}");
        }

        return parts.Count > 0 ? "走向分布：" + string.Join(" · ", parts) : string.Empty;
    }

    public static string BuildStructureStateLine(
        string? marketBroken377,
        string? marketDownChannel,
        IReadOnlyList<MarketEmaBoardRow>? marketIndices = null,
        string? regime = null)
    {
        // Flags are normalized so "yes" and "1" read as "true"; unknown values pass through
        // lowercased and match none of the branches below.
        var broken = NormalizeFlag(marketBroken377);
        var channel = NormalizeFlag(marketDownChannel);

        // Counts use the same broken test as elsewhere, so EmaPosition warning labels count even
        // without Broken377.
        var brokenCount = CountIndexFlag(marketIndices, r => IsIndexBroken(r));
        var channelCount = CountIndexFlag(marketIndices, r => r.InDownChannel);
        var sampleCount = marketIndices?.Count ?? 0;

        string text;
        // Branch precedence: channel true, channel partial, broken diverged, broken true, any
        // flagged index, any explicit false, otherwise empty. A channel flag therefore hides a
        // broken flag.
        if (channel == "true")
        {
            // Two or more broken indices escalate the message even when the market broken flag
            // itself is not "true".
            text = broken == "true" || brokenCount >= 2
                ? "双成长锚已入下跌通道，宜观望"
                : "主要指数处下跌通道，宜谨慎";
        }
        else if (channel == "partial")
        {
            text = "部分指数处下跌通道，分化中";
        }
        else if (broken == "diverged")
        {
            text = "成长锚破位分化，不宜一刀切";
        }
        else if (broken == "true")
        {
            text = "中长期支撑已破，宜谨慎";
        }
        else if (brokenCount > 0 || channelCount > 0)
        {
            // Reached with channel-only indices too. For example, 0 broken and 1 in a channel out
            // of 4 shows "（0/4 破位）".
            text = sampleCount > 0
                ? $"部分指数破位或处通道（{brokenCount}/{sampleCount} 破位）"
                : "部分指数破位或处通道";
        }
        else if (broken == "false" || channel == "false")
        {
            // Reached only when no index is flagged and at least one market flag is explicitly
            // false.
            text = "中长期支撑仍在，回踩观察";
        }
        else
        {
            // Unknown or empty flags give an empty line with no "结构：" prefix.
            return string.Empty;
        }

        var regimeIsBullish = string.Equals(
            (regime ?? string.Empty).Trim(),
            "结构偏多",
            StringComparison.Ordinal);
        // The caveat is added only for the flag-driven branches, not for the branch driven by
        // index counts alone.
        if (regimeIsBullish && (channel == "true" || channel == "partial" || broken == "true" || broken == "diverged"))
            text += "；主结论偏多但结构未完全对齐，短线宜谨慎";

        return MarketTrendLongOnlyCopy.Sanitize("结构：" + text);
    }

    /// <summary>
    /// 走向分布 → 涨跌家数含义（与服务端 regime 叙事互锁，避免「偏多+广度偏空」两字段打架）。
    /// </summary>
    public static MarketTrendBreadthSummary BuildBreadthSummary(
        IReadOnlyDictionary<string, int>? stanceCounts,
        string? regime = null)
    {
        if (stanceCounts is null || stanceCounts.Count == 0)
            return MarketTrendBreadthSummary.Empty;

        // Only keys in the bullish or bearish sets with positive counts are summed.
        var bullish = SumStanceKeys(stanceCounts, BullishStanceKeys);
        var bearish = SumStanceKeys(stanceCounts, BearishStanceKeys);
        var neutral = 0;
        // Neutral is every other key with a positive count, so stance keys not listed in either
        // set still add to breadth.
        foreach (var kvp in stanceCounts)
        {
            if (kvp.Value <= 0) continue;
            if (BullishStanceKeys.Contains(kvp.Key) || BearishStanceKeys.Contains(kvp.Key))
                continue;
            neutral += kvp.Value;
        }

        // All counts zero or negative gives the empty summary rather than a "胶着" label.
        if (bullish + bearish + neutral <= 0)
            return MarketTrendBreadthSummary.Empty;

        string label;
        // A side wins with a margin of at least 5, or when the other side is zero. For example 8
        // vs 3 gives "广度偏多", 7 vs 3 gives "广度胶着", and 1 vs 0 gives "广度偏多"; with both at zero and
        // only neutral counts, the label is "广度胶着".
        if (bullish >= bearish + 5 || (bearish == 0 && bullish > 0))
            label = "广度偏多";
        else if (bearish >= bullish + 5 || (bullish == 0 && bearish > 0))
            label = "广度偏空";
        else
            label = "广度胶着";

        var note = string.Empty;
        var rg = (regime ?? string.Empty).Trim();
        // A note is added only where the label contradicts the regime; any other combination
        // leaves it empty.
        if (string.Equals(rg, "结构偏多", StringComparison.Ordinal)
            && string.Equals(label, "广度偏空", StringComparison.Ordinal))
        {
            note = "广度尚未跟上，短线宜谨慎";
        }
        else if (string.Equals(rg, "成长下跌通道", StringComparison.Ordinal)
                 || string.Equals(rg, "大盘跌透", StringComparison.Ordinal))
        {
            if (string.Equals(label, "广度偏多", StringComparison.Ordinal))
                note = "反弹广度有限，仍宜谨慎";
        }

        return new MarketTrendBreadthSummary(bullish, bearish, neutral, label, note);
    }

    public static IReadOnlyList<MarketTrendPeakWatchEntry> BuildPeakWatchEntries(
        IReadOnlyList<MarketEmaBoardRow>? boards,
        IReadOnlyList<MarketEmaBoardRow>? catalogItems = null)
    {
        // Boards are scanned first, and catalog items only fill the slots that remain.
        var entries = new List<MarketTrendPeakWatchEntry>(PeakWatchCount);
        AppendPeakWatch(entries, boards);
        if (entries.Count < PeakWatchCount)
            AppendPeakWatch(entries, catalogItems);

        return entries;
    }

    /// <summary>
    /// Same selection and order as BuildPeakWatchEntries, reduced to names.
    /// </summary>
    public static IReadOnlyList<string> BuildPeakWatchNames(
        IReadOnlyList<MarketEmaBoardRow>? boards,
        IReadOnlyList<MarketEmaBoardRow>? catalogItems = null)
        => [.. BuildPeakWatchEntries(boards, catalogItems).Select(e => e.Name)];

    public static string FormatStructureBadge(MarketEmaBoardRow row)
    {
        // Uses the same broken test as BuildStructureBandReaderLabel, so the badge and the
        // structure label agree.
        if (row.Broken377 || IsIndexBroken(row))
            return UiMessages.Get("MarketTrendStructureBadgeBroken", "已破位");
        if (row.InDownChannel)
            return UiMessages.Get("MarketTrendStructureBadgeDownChannel", "下跌通道中");

        // An intact row gets an empty badge, which ToRow and BuildStanceListLine treat as "no
        // badge".
        return string.Empty;
    }

    private static string NormalizeFlag(string? raw)
    {
        // Trimmed and lowercased, so "TRUE " and "Yes" both normalize to "true"; null becomes an
        // empty string.
        var value = (raw ?? string.Empty).Trim().ToLowerInvariant();
        return value switch
        {
            "true" or "yes" or "1" => "true",
            "false" or "no" or "0" => "false",
            "partial" => "partial",
            "diverged" => "diverged",
            _ => value,
        };
    }

    private static int CountIndexFlag(
        IReadOnlyList<MarketEmaBoardRow>? rows,
        Func<MarketEmaBoardRow, bool> predicate)
    {
        // A null or empty list counts as zero, so callers need no null check.
        if (rows is null || rows.Count == 0)
            return 0;

        var n = 0;
        foreach (var row in rows)
        {
            if (predicate(row))
                n++;
        }

        return n;
    }

    private static int SumStanceKeys(
        IReadOnlyDictionary<string, int> counts,
        HashSet<string> keys)
    {
        var n = 0;
        // Iterates the key set, not the dictionary, so only listed keys with positive values are
        // summed.
        foreach (var key in keys)
        {
            if (counts.TryGetValue(key, out var v) && v > 0)
                n += v;
        }

        return n;
    }

    private static void AppendPeakWatch(List<MarketTrendPeakWatchEntry> entries, IReadOnlyList<MarketEmaBoardRow>? rows)
    {
        if (rows is null || rows.Count == 0)
            return;

        foreach (var row in rows)
        {
            // The cap is checked before each row, so a later call with a full list adds nothing.
            if (entries.Count >= PeakWatchCount)
                break;
            if (!IsPeakWatchRow(row))
                continue;

            var code = (row.Code ?? string.Empty).Trim();
            // A blank name falls back to the trimmed code; a row with neither is skipped.
            var name = string.IsNullOrWhiteSpace(row.Name) ? code : row.Name.Trim();
            if (string.IsNullOrWhiteSpace(name))
                continue;

            // De-duplicates by code ignoring case or by exact name, so the same index appearing in
            // both boards and catalog items is listed once.
            if (entries.Exists(e =>
                    string.Equals(e.Code, code, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(e.Name, name, StringComparison.Ordinal)))
                continue;

            entries.Add(new MarketTrendPeakWatchEntry(code, name));
        }
    }

    private static bool IsPeakWatchRow(MarketEmaBoardRow row)
    {
        // A row qualifies through a TopHint token matched ignoring case, or through a signal note
        // containing "见顶".
        var hint = (row.TopHint ?? string.Empty).Trim();
        if (hint.Contains("daily_821_death", StringComparison.OrdinalIgnoreCase))
            return true;

        var note = (row.SignalNote ?? string.Empty).Trim();
        return note.Contains("见顶", StringComparison.Ordinal);
    }

    private static IReadOnlyList<MarketTrendRow> TakeDisplayTop(IReadOnlyList<MarketTrendRow>? rows)
    {
        if (rows is null || rows.Count == 0) return [];
        // When three rows or fewer are given, the input list instance itself is returned, not a
        // copy.
        return rows.Count > LeaderBoardCount ? [.. rows.Take(LeaderBoardCount)] : rows;
    }

    private static string Fallback(string? text)
        => string.IsNullOrWhiteSpace(text) ? EmptyText : text.Trim();

    /// <summary>从看板行生成图表上方读数灯（主线/结构/动能）；与滚动看板同一批 MarketEmaBoardRow。</summary>
    public static ChartReadoutStrip BuildChartReadoutStrip(
        MarketEmaBoardRow? row,
        string? marketRegimeReader = null,
        MarketEmaConclusionSnapshot? snapshot = null,
        string? marketTradeDay = null)
    {
        // Without a row there is nothing to read, so the empty strip is returned.
        if (row is null)
            return ChartReadoutStrip.Empty;

        var structureLabel = BuildStructureBandReaderLabel(row);
        // When no structure label exists, only the label is replaced with the no-structure hint;
        // every other field keeps the empty-strip values.
        if (string.IsNullOrWhiteSpace(structureLabel))
            return ChartReadoutStrip.Empty with { StructureLabel = NoStructureHintText };

        // Channel is counted only when not broken, so at most one of the two is true and broken
        // takes precedence.
        var broken = row.Broken377 || IsIndexBroken(row);
        var channel = row.InDownChannel && !broken;
        var reboundWatch = IsReboundWatch(row);
        // The scenario uses both flags and the label text; see ResolveScenarioKind for the
        // precedence.
        var scenarioKind = ResolveScenarioKind(broken, channel, structureLabel);

        var stance = Fallback(string.IsNullOrWhiteSpace(row.StanceReader) ? row.Stance : row.StanceReader);
        // Momentum is reduced to a short label, then forced to "转强观察" for rebound watch, or from
        // "胶着" to "承压" under broken or channel structure.
        var stanceLight = ApplyStructureMomentumOverride(ResolveMomentumLightText(stance), broken || channel, reboundWatch);

        var themeLead = BuildThemeLeadAssessment(snapshot);
        var hasThemeLead = themeLead.State != ThemeLeadState.Unknown;
        // The theme-lead light is used whenever the snapshot yields a known state. Otherwise the
        // market regime reader is shown, with the row stance as its fallback text.
        var regimeLight = hasThemeLead
            ? themeLead.LightText
            : ResolveRegimeLightText(marketRegimeReader, stance);
        var regimeTone = hasThemeLead
            ? ToneForThemeLead(themeLead.State)
            : ToneForRegimeOrStance(regimeLight);

        // Lights always appear in the same order: main line, structure, momentum.
        var lights = new[]
        {
            new ChartReadoutLight("主线", regimeLight, regimeTone),
            new ChartReadoutLight("结构", structureLabel, ToneForStructure(broken, channel, structureLabel)),
            new ChartReadoutLight("动能", stanceLight, ToneForRegimeOrStance(stanceLight)),
        };

        // This result switches advice, caption and verdict to short-side wording and, below,
        // decides whether long-only sanitizing applies.
        var supportsShort = IndexMarketCategoryResolver.SupportsShort(row.Code, row.Name, row.Group, null);

        var strip = new ChartReadoutStrip(
            structureLabel,
            BuildActionAdvice(broken, channel, structureLabel, themeLead.State, reboundWatch, supportsShort),
            lights,
            scenarioKind,
            BuildScenarioCaption(scenarioKind, supportsShort),
            "近端结构",
            "远端支撑",
            NormalizeStructureEventDate(row.StructureEventDate),
            row.DaysInState,
            BuildQuantVerdict(scenarioKind, themeLead.State, reboundWatch, supportsShort),
            themeLead.ThemeNote,
            themeLead.FrameNote,
            BuildStatsDateLine(snapshot?.TradeDate, marketTradeDay))
            {
                StructureBroken = broken,
            };
        // Long-only sanitizing is skipped for instruments that support shorting, so their
        // short-side wording is kept.
        return supportsShort ? strip : MarketTrendLongOnlyCopy.SanitizeReadoutStrip(strip);
    }

    /// <summary>用拉取的日线补全「日线数」与事件索引（有日线时优先以日线为准）。</summary>
    public static ChartReadoutStrip EnrichReadoutWithDailyBars(
        ChartReadoutStrip strip,
        IReadOnlyList<IndexMarketOhlcBar> bars)
    {
        // Returns the strip unchanged when there are no bars or no event date to locate.
        if (bars is null || bars.Count == 0 || string.IsNullOrWhiteSpace(strip.EventDateText))
            return strip;

        var eventDate = NormalizeStructureEventDate(strip.EventDateText);
        if (string.IsNullOrEmpty(eventDate))
            return strip;

        // Takes the first bar whose normalized trade date equals the normalized event date.
        var eventIndex = -1;
        for (var i = 0; i < bars.Count; i++)
        {
            if (!string.Equals(NormalizeStructureEventDate(bars[i].TradeDate), eventDate, StringComparison.Ordinal))
                continue;
            eventIndex = i;
            break;
        }

        if (eventIndex < 0)
            return strip;

        // An existing positive DaysInState is kept. Otherwise the count runs from the event bar to
        // the last bar inclusive; for example, 100 bars with the event at index 95 give 5.
        var days = strip.DaysInState is null or <= 0
            ? bars.Count - eventIndex
            : strip.DaysInState;

        // Even when days are kept, EventDateText is rewritten in its normalized yyyy-MM-dd form.
        return strip with { EventDateText = eventDate, DaysInState = days };
    }

    public static string NormalizeStructureEventDate(string? raw)
    {
        // Trailing punctuation is removed first so text like a date followed by "。" still parses.
        var value = NormalizeReaderText(raw);
        if (string.IsNullOrEmpty(value))
            return string.Empty;

        // Tries invariant culture, then zh-CN. Any time of day is dropped by the output format.
        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var parsed)
            || DateTime.TryParse(value, CultureInfo.GetCultureInfo("zh-CN"), DateTimeStyles.AssumeLocal, out parsed))
        {
            return parsed.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // Falls back to the digits alone, so an eight-digit yyyyMMdd string, or one with
        // separators the parsers rejected, can still be read.
        var digits = new string(value.Where(char.IsDigit).ToArray());
        if (digits.Length == 8
            && DateTime.TryParseExact(
                digits,
                "yyyyMMdd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out parsed))
        {
            return parsed.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // Unparseable text is returned cleaned but otherwise unchanged, so equality checks against
        // bar dates will simply not match.
        return value;
    }

    /// <summary>
    /// Returns the event bar's index relative to the viewport start, or -1 when the date is empty,
    /// not parseable as a match, or not visible.
    /// </summary>
    public static int FindEventIndexInViewport(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int viewStart,
        int viewCount,
        string? eventDateText)
    {
        var normalized = NormalizeStructureEventDate(eventDateText);
        if (string.IsNullOrEmpty(normalized) || allBars.Count == 0 || viewCount <= 0)
            return -1;

        var start = IndexMarketDailyViewport.ClampStart(viewStart, allBars.Count, viewCount);
        // Limits the scan to bars that exist after the clamped start. For example, 200 bars, start
        // 150 and viewCount 60 give 50 positions.
        var end = Math.Min(viewCount, allBars.Count - start);
        for (var i = 0; i < end; i++)
        {
            if (string.Equals(NormalizeStructureEventDate(allBars[start + i].TradeDate), normalized, StringComparison.Ordinal))
                return i;
        }

        return -1;
    }

    /// <summary>行业走向体检上方「主网站大盘」读数灯：主线/结构/动能（与结论一致，非股票大势）。</summary>
    public static ChartReadoutStrip BuildMarketReadoutStrip(MarketEmaConclusionSnapshot? snapshot)
    {
        // A missing or not-found snapshot yields the empty strip.
        if (snapshot is null || !snapshot.Found)
            return ChartReadoutStrip.Empty;

        var broken = NormalizeFlag(snapshot.MarketBroken377);
        var channel = NormalizeFlag(snapshot.MarketDownChannel);
        var brokenOn = broken == "true";
        var diverged = broken == "diverged";
        var channelOn = channel == "true" || channel == "partial";
        // Label priority: broken true, then "diverged", then channel true or partial, otherwise
        // support zone.
        var structureLabel = brokenOn
            ? "中长期支撑已破"
            : diverged
                ? "破位分化"
                : channelOn
                    ? "下跌通道区"
                    : "中长期支撑区";
        // "破位分化" contains none of the keywords ResolveScenarioKind checks, so a diverged market
        // without a channel gets no scenario, and with a channel gets DownChannel.
        var scenarioKind = ResolveScenarioKind(brokenOn, channelOn && !brokenOn, structureLabel);

        var themeLead = BuildThemeLeadAssessment(snapshot);
        var hasThemeLead = themeLead.State != ThemeLeadState.Unknown;
        var regimeLight = hasThemeLead
            ? themeLead.LightText
            : ResolveRegimeLightText(snapshot.RegimeReader, snapshot.Regime);
        var regimeTone = hasThemeLead
            ? ToneForThemeLead(themeLead.State)
            : ToneForRegimeOrStance(regimeLight);
        // Market momentum comes from stance breadth. Any pressured or diverged flag turns "胶着"
        // into "承压", while "偏多" is kept.
        var stanceLight = ApplyStructureMomentumOverride(
            ResolveMarketMomentumLight(snapshot.StanceCounts),
            brokenOn || channelOn || diverged);

        var lights = new[]
        {
            new ChartReadoutLight("主线", regimeLight, regimeTone),
            new ChartReadoutLight("结构", structureLabel, ToneForStructure(brokenOn, channelOn && !brokenOn, structureLabel)),
            new ChartReadoutLight("动能", stanceLight, ToneForRegimeOrStance(stanceLight)),
        };

        // Advice and the StructureBroken flag treat diverged like broken, while the structure tone
        // shows "破位分化" as Caution through its "分化" text. The market strip is always sanitized.
        return MarketTrendLongOnlyCopy.SanitizeReadoutStrip(new ChartReadoutStrip(
            structureLabel,
            BuildActionAdvice(brokenOn || diverged, channelOn && !brokenOn, structureLabel, themeLead.State),
            lights,
            scenarioKind,
            BuildScenarioCaption(scenarioKind),
            "近端结构",
            "远端支撑",
            string.Empty,
            null,
            BuildQuantVerdict(scenarioKind, themeLead.State),
            themeLead.ThemeNote,
            themeLead.FrameNote,
            BuildStatsDateLine(snapshot.TradeDate, null))
        {
            StructureBroken = brokenOn || diverged,
        });
    }

    /// <summary>
    /// Blank trade date gives an empty line. The today argument lets callers pin the reference
    /// date, and it defaults to the current date.
    /// </summary>
    public static string BuildStatsDateLine(
        string? tradeDate,
        string? marketTradeDay = null,
        DateTime? today = null)
    {
        var date = (tradeDate ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(date))
            return string.Empty;

        var probe = today ?? DateTime.Today;
        var parts = new List<string> { "统计日：" + date };
        // The lag appears only when IsStale reports more than five days.
        if (IsStale(date, probe, out var lag) && lag > 0)
            parts.Add("数据滞后 " + lag + " 天");

        var mkt = (marketTradeDay ?? string.Empty).Trim();
        // The "behind market" note is added only when both dates parse and the structure date is
        // strictly earlier.
        if (!string.IsNullOrEmpty(mkt)
            && !string.Equals(date, mkt, StringComparison.Ordinal)
            && TryParseTradeDate(date, out var emaDay)
            && TryParseTradeDate(mkt, out var mktDay)
            && emaDay.Date < mktDay.Date)
        {
            parts.Add("结构截至 " + date + " · 行情已至 " + mkt);
        }

        return string.Join(" · ", parts);
    }

    public static bool IsEmaConclusionBehindMarketTradeDay(string? emaTradeDate, string? marketTradeDay)
    {
        // Either date failing to parse counts as "not behind".
        if (!TryParseTradeDate(emaTradeDate, out var ema) || !TryParseTradeDate(marketTradeDay, out var mkt))
            return false;
        return ema.Date < mkt.Date;
    }

    /// <summary>情景图仅在有中长期支撑事件时绘制「守住/破位/下探」。</summary>
    private static ChartScenarioKind ResolveScenarioKind(bool broken, bool channel, string structureLabel)
    {
        // Precedence: broken, then channel, then support zone. Label keywords are checked as well
        // as flags, so a label containing "已破" selects BrokenWatch even with both flags false.
        if (broken || structureLabel.Contains("已破", StringComparison.Ordinal))
            return ChartScenarioKind.BrokenWatch;
        if (channel || structureLabel.Contains("通道", StringComparison.Ordinal))
            return ChartScenarioKind.DownChannel;
        if (structureLabel.Contains("支撑", StringComparison.Ordinal))
            return ChartScenarioKind.HoldSupport;
        return ChartScenarioKind.None;
    }

    public static string BuildActionAdvice(
        bool broken,
        bool downChannel,
        string? structureLabel = null,
        ThemeLeadState themeLead = ThemeLeadState.Unknown,
        bool reboundWatch = false,
        bool supportsShort = false)
    {
        // True for the LeadPressured and BothHold states; it changes only the wording of the
        // long-side advice below.
        var themeHoldsVsVane = themeLead is ThemeLeadState.LeadPressured or ThemeLeadState.BothHold;

        // Precedence: broken, then down channel, then a lagging main line, then the default.
        // Inside each branch, the supportsShort wording is chosen before the rebound or theme
        // checks.
        if (broken || structureLabel?.Contains("已破", StringComparison.Ordinal) == true)
        {
            if (supportsShort)
                return reboundWatch
                    ? "更适合：结构仍破、短线或有反弹，空头宜谨慎追空"
                    : "更适合：结构偏空，可按空头节奏观察，不宜盲目抄底";
            if (reboundWatch)
                return "更适合：结构仍破、短线或有反弹，宜克制追高";
            if (!themeHoldsVsVane)
                return "更适合：先观望，等结构站回后再考虑做多";
            return "更适合：盯本指数站回，兼顾主线已相对稳住，再考虑做多";
        }

        if (downChannel || structureLabel?.Contains("通道", StringComparison.Ordinal) == true)
        {
            if (supportsShort)
                return "更适合：偏空节奏，控制多头敞口，可关注空头机会";
            if (!themeHoldsVsVane)
                return "更适合：不宜追涨，先看结构能否止住再考虑做多";
            return "更适合：控制节奏，对照主线是否继续稳住，再考虑做多";
        }

        if (themeLead == ThemeLeadState.LeadLags)
        {
            return supportsShort
                ? "更适合：主线落后，控制节奏，空头亦宜克制"
                : "更适合：主线落后，控制节奏，仍宜克制";
        }

        // Default for an intact structure with a main line that is not lagging.
        return supportsShort
            ? "更适合：趋势跟随思路，仍要看近端结构"
            : "更适合：趋势跟随思路，仍要看近端结构";
    }

    /// <summary>
    /// BrokenWatch and None both give an empty caption; only HoldSupport and DownChannel have text.
    /// </summary>
    public static string BuildScenarioCaption(ChartScenarioKind kind, bool supportsShort = false)
        => kind switch
        {
            ChartScenarioKind.HoldSupport => "守住情景：近端结构附近震荡偏稳",
            ChartScenarioKind.BrokenWatch => string.Empty,
            ChartScenarioKind.DownChannel => supportsShort ? "通道情景：偏下探节奏，可按空头观察" : "通道情景：偏下探节奏，不宜追涨",
            _ => string.Empty,
        };

    public static string BuildQuantVerdict(
        ChartScenarioKind kind,
        ThemeLeadState themeLead = ThemeLeadState.Unknown,
        bool reboundWatch = false,
        bool supportsShort = false)
    {
        // Rebound watch on a broken structure is checked before any theme state.
        if (reboundWatch && kind == ChartScenarioKind.BrokenWatch)
            return supportsShort
                ? "中长期仍破且偏离较大；短线或有反弹，空头宜谨慎"
                : "中长期仍破且偏离较大；短线或有反弹，先观察勿追";

        var themeHoldsVsVane = themeLead is ThemeLeadState.LeadPressured or ThemeLeadState.BothHold;

        // Instruments that support shorting get their own verdict table, chosen by theme state
        // just like the long-only tables below.
        if (supportsShort)
        {
            if (themeHoldsVsVane)
                return kind switch
                {
                    ChartScenarioKind.BrokenWatch => "本品种结构仍破；主线已相对稳住，空头亦不宜盲目加仓",
                    ChartScenarioKind.DownChannel => "本品种仍偏下探；主线相对稳住，按空头节奏控制仓位",
                    ChartScenarioKind.HoldSupport => "可按趋势思路，兼顾主线与近端结构",
                    _ => string.Empty,
                };

            if (themeLead == ThemeLeadState.LeadLags)
                return kind switch
                {
                    ChartScenarioKind.BrokenWatch => "主线落后且本品种已破，偏空看待，慎抄底",
                    ChartScenarioKind.DownChannel => "主线落后且仍处下探节奏，可按空头观察",
                    ChartScenarioKind.HoldSupport => "本品种结构尚可，但主线落后，仍宜克制",
                    _ => string.Empty,
                };

            return kind switch
            {
                ChartScenarioKind.BrokenWatch => "本品种结构已破（可做空市场），偏空看待，慎抄底抢反弹",
                ChartScenarioKind.DownChannel => "仍处下探节奏（可做空市场），不宜抢反弹",
                ChartScenarioKind.HoldSupport => "可按趋势思路，仍要盯近端结构",
                _ => string.Empty,
            };
        }

        if (themeHoldsVsVane)
        {
            return kind switch
            {
                ChartScenarioKind.BrokenWatch => "本指数结构仍待站回；主线已相对稳住，不宜按全面最谨慎处理",
                ChartScenarioKind.DownChannel => "本指数仍偏下探节奏；主线相对稳住，控制节奏观察",
                ChartScenarioKind.HoldSupport => "可按趋势思路，兼顾主线与近端结构",
                _ => string.Empty,
            };
        }

        if (themeLead == ThemeLeadState.LeadLags)
        {
            return kind switch
            {
                ChartScenarioKind.BrokenWatch => "主线仍落后，本指数亦待站回，宜观望、勿追高",
                ChartScenarioKind.DownChannel => "主线落后且仍处下探节奏，不宜追涨",
                ChartScenarioKind.HoldSupport => "本指数结构尚可，但主线落后，仍宜克制",
                _ => string.Empty,
            };
        }

        return kind switch
        {
            ChartScenarioKind.BrokenWatch => "本指数结构已破，先观望等站回，慎追高",
            ChartScenarioKind.DownChannel => "控制节奏，勿追涨，等结构止住再考虑做多",
            ChartScenarioKind.HoldSupport => "可按趋势思路，仍要盯近端结构",
            _ => string.Empty,
        };
    }

    /// <summary>详情弹层「主线」续行：仅展示短风格标签（如「成长风向」），不把大势长句塞进灯行小字。</summary>
    public static string SanitizeThemeNoteForFlyout(string? yearThemeSummary)
    {
        // Keeps only a short style label for the flyout. Text longer than 16 characters,
        // sentence-like text with "；", or regime-card copy is dropped entirely rather than
        // truncated.
        var text = (yearThemeSummary ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(text))
            return string.Empty;

        // 大势卡「市场叙事」常带「；」补充句，不应出现在灯行「主线」续注。
        if (text.StartsWith("大势：", StringComparison.Ordinal)
            || text.StartsWith("大势:", StringComparison.Ordinal)
            || text.Contains("偏多行业", StringComparison.Ordinal)
            || text.Contains("市场叙事", StringComparison.Ordinal)
            || text.Contains("；", StringComparison.Ordinal)
            || text.Length > 16)
        {
            return string.Empty;
        }

        return text;
    }

    private static string ResolveRegimeLightText(string? regimeReader, string? fallback)
    {
        // The regime reader is preferred; the fallback is used only when the reader is blank after
        // normalization.
        var reader = NormalizeReaderText(regimeReader);
        if (string.IsNullOrEmpty(reader))
            reader = NormalizeReaderText(fallback);
        if (string.IsNullOrEmpty(reader) || string.Equals(reader, EmptyText, StringComparison.Ordinal))
            return "观察中";

        // 表格第四列「大势：回踩蓄势」会带标签；灯行只保留叙事短语。
        if (reader.StartsWith("大势：", StringComparison.Ordinal))
            reader = reader[3..];

        // The "大势：" label has been stripped above (three characters), leaving only the narrative
        // phrase, which is sanitized.
        return MarketTrendLongOnlyCopy.Sanitize(reader);
    }

    /// <summary>结论区「大势定调」：成长风向与宽基（上证 / 沪深300）及大盘结构旗标的相对态。</summary>
    public static ThemeLeadAssessment BuildThemeLeadAssessment(MarketEmaConclusionSnapshot? snapshot)
    {
        // Unknown state without a found snapshot, which makes callers fall back to regime reader
        // text.
        if (snapshot is null || !snapshot.Found)
            return ThemeLeadAssessment.Unknown;

        // A snapshot with null MarketIndices is treated as empty, so the check below returns
        // Unknown.
        var indices = snapshot.MarketIndices ?? [];
        var growthVane = indices.FirstOrDefault(IsGrowthVaneBoard);
        var sse = indices.FirstOrDefault(IsSseBoard);
        var hs300 = indices.FirstOrDefault(IsHs300Board);
        var themeNote = SanitizeThemeNoteForFlyout(snapshot.YearThemeSummary);
        // The theme note doubles as the vane's display name when it survives flyout sanitizing.
        var vaneName = string.IsNullOrWhiteSpace(themeNote) ? "成长风向" : themeNote!;
        var vaneShort = growthVane is null ? "科创" : DisplayIndexName(growthVane);

        // A known state needs the growth vane and at least one broad-base index, either SSE or
        // HS300.
        if (growthVane is null || (sse is null && hs300 is null))
            return new ThemeLeadAssessment(
                ThemeLeadState.Unknown,
                vaneName,
                vaneShort,
                "主线观察中",
                themeNote,
                string.Empty,
                0);

        // Pressured here includes the down channel, which is wider than the broken test.
        var vanePressured = IsStructurePressured(growthVane);
        var vaneHolds = !vanePressured;
        var ssePressured = sse is not null && IsStructurePressured(sse);
        var hs300Pressured = hs300 is not null && IsStructurePressured(hs300);
        // Broad-base divergence is possible only when both indices are present and exactly one of
        // them is pressured.
        var baseDiverged = sse is not null && hs300 is not null && ssePressured != hs300Pressured;
        var marketBrokenNorm = NormalizeFlag(snapshot.MarketBroken377);
        var marketChannelNorm = NormalizeFlag(snapshot.MarketDownChannel);
        // A partial channel counts as both pressured and diverged, so it lands in the pressured
        // branches first.
        var marketPressured = marketBrokenNorm == "true"
                              || marketChannelNorm == "true"
                              || marketChannelNorm == "partial";
        var marketDiverged = marketBrokenNorm == "diverged" || marketChannelNorm == "partial";
        var basePressured = ssePressured || hs300Pressured || marketPressured;
        // Holds only when no index is pressured and every market flag is clear.
        var baseHolds = !basePressured
                        && !baseDiverged
                        && (sse is null || !ssePressured)
                        && (hs300 is null || !hs300Pressured)
                        && marketBrokenNorm != "true"
                        && marketBrokenNorm != "diverged"
                        && marketChannelNorm != "true"
                        && marketChannelNorm != "partial";
        // Positive when the vane scores above the broad-base average; the average uses integer
        // division, so scores of 7 and 4 average to 5.
        var stanceDelta = growthVane.StanceScore - AverageStanceScore(sse, hs300);

        ThemeLeadState state;
        // Precedence matters. For example, vane intact, SSE pressured and HS300 intact give
        // Diverged before LeadFirstHold is considered. A market broken flag of "diverged" alone,
        // with every index intact, makes none of the earlier branches apply and ends in the
        // market-diverged branch.
        if (baseDiverged)
            state = ThemeLeadState.Diverged;
        else if (vaneHolds && basePressured)
            state = ThemeLeadState.LeadFirstHold;
        else if (vanePressured && baseHolds)
            state = ThemeLeadState.LeadLags;
        else if (vanePressured && basePressured)
            state = ThemeLeadState.LeadPressured;
        else if (marketDiverged)
            state = ThemeLeadState.Diverged;
        else if (vaneHolds && baseHolds)
            state = ThemeLeadState.BothHold;
        else
            state = ThemeLeadState.Unknown;

        // The light text names the vane by its display name or "科创", not by the theme note.
        var lightText = FormatThemeLeadLightText(state, vaneShort, stanceDelta);
        // The frame note is set only for LeadFirstHold.
        var frameNote = state == ThemeLeadState.LeadFirstHold
            ? "相对态：风向先于宽基守住（观察框架，非预测）"
            : string.Empty;

        return new ThemeLeadAssessment(state, vaneName, vaneShort, lightText, themeNote, frameNote, stanceDelta);
    }

    /// <summary>结论卡「大势」块：主线相对态 + 市场叙事二行。</summary>
    public static string BuildConclusionRegimeBlock(MarketEmaConclusionSnapshot? snapshot)
    {
        // Returns empty without a found snapshot; otherwise it always has at least the "大势：" head
        // line.
        if (snapshot is null || !snapshot.Found)
            return string.Empty;

        var assessment = BuildThemeLeadAssessment(snapshot);
        var regimeHead = "大势：" + assessment.LightText;
        // The narrative is the same text the regime line shows, including growth-divergence
        // wording built from the snapshot indices.
        var narrative = ResolveRegimeReaderDisplay(snapshot.RegimeReader, snapshot.Regime, snapshot.MarketIndices);
        if (string.IsNullOrWhiteSpace(narrative))
            return regimeHead;

        // The label is removed so it is not repeated after "市场叙事：".
        if (narrative.StartsWith("大势：", StringComparison.Ordinal))
            narrative = narrative[3..].Trim();

        // A narrative identical to the light text is dropped to avoid two identical lines.
        if (string.IsNullOrWhiteSpace(narrative) || string.Equals(narrative, assessment.LightText, StringComparison.Ordinal))
            return regimeHead;

        // The two lines are joined with a newline, and the sanitizer runs over both.
        return MarketTrendLongOnlyCopy.Sanitize(regimeHead + "\n市场叙事：" + narrative);
    }

    private static string FormatThemeLeadLightText(ThemeLeadState state, string vaneName, int stanceDelta)
    {
        var name = string.IsNullOrWhiteSpace(vaneName) ? "科创" : vaneName.Trim();
        // A delta of at least 8 or at most -8 adds a strength suffix; for example 10 gives "、相对偏强"
        // and 7 gives none.
        var deltaNote = stanceDelta >= 8 ? "、相对偏强" : stanceDelta <= -8 ? "、相对偏弱" : string.Empty;
        return state switch
        {
            ThemeLeadState.LeadFirstHold => "主线" + name + "先稳住，宽基仍承压" + deltaNote,
            ThemeLeadState.LeadPressured => "主线与宽基同承压" + deltaNote,
            ThemeLeadState.BothHold => "主线与宽基同守住" + deltaNote,
            ThemeLeadState.LeadLags => "主线" + name + "落后，宽基已守住" + deltaNote,
            ThemeLeadState.Diverged => "主线与宽基步调不一" + deltaNote,
            _ => "主线观察中",
        };
    }

    /// <summary>
    /// Holding states are positive, pressured or lagging states negative, divergence caution, and
    /// Unknown neutral.
    /// </summary>
    private static ChartReadoutLightTone ToneForThemeLead(ThemeLeadState state)
        => state switch
        {
            ThemeLeadState.LeadFirstHold or ThemeLeadState.BothHold => ChartReadoutLightTone.Positive,
            ThemeLeadState.LeadPressured or ThemeLeadState.LeadLags => ChartReadoutLightTone.Negative,
            ThemeLeadState.Diverged => ChartReadoutLightTone.Caution,
            _ => ChartReadoutLightTone.Neutral,
        };

    /// <summary>
    /// Wider than IsIndexBroken: a down channel alone also counts as pressured.
    /// </summary>
    private static bool IsStructurePressured(MarketEmaBoardRow row)
        => row.Broken377 || IsIndexBroken(row) || row.InDownChannel;

    private static int AverageStanceScore(MarketEmaBoardRow? a, MarketEmaBoardRow? b)
    {
        if (a is null && b is null) return 0;
        if (a is null) return b!.StanceScore;
        if (b is null) return a.StanceScore;
        // Integer division truncates toward zero, so -3 and 0 average to -1.
        return (a.StanceScore + b.StanceScore) / 2;
    }

    private static bool IsSseBoard(MarketEmaBoardRow row)
    {
        var code = (row.Code ?? string.Empty).Trim().ToUpperInvariant();
        var name = row.Name ?? string.Empty;
        // Matches one code token, a code containing both another digit string and "SH", or a name
        // containing "上证".
        return code.Contains("1A0001", StringComparison.Ordinal)
               || (code.Contains("000001", StringComparison.Ordinal) && code.Contains("SH", StringComparison.Ordinal))
               || name.Contains("上证", StringComparison.Ordinal);
    }

    private static bool IsHs300Board(MarketEmaBoardRow row)
    {
        var code = (row.Code ?? string.Empty).Trim().ToUpperInvariant();
        var name = row.Name ?? string.Empty;
        // Either of two code tokens or the name "沪深300" matches.
        return code.Contains("000300", StringComparison.Ordinal)
               || code.Contains("399300", StringComparison.Ordinal)
               || name.Contains("沪深300", StringComparison.Ordinal);
    }

    /// <summary>走势「动能」灯行一律短中文标签（偏多 / 承压 / 胶着），不把「回踩未稳」等句式塞进溢出列。</summary>
    private static string ResolveMomentumLightText(string? stance)
    {
        // Blank or placeholder stance reads as "胶着".
        if (string.IsNullOrWhiteSpace(stance) || string.Equals(stance, EmptyText, StringComparison.Ordinal))
            return "胶着";
        // Bearish wording is checked before bullish, so a stance containing both, such as
        // "回踩蓄势转弱", reads as "承压".
        if (MatchesStanceKeys(stance, BearishStanceKeys)
            || stance.Contains("转弱", StringComparison.Ordinal)
            || stance.Contains("下行", StringComparison.Ordinal)
            || stance.Contains("承压", StringComparison.Ordinal)
            || stance.Contains("偏空", StringComparison.Ordinal)
            || stance.Contains("弱势", StringComparison.Ordinal))
            return "承压";
        if (MatchesStanceKeys(stance, BullishStanceKeys)
            || stance.Contains("偏多", StringComparison.Ordinal)
            || stance.Contains("强势", StringComparison.Ordinal)
            || stance.Contains("蓄势", StringComparison.Ordinal))
            return "偏多";
        // Unmatched stances of up to four characters pass through unchanged; longer ones collapse
        // to "胶着" to keep the light short.
        if (stance.Length > 4)
            return "胶着";
        return stance;
    }

    private static bool MatchesStanceKeys(string stance, HashSet<string> keys)
    {
        foreach (var key in keys)
        {
            // Containment also covers a stance that embeds a key inside longer text.
            if (stance.Equals(key, StringComparison.Ordinal) || stance.Contains(key, StringComparison.Ordinal))
                return true;
        }

        return false;
    }

    /// <summary>结构灯（已破/通道/支撑）是市场结论硬约束；动能灯不得在标题上报「偏多·守住」冲淡滚动条已破警示。</summary>
    private static string ApplyStructureMomentumOverride(
        string momentum,
        bool structurePressured,
        bool reboundWatch = false)
    {
        // Rebound watch overrides any momentum. Otherwise only "胶着" is raised to "承压" under
        // pressure; "偏多" is returned unchanged.
        if (reboundWatch)
            return "转强观察";
        if (structurePressured && string.Equals(momentum, "胶着", StringComparison.Ordinal))
            return "承压";
        return momentum;
    }

    /// <summary>结构已破、远低于中长期支撑且日线均线金叉（兼容字符串枚举）。</summary>
    public static bool IsReboundWatch(MarketEmaBoardRow row)
    {
        // All three conditions must hold: broken structure, close far below Ema377, and a daily
        // golden-cross marker.
        var structurePressured = row.Broken377 || IsIndexBroken(row);
        if (!structurePressured)
            return false;
        if (!IsFarBelowLongSupport(row.LatestClose, row.Ema377))
            return false;
        return IsDailyGoldenCross(row.Ema8Over21Cross);
    }

    /// <summary>最新价低于中长期支撑线 3% 以上（收盘 ≤ 支撑×0.97）。</summary>
    public static bool IsFarBelowLongSupport(decimal? latestClose, decimal? ema377)
    {
        // Missing values or a non-positive support give false. With support 100 the threshold is
        // 97, so a close of 97 is far below and 97.5 is not.
        if (latestClose is not { } close || ema377 is not { } support || support <= 0)
            return false;
        return close <= support * FarBelowLongSupportRatio;
    }

    public static bool IsDailyGoldenCross(string? ema8Over21Cross)
    {
        var raw = (ema8Over21Cross ?? string.Empty).Trim();
        if (raw.Length == 0)
            return false;

        // Tokens are matched against the lowercased text with spaces removed, so "Golden Cross"
        // becomes "goldencross" and matches; the raw text is also searched so the Chinese token
        // matches as written.
        var normalized = raw.ToLowerInvariant().Replace(" ", string.Empty, StringComparison.Ordinal);
        foreach (var token in GoldenCrossTokens)
        {
            if (normalized.Contains(token, StringComparison.Ordinal) || raw.Contains(token, StringComparison.Ordinal))
                return true;
        }

        return false;
    }

    private static string ResolveMarketMomentumLight(IReadOnlyDictionary<string, int>? stanceCounts)
    {
        // The breadth is built without a regime, so only its label matters here, never its note.
        var breadth = BuildBreadthSummary(stanceCounts);
        if (!breadth.HasData)
            return "胶着";
        if (breadth.Label.Contains("偏多", StringComparison.Ordinal))
            return "偏多";
        if (breadth.Label.Contains("偏空", StringComparison.Ordinal)
            || breadth.Label.Contains("承压", StringComparison.Ordinal))
            return "承压";
        return "胶着";
    }

    private static ChartReadoutLightTone ToneForStructure(bool broken, bool channel, string? structureLabel = null)
    {
        // Broken wins; a label containing "分化" gives Caution; otherwise channel gives Caution and
        // everything else, including the support zone, gives Positive.
        if (broken)
            return ChartReadoutLightTone.Negative;
        if (structureLabel?.Contains("分化", StringComparison.Ordinal) == true)
            return ChartReadoutLightTone.Caution;
        return channel ? ChartReadoutLightTone.Caution : ChartReadoutLightTone.Positive;
    }

    private static ChartReadoutLightTone ToneForRegimeOrStance(string text)
    {
        // Keywords are checked in priority order: negative, then caution, then positive. "中长期支撑已破"
        // is negative despite containing "支撑", and "转强观察" is caution.
        if (text.Contains("已破", StringComparison.Ordinal)
            || text.Contains("承压", StringComparison.Ordinal)
            || text.Contains("偏空", StringComparison.Ordinal)
            || text.Contains("防守", StringComparison.Ordinal))
        {
            return ChartReadoutLightTone.Negative;
        }

        if (text.Contains("通道", StringComparison.Ordinal)
            || text.Contains("分化", StringComparison.Ordinal)
            || text.Contains("胶着", StringComparison.Ordinal)
            || text.Contains("观察", StringComparison.Ordinal))
        {
            return ChartReadoutLightTone.Caution;
        }

        if (text.Contains("偏多", StringComparison.Ordinal)
            || text.Contains("支撑", StringComparison.Ordinal)
            || text.Contains("强势", StringComparison.Ordinal))
        {
            return ChartReadoutLightTone.Positive;
        }

        return ChartReadoutLightTone.Neutral;
    }

    /// <summary>按代码在大盘/目录/行业/国际任一组查找同一指数行（结论快照）。</summary>
    public static MarketEmaBoardRow? FindSnapshotRow(MarketEmaConclusionSnapshot? snapshot, string code)
    {
        // A null snapshot or blank code gives null before any lookup.
        if (snapshot is null || string.IsNullOrWhiteSpace(code))
            return null;

        // The code is canonicalized once; an empty canonical form means nothing can match.
        var want = IndexMarketCatalog.CanonicalMatchCode(code);
        if (string.IsNullOrEmpty(want))
            return null;

        // Groups are searched in this fixed order and the first match wins, so a code present in
        // several groups resolves to the market index row.
        return FindByCode(snapshot.MarketIndices, want)
               ?? FindByCode(snapshot.CatalogItems, want)
               ?? FindByCode(snapshot.Boards, want)
               ?? FindByCode(snapshot.GlobalItems, want);
    }

    internal static MarketEmaBoardRow? FindByCode(IReadOnlyList<MarketEmaBoardRow>? rows, string wantCode)
    {
        if (rows is null || rows.Count == 0)
            return null;

        foreach (var row in rows)
        {
            // Returns the first row in list order whose code matches.
            if (IndexMarketCatalog.ApiCodesMatch(row.Code, wantCode))
                return row;
        }

        return null;
    }

    /// <summary>信号注与走向文案相同、互相包含或前缀高度重合时返回空，避免逐字重复。</summary>
    public static string ResolveDistinctSignalNote(string? stanceText, string? signalNote)
    {
        // Both texts lose surrounding whitespace and trailing punctuation before any comparison.
        var stance = NormalizeReaderText(stanceText);
        var note = NormalizeReaderText(signalNote);
        if (string.IsNullOrEmpty(note))
            return string.Empty;
        // With no usable stance, the note is always kept.
        if (string.IsNullOrEmpty(stance) || string.Equals(stance, EmptyText, StringComparison.Ordinal))
            return note;
        if (string.Equals(stance, note, StringComparison.Ordinal))
            return string.Empty;
        // Containment in either direction counts as repetition.
        if (stance.Contains(note, StringComparison.Ordinal) || note.Contains(stance, StringComparison.Ordinal))
            return string.Empty;

        var common = CommonPrefixLength(stance, note);
        var minLen = Math.Min(stance.Length, note.Length);
        // A shared prefix of at least four characters that covers at least half of the shorter
        // text counts as repetition. For example "回踩蓄势中" and "回踩蓄势待发" share 4 characters, the
        // shorter has 5, and 8 ≥ 5, so the note is dropped.
        if (common >= 4 && minLen > 0 && common * 2 >= minLen)
            return string.Empty;

        return note;
    }

    private static string NormalizeReaderText(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return string.Empty;
        // Trailing full-width and ASCII sentence marks, spaces and the ideographic space are
        // removed; leading text is only trimmed.
        return text.Trim().TrimEnd('。', '.', '！', '!', '；', ';', ' ', '\u3000');
    }

    private static int CommonPrefixLength(string a, string b)
    {
        var n = Math.Min(a.Length, b.Length);
        var i = 0;
        // Compares characters, not grapheme clusters, which is enough for these Chinese labels.
        while (i < n && a[i] == b[i])
            i++;
        return i;
    }

    /// <summary>
    /// Keys counted as bullish in breadth sums and momentum classification; lookups are ordinal.
    /// </summary>
    private static readonly HashSet<string> BullishStanceKeys = new(StringComparer.Ordinal)
    {
        "偏多推进",
        "回踩蓄势",
    };

    /// <summary>
    /// Keys counted as bearish in breadth sums and checked first in momentum classification.
    /// </summary>
    private static readonly HashSet<string> BearishStanceKeys = new(StringComparer.Ordinal)
    {
        "偏空下行",
        "回踩承压",
        "多头动能转弱",
    };

    /// <summary>较远：最新价比 EMA377 低出一定比例（例：3% = 0.97）。图表同判上色与判读灯共用。</summary>
    public const decimal FarBelowLongSupportRatio = 0.97m;

    /// <summary>
    /// Tokens are lowercase without spaces so they match the normalized text; the Chinese token
    /// matches the raw text.
    /// </summary>
    private static readonly string[] GoldenCrossTokens =
    [
        "golden",
        "gold_cross",
        "goldencross",
        "bull_cross",
        "bullcross",
        "up_cross",
        "upcross",
        "8_21_up",
        "8up21",
        "ema8_up_21",
        "cross_up",
        "金叉",
    ];
}
