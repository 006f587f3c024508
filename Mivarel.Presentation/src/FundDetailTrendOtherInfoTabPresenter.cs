/*
 * Turns fund-detail state and report data into the content for the bottom info tabs, in two forms.
 * BuildContent yields a flat text body, and BuildStructuredContent yields key-value, message or
 * table content. Both switch on the active tab and choose source text through Prefer, which skips
 * blank strings, strings containing the loading marker and strings containing "---", then falls
 * back to that tab's empty copy. Table tabs either map the selected report's line items onto
 * columns or split free text into cells. Holdings reports can first be enriched with each stock's
 * share of the fund's stock assets.
 */
namespace Mivarel.Presentation;

using Mivarel.Application.Funds;

/// <summary>
/// 基金详情「趋势 / 各类信息」底部标签内容格式化（表格 kv 与列宽对齐；估值 Tab 见 <see cref="FundDetailValuationTabPresenter"/>）。
/// </summary>
public static class FundDetailTrendOtherInfoTabPresenter
{
    public static string ManagerProfileLoadingMessage => FundDetailEmptyCopyPresenter.ManagerLoading;

    public static bool IsTabActive(FundDetailTrendOtherInfoTab tab, FundDetailTrendOtherInfoTab active) =>
        tab == active;

    /// <summary>
    /// True only for the seven listed tabs; Overview and any value not listed get false.
    /// </summary>
    public static bool UsesMonospaceTable(FundDetailTrendOtherInfoTab tab) =>
        tab is FundDetailTrendOtherInfoTab.Manager
            or FundDetailTrendOtherInfoTab.Dividend
            or FundDetailTrendOtherInfoTab.Split
            or FundDetailTrendOtherInfoTab.AssetAllocation
            or FundDetailTrendOtherInfoTab.Industry
            or FundDetailTrendOtherInfoTab.Holdings
            or FundDetailTrendOtherInfoTab.SubscribeRedeem;

    /// <summary>
    /// Every case passes the same three flags (false, true, false), so only the body text varies by
    /// tab, and Overview or an unknown tab gets an empty body. For allocation, industry and
    /// holdings, the text passed by the caller wins over the copy held in state. Dividend and split
    /// read only state. The fee tab hands sgshLoaded through unchanged to the fee presenter.
    /// </summary>
    public static FundDetailTrendOtherInfoTabVisual BuildContent(
        FundDetailTrendOtherInfoTab active,
        FundDetailState? state,
        string? allocationText,
        string? industryText,
        string? holdingText,
        FundSgshTable? sgshTable = null,
        bool sgshLoaded = false)
    {
        return active switch
        {
            FundDetailTrendOtherInfoTab.Overview => new FundDetailTrendOtherInfoTabVisual(active, false, true, false, string.Empty),
            FundDetailTrendOtherInfoTab.Manager => new FundDetailTrendOtherInfoTabVisual(
                active,
                false,
                true,
                false,
                BuildManagerBody(state)),
            FundDetailTrendOtherInfoTab.AssetAllocation => new FundDetailTrendOtherInfoTabVisual(
                active,
                false,
                true,
                false,
                Prefer(allocationText, state?.AllocationText, FundDetailEmptyCopyPresenter.AssetAllocationEmpty)),
            FundDetailTrendOtherInfoTab.Industry => new FundDetailTrendOtherInfoTabVisual(
                active,
                false,
                true,
                false,
                Prefer(industryText, state?.IndustryAllocationText, FundDetailEmptyCopyPresenter.IndustryAllocationEmpty)),
            FundDetailTrendOtherInfoTab.Holdings => new FundDetailTrendOtherInfoTabVisual(
                active,
                false,
                true,
                false,
                Prefer(holdingText, state?.HoldingText, FundDetailEmptyCopyPresenter.HoldingsEmpty)),
            FundDetailTrendOtherInfoTab.Dividend => new FundDetailTrendOtherInfoTabVisual(
                active,
                false,
                true,
                false,
                Prefer(state?.DividendText, null, FundDetailEmptyCopyPresenter.DividendEmpty)),
            FundDetailTrendOtherInfoTab.Split => new FundDetailTrendOtherInfoTabVisual(
                active,
                false,
                true,
                false,
                Prefer(state?.SplitText, null, FundDetailEmptyCopyPresenter.SplitEmpty)),
            FundDetailTrendOtherInfoTab.SubscribeRedeem => new FundDetailTrendOtherInfoTabVisual(
                active,
                false,
                true,
                false,
                FundDetailSgshFeePresenter.BuildBodyText(sgshTable, sgshLoaded)),
            _ => new FundDetailTrendOtherInfoTabVisual(active, false, true, false, string.Empty),
        };
    }

    /// <summary>
    /// Checks sources in order of priority. A null state gives the manager-empty copy. Any
    /// structured profiles win and become text cards separated by a blank line. Otherwise
    /// ManagerText is used, or the empty copy if it is unusable, followed after a blank line by
    /// ManagerDetailText when that is non-blank and does not look like loading text.
    /// </summary>
    private static string BuildManagerBody(FundDetailState? state)
    {
        if (state is null)
            return FundDetailEmptyCopyPresenter.ManagerEmpty;
        if (state.ManagerProfiles.Count > 0)
            return string.Join(Environment.NewLine + Environment.NewLine, state.ManagerProfiles.Select(FormatManagerCard));
        var bio = Prefer(state.ManagerText, null, FundDetailEmptyCopyPresenter.ManagerEmpty);
        var detail = string.IsNullOrWhiteSpace(state.ManagerDetailText) || FundDetailEmptyCopyPresenter.LooksLikeLoading(state.ManagerDetailText)
            ? string.Empty
            : state.ManagerDetailText.Trim();
        if (!string.IsNullOrWhiteSpace(detail))
            return $"{bio}\n\n{detail}";
        return bio;
    }

    /// <summary>
    /// Builds a six-row card with the key column padded to 8 display units and the value column to
    /// 40. PadDisplay truncates anything wider than 40, so the biography, already cut to 180
    /// characters, is further limited to one 40-unit row.
    /// </summary>
    private static string FormatManagerCard(FundManagerProfile profile)
    {
        var widths = new[] { 8, 40 };
        string[][] rows =
        [
            ["姓名", Cell(profile.Name)],
            ["任职", Cell(profile.TenureStartDateText)],
            ["状态", Cell(profile.TenureStatusText)],
            ["性别", Cell(profile.GenderText)],
            ["学历", Cell(profile.EducationText)],
            ["简介", Cell(Truncate(profile.BiographyText, 180))],
        ];

        return string.Join(Environment.NewLine, rows.Select(r => FormatKvRow(r[0], r[1], widths)));
    }

    /// <summary>
    /// Left-aligns both cells and joins them with two spaces, so rows line up whenever each value
    /// fits its measured width.
    /// </summary>
    private static string FormatKvRow(string key, string value, IReadOnlyList<int> widths) =>
        PadDisplay(key, widths[0], alignRight: false) + "  " + PadDisplay(value, widths[1], alignRight: false);

    /// <summary>
    /// Any value that is blank, contains the loading marker or contains "---" anywhere, even inside
    /// longer text, becomes "--". Anything else is returned trimmed.
    /// </summary>
    private static string Cell(string? value)
    {
        if (string.IsNullOrWhiteSpace(value) || value.Contains("正在加载", StringComparison.Ordinal) ||
            value.Contains("---", StringComparison.Ordinal))
            return "--";
        return value.Trim();
    }

    /// <summary>
    /// Works on the Cell-normalized value, so placeholders come back as "--". Longer text keeps
    /// maxLength-1 characters plus an ellipsis; for example, 200 characters with maxLength 180
    /// become 179 characters plus "…". Lengths are counted in UTF-16 characters, not display width,
    /// and maxLength must be at least 1 or the range becomes negative.
    /// </summary>
    private static string Truncate(string? value, int maxLength)
    {
        var text = Cell(value);
        if (text == "--" || text.Length <= maxLength)
            return text;
        return text[..(maxLength - 1)] + "…";
    }

    /// <summary>
    /// Width is measured by the display-width presenter, not by character count. After truncation
    /// the value is measured again, because the cut text may not land exactly on the width.
    /// Math.Max keeps the padding from going negative if the result still overflows.
    /// </summary>
    private static string PadDisplay(string text, int width, bool alignRight)
    {
        var value = string.IsNullOrWhiteSpace(text) ? "--" : text.Trim();
        var measured = FundDetailDisplayWidthPresenter.Measure(value);
        if (measured > width)
        {
            value = FundDetailDisplayWidthPresenter.Truncate(value, width);
            measured = FundDetailDisplayWidthPresenter.Measure(value);
        }

        var padding = Math.Max(0, width - measured);
        return alignRight
            ? new string(' ', padding) + value
            : value + new string(' ', padding);
    }

    /// <summary>
    /// Tries first and then second, and accepts a candidate only if it is non-blank and contains
    /// neither the loading marker nor "---"; the accepted value is returned trimmed. For example,
    /// first "正在加载…" with second "股票 80%" gives "股票 80%". The fallback is returned as given.
    /// Passing null as second, as the dividend and split tabs do, turns this into a check of a
    /// single source.
    /// </summary>
    private static string Prefer(string? first, string? second, string fallback)
    {
        if (!string.IsNullOrWhiteSpace(first)
            && !first.Contains("正在加载", StringComparison.Ordinal)
            && !first.Contains("---", StringComparison.Ordinal))
            return first.Trim();
        if (!string.IsNullOrWhiteSpace(second)
            && !second.Contains("正在加载", StringComparison.Ordinal)
            && !second.Contains("---", StringComparison.Ordinal))
            return second.Trim();
        return fallback;
    }

    /// <summary>
    /// This is the structured counterpart of BuildContent. Unlike BuildContent, an unknown tab
    /// falls back to the overview rather than an empty body. For report tabs, a selected report
    /// that has lines takes precedence over the summary text, and the summary text is parsed into
    /// rows only as a fallback.
    /// </summary>
    public static FundDetailBottomInfoContent BuildStructuredContent(
        FundDetailTrendOtherInfoTab active,
        FundDetailState? state,
        string? allocationText,
        string? industryText,
        string? holdingText,
        IReadOnlyList<FundDetailReportSummary>? assetReports = null,
        IReadOnlyList<FundDetailReportSummary>? industryReports = null,
        IReadOnlyList<FundDetailReportSummary>? holdingReports = null,
        string? selectedReportDate = null,
        FundSgshTable? sgshTable = null,
        bool sgshLoaded = false,
        FundManagerProfileSnapshot? managerProfile = null,
        FundManagerIndexSnapshot? managerIndex = null,
        bool useGuZhiHoldingLayout = false)
    {
        // The holding headers and column definitions are picked from the same flag, and the column
        // count chosen here decides which cell layout MapReportLineCells produces.
        var holdingHeaders = useGuZhiHoldingLayout
            ? FundDetailOtherInfoTableLayout.GuZhiHoldingHeaders
            : FundDetailOtherInfoTableLayout.HoldingHeaders;
        var holdingColumns = useGuZhiHoldingLayout
            ? FundDetailOtherInfoTableLayout.GuZhiHoldingColumns
            : FundDetailOtherInfoTableLayout.HoldingColumns;

        return active switch
        {
            FundDetailTrendOtherInfoTab.Overview => BuildOverviewStructured(state, sgshTable, sgshLoaded),
            FundDetailTrendOtherInfoTab.Manager => BuildManagerStructured(state, managerProfile, managerIndex),
            FundDetailTrendOtherInfoTab.SubscribeRedeem => FundDetailSgshFeePresenter.BuildStructured(sgshTable, sgshLoaded),
            FundDetailTrendOtherInfoTab.Dividend => BuildTextTableStructured(
                Prefer(state?.DividendText, null, FundDetailEmptyCopyPresenter.DividendEmpty),
                FundDetailOtherInfoTableLayout.DividendHeaders,
                FundDetailOtherInfoTableLayout.DividendColumns),
            FundDetailTrendOtherInfoTab.Split => BuildTextTableStructured(
                Prefer(state?.SplitText, null, FundDetailEmptyCopyPresenter.SplitEmpty),
                FundDetailOtherInfoTableLayout.SplitHeaders,
                FundDetailOtherInfoTableLayout.SplitColumns),
            FundDetailTrendOtherInfoTab.AssetAllocation => BuildReportStructured(
                Prefer(allocationText, state?.AllocationText, FundDetailEmptyCopyPresenter.AssetAllocationEmpty),
                assetReports,
                selectedReportDate,
                FundDetailOtherInfoTableLayout.AssetAllocationHeaders,
                FundDetailOtherInfoTableLayout.AssetAllocationColumns),
            FundDetailTrendOtherInfoTab.Industry => BuildReportStructured(
                Prefer(industryText, state?.IndustryAllocationText, FundDetailEmptyCopyPresenter.IndustryAllocationEmpty),
                industryReports,
                selectedReportDate,
                FundDetailOtherInfoTableLayout.IndustryHeaders,
                FundDetailOtherInfoTableLayout.IndustryColumns),
            FundDetailTrendOtherInfoTab.Holdings => BuildHoldingStructured(
                Prefer(holdingText, state?.HoldingText, FundDetailEmptyCopyPresenter.HoldingsEmpty),
                holdingReports,
                industryReports,
                assetReports,
                selectedReportDate,
                holdingHeaders,
                holdingColumns,
                useGuZhiHoldingLayout),
            _ => BuildOverviewStructured(state, sgshTable, sgshLoaded),
        };
    }

    /// <summary>
    /// A null state yields ten rows filled with "---". A real state yields eighteen rows: the same
    /// ten, then share, holder count, cumulative dividend, purchase status, fee summary and the
    /// three investment texts.
    /// </summary>
    private static FundDetailBottomInfoContent BuildOverviewStructured(
        FundDetailState? state,
        FundSgshTable? sgshTable = null,
        bool sgshLoaded = false)
    {
        if (state is null)
        {
            return FundDetailBottomInfoContent.KeyValue(
            [
                new FundDetailBottomInfoKvItem("基金代码", "---"),
                new FundDetailBottomInfoKvItem("基金名称", "---"),
                new FundDetailBottomInfoKvItem("管理人", "---"),
                new FundDetailBottomInfoKvItem("托管人", "---"),
                new FundDetailBottomInfoKvItem("基金经理", "---"),
                new FundDetailBottomInfoKvItem("成立日", "---"),
                new FundDetailBottomInfoKvItem("投资类型", "---"),
                new FundDetailBottomInfoKvItem("投资风格", "---"),
                new FundDetailBottomInfoKvItem("风险等级", "---"),
                new FundDetailBottomInfoKvItem("业绩基准", "---"),
            ]);
        }

        // The setup date is parsed out of the subtitle text rather than read from a field of its
        // own.
        var setupDate = FundDetailNativeValueTextPresenter.ExtractSetupDateText(state.SubtitleText);
        var feeLine = FundDetailSgshFeePresenter.BuildSummaryLine(sgshTable, sgshLoaded);
        // A fee line that is blank, contains "---" or equals the fee-empty copy is shown as "---",
        // matching the placeholder used in the other overview rows.
        if (string.IsNullOrWhiteSpace(feeLine) || feeLine.Contains("---", StringComparison.Ordinal)
            || string.Equals(feeLine, FundDetailEmptyCopyPresenter.FeeEmpty, StringComparison.Ordinal))
            feeLine = "---";

        return FundDetailBottomInfoContent.KeyValue(
        [
            new FundDetailBottomInfoKvItem("基金代码", Dash(state.CodeText)),
            new FundDetailBottomInfoKvItem("基金名称", Dash(state.NameText)),
            new FundDetailBottomInfoKvItem("管理人", Dash(state.CompanyText)),
            new FundDetailBottomInfoKvItem("托管人", Dash(state.TrusteeText)),
            new FundDetailBottomInfoKvItem("基金经理", Dash(state.ManagerText)),
            new FundDetailBottomInfoKvItem("成立日", Dash(setupDate)),
            new FundDetailBottomInfoKvItem("投资类型", Dash(state.InvestTypeText)),
            new FundDetailBottomInfoKvItem("投资风格", Dash(state.InvestStyleText)),
            new FundDetailBottomInfoKvItem("风险等级", Dash(state.RiskLevelText)),
            new FundDetailBottomInfoKvItem("业绩基准", Dash(state.BenchmarkText)),
            new FundDetailBottomInfoKvItem("最新份额", Dash(state.LatestShareText)),
            new FundDetailBottomInfoKvItem("持有人总数", Dash(state.HolderCountText)),
            new FundDetailBottomInfoKvItem("累计分红", Dash(state.CumulativeDividendText)),
            new FundDetailBottomInfoKvItem("申购状态", Dash(state.PurchaseStatusText)),
            new FundDetailBottomInfoKvItem("费率摘要", feeLine),
            new FundDetailBottomInfoKvItem("投资目标", Dash(state.InvestTargetText)),
            new FundDetailBottomInfoKvItem("投资范围", Dash(state.InvestRangeText)),
            new FundDetailBottomInfoKvItem("投资策略", Dash(state.StrategyText)),
        ]);
    }

    /// <summary>
    /// Unlike Cell, this uses three dashes and relies on the empty-copy presenter's
    /// LooksLikeLoading check instead of the literal loading marker.
    /// </summary>
    private static string Dash(string? value) =>
        string.IsNullOrWhiteSpace(value) || value.Contains("---", StringComparison.Ordinal) ||
        FundDetailEmptyCopyPresenter.LooksLikeLoading(value)
            ? "---"
            : value.Trim();

    /// <summary>
    /// When the manager analysis yields manager cards, they are re-laid out as a dense table
    /// together with the former managers' cards. Any other content kind becomes a plain message
    /// carrying the visual's message text.
    /// </summary>
    private static FundDetailBottomInfoContent BuildManagerStructured(
        FundDetailState? state,
        FundManagerProfileSnapshot? profile = null,
        FundManagerIndexSnapshot? managerIndex = null)
    {
        var visual = FundDetailManagerAnalysisPresenter.Build(state, profile, managerIndex);
        if (visual.Content.Kind == FundDetailBottomInfoContentKind.ManagerCards)
            return FundDetailManagerAnalysisPresenter.BuildDenseManagerTable(
                visual.Content.ManagerCards,
                visual.FormerCards);
        return FundDetailBottomInfoContent.Message(visual.Content.MessageText);
    }

    /// <summary>
    /// The steps run in order. First the holding report is resolved, then the asset report for the
    /// same date, then the holding report is enriched. The enriched copy is spliced back into the
    /// list because BuildReportStructured resolves the selection again from that list. The list is
    /// capped last.
    /// </summary>
    private static FundDetailBottomInfoContent BuildHoldingStructured(
        string summaryText,
        IReadOnlyList<FundDetailReportSummary>? reports,
        IReadOnlyList<FundDetailReportSummary>? industryReports,
        IReadOnlyList<FundDetailReportSummary>? assetReports,
        string? selectedReportDate,
        IReadOnlyList<string> headers,
        IReadOnlyList<FundDetailBottomInfoColumnDef> columns,
        bool useGuZhiHoldingLayout = false)
    {
        var selected = ResolveSelectedReport(reports, selectedReportDate);
        // Using the holding report's own date keeps the stock share from the same period. If that
        // date has no asset report, ResolveSelectedReport falls back to the first one.
        var asset = ResolveSelectedReport(assetReports, selected?.ReportDate ?? selectedReportDate);
        var enriched = EnrichHoldingStockMarketRatios(selected, asset);
        // enriched is null only when no holding report was selected, since the enrichment
        // otherwise returns either the original or a copy.
        var displayReports = enriched is null
            ? reports
            : ReplaceSelectedReport(reports, enriched);
        if (useGuZhiHoldingLayout)
            displayReports = CapGuZhiHoldingReports(displayReports);
        return BuildReportStructured(summaryText, displayReports, selectedReportDate, headers, columns);
    }

    /// <summary>
    /// Keeps at most the first 10 lines of every report, not only the selected one, by making
    /// record copies with `with`. Reports with 10 or fewer lines, and a null or empty list, come
    /// back unchanged.
    /// </summary>
    private static IReadOnlyList<FundDetailReportSummary>? CapGuZhiHoldingReports(IReadOnlyList<FundDetailReportSummary>? reports)
    {
        if (reports is null || reports.Count == 0)
            return reports;

        const int cap = 10;
        return reports.Select(report => report.Lines.Count <= cap
            ? report
            : report with { Lines = report.Lines.Take(cap).ToList() }).ToList();
    }

    /// <summary>
    /// Each line's ValueText is read as its percent of net assets and divided by the asset report's
    /// "股票" percent to get its share of the stock portion, which is written to SecondaryRatioText.
    /// For example, 4.5 / 90 * 100 gives "5%", and 1 / 3 * 100 formats as "33.33%". A missing or
    /// non-positive stock percent skips the whole step, which also avoids dividing by zero. Lines
    /// whose value is unparsable or non-positive keep their existing ratio.
    /// </summary>
    private static FundDetailReportSummary? EnrichHoldingStockMarketRatios(
        FundDetailReportSummary? selected,
        FundDetailReportSummary? asset)
    {
        if (selected is null || selected.Lines.Count == 0)
            return selected;
        var stockNavPct = ResolveAssetClassPercent(asset, "股票");
        if (stockNavPct is null || stockNavPct <= 0)
            return selected;

        var lines = selected.Lines.Select(line =>
        {
            var navPct = ParsePercentNumber(line.ValueText);
            if (navPct is null || navPct <= 0)
                return line;
            var stockMarketPct = navPct.Value / stockNavPct.Value * 100m;
            return line with { SecondaryRatioText = stockMarketPct.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "%" };
        }).ToList();
        return selected with { Lines = lines };
    }

    /// <summary>
    /// Replaces every report whose date matches the enriched one exactly (ordinal comparison). A
    /// null or empty list becomes a one-element list. If no date matches, the copy is returned
    /// without the enriched report.
    /// </summary>
    private static IReadOnlyList<FundDetailReportSummary>? ReplaceSelectedReport(
        IReadOnlyList<FundDetailReportSummary>? reports,
        FundDetailReportSummary enriched)
    {
        if (reports is null || reports.Count == 0)
            return [enriched];
        return reports.Select(report => string.Equals(report.ReportDate, enriched.ReportDate, StringComparison.Ordinal)
            ? enriched
            : report).ToList();
    }

    /// <summary>
    /// Takes the first line whose label equals the given label exactly. When no line matches, the
    /// value is null, and parsing it yields null.
    /// </summary>
    private static decimal? ResolveAssetClassPercent(FundDetailReportSummary? asset, string label)
    {
        if (asset is null)
            return null;
        var line = asset.Lines.FirstOrDefault(item => string.Equals(item.LabelText, label, StringComparison.Ordinal));
        return ParsePercentNumber(line?.ValueText);
    }

    /// <summary>
    /// Strips every "%" and then parses with NumberStyles.Any in the invariant culture. For
    /// example, " 12.34% " gives 12.34 and "1,234.5" gives 1234.5. Negative results are possible,
    /// which is why callers reject values at or below zero.
    /// </summary>
    private static decimal? ParsePercentNumber(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return null;
        var normalized = text.Replace("%", string.Empty, StringComparison.Ordinal).Trim();
        return decimal.TryParse(normalized, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var value)
            ? value
            : null;
    }

    /// <summary>
    /// When the selected report has lines, each line is mapped to cells, padded to the column count
    /// and marked striped on odd indexes. Otherwise the summary text is parsed as a plain-text
    /// table.
    /// </summary>
    private static FundDetailBottomInfoContent BuildReportStructured(
        string summaryText,
        IReadOnlyList<FundDetailReportSummary>? reports,
        string? selectedReportDate,
        IReadOnlyList<string> headers,
        IReadOnlyList<FundDetailBottomInfoColumnDef> columns)
    {
        var selected = ResolveSelectedReport(reports, selectedReportDate);
        if (selected?.Lines.Count > 0)
        {
            var structuredRows = selected.Lines.Select((line, index) => new FundDetailBottomInfoTableRow(
                FundDetailOtherInfoTableLayout.PadCells(MapReportLineCells(line, columns.Count), columns.Count),
                false,
                index % 2 == 1)).ToList();
            return TableWithColumns(headers, structuredRows, columns);
        }

        return BuildTextTableStructured(summaryText, headers, columns);
    }

    /// <summary>
    /// The column count picks the layout by threshold. Twelve or more gives quote-style fields with
    /// price and change values. Nine adds the quantity delta to the eight-column holding ratios.
    /// Seven gives amount and value deltas. Anything smaller gives rank, label and value only. A
    /// count between thresholds takes the lower layout; for example, 10 columns get the nine-cell
    /// layout and PadCells fills the rest.
    /// </summary>
    private static IReadOnlyList<string> MapReportLineCells(FundDetailLineItem line, int columnCount)
    {
        if (columnCount >= 12)
        {
            return
            [
                Cell(line.CodeText),
                Cell(line.LabelText),
                Cell(line.QuantityText),
                Cell(line.AmountText),
                Cell(line.ValueText),
                Cell(line.LastPriceText),
                Cell(line.ChangeText),
                Cell(line.ChangePctText),
                Cell(line.ContributionRateText),
                Cell(line.PrevCloseText),
                Cell(line.OpenText),
                Cell(line.CurrentMvText),
            ];
        }

        if (columnCount >= 9)
        {
            return
            [
                Cell(line.RankText),
                Cell(line.CodeText),
                Cell(line.LabelText),
                Cell(line.QuantityText),
                Cell(line.AmountText),
                Cell(line.ValueText),
                Cell(line.SecondaryRatioText),
                Cell(line.TertiaryRatioText),
                Cell(line.QuantityDeltaText),
            ];
        }

        if (columnCount >= 8)
        {
            return
            [
                Cell(line.RankText),
                Cell(line.CodeText),
                Cell(line.LabelText),
                Cell(line.QuantityText),
                Cell(line.AmountText),
                Cell(line.ValueText),
                Cell(line.SecondaryRatioText),
                Cell(line.TertiaryRatioText),
            ];
        }

        if (columnCount >= 7)
        {
            return
            [
                Cell(line.RankText),
                Cell(line.LabelText),
                Cell(line.AmountText),
                Cell(line.AmountDeltaText),
                Cell(line.ValueText),
                Cell(line.ValueDeltaText),
                Cell(line.SecondaryRatioText),
            ];
        }

        return
        [
            Cell(line.RankText),
            Cell(line.LabelText),
            Cell(line.ValueText),
        ];
    }

    /// <summary>
    /// Returns the report whose date matches exactly. A blank or unmatched date gives the first
    /// report, and a null or empty list gives null.
    /// </summary>
    private static FundDetailReportSummary? ResolveSelectedReport(
        IReadOnlyList<FundDetailReportSummary>? reports,
        string? selectedReportDate)
    {
        if (reports is null || reports.Count == 0)
            return null;
        if (!string.IsNullOrWhiteSpace(selectedReportDate))
        {
            var match = reports.FirstOrDefault(report =>
                string.Equals(report.ReportDate, selectedReportDate, StringComparison.Ordinal));
            if (match is not null)
                return match;
        }

        return reports[0];
    }

    /// <summary>
    /// A body that is blank, contains "暂无" or contains the loading marker is shown as a message.
    /// The column count comes from the column definitions when there are any, and from the headers
    /// otherwise. If every line turns out to be a header line, the raw text is shown as a message
    /// instead.
    /// </summary>
    private static FundDetailBottomInfoContent BuildTextTableStructured(
        string bodyText,
        IReadOnlyList<string> headers,
        IReadOnlyList<FundDetailBottomInfoColumnDef>? columns = null)
    {
        if (string.IsNullOrWhiteSpace(bodyText) || bodyText.Contains("暂无", StringComparison.Ordinal) ||
            bodyText.Contains("正在加载", StringComparison.Ordinal))
            return FundDetailBottomInfoContent.Message(bodyText);

        var tableColumns = columns ?? [];
        var columnCount = tableColumns.Count > 0 ? tableColumns.Count : headers.Count;
        // Splitting on both '\r' and '\n' with empty entries removed handles CRLF text without
        // producing blank rows.
        var allLines = bodyText.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (allLines.Length == 0)
            return FundDetailBottomInfoContent.Message(bodyText);

        var rows = new List<FundDetailBottomInfoTableRow>();
        // The stripe index counts skipped header lines too. For example, with a header at index 0,
        // the first data row has index 1 and is striped.
        foreach (var (line, index) in allLines.Select((line, index) => (line, index)))
        {
            if (IsHeaderLine(line, headers))
                continue;
            var cells = FundDetailOtherInfoTableLayout.PadCells(SplitTableLine(line, columnCount), columnCount);
            rows.Add(new FundDetailBottomInfoTableRow(cells, false, index % 2 == 1));
        }

        if (rows.Count == 0)
            return FundDetailBottomInfoContent.Message(bodyText);

        return TableWithColumns(headers, rows, tableColumns);
    }

    /// <summary>
    /// Builds a Table-kind content with empty message text and two empty trailing lists, and
    /// attaches the column definitions through the initializer.
    /// </summary>
    private static FundDetailBottomInfoContent TableWithColumns(
        IReadOnlyList<string> headers,
        IReadOnlyList<FundDetailBottomInfoTableRow> rows,
        IReadOnlyList<FundDetailBottomInfoColumnDef> columns) =>
        new(FundDetailBottomInfoContentKind.Table, string.Empty, headers, rows, [], [])
        {
            TableColumns = columns,
        };

    /// <summary>
    /// Four heuristics mark a line as a header. The first is a line that starts with the first
    /// header and contains the last. The second and third are lines holding "公告日" together with the
    /// split or dividend column words. The fourth is any line starting with "累计", which is dropped
    /// like a header.
    /// </summary>
    private static bool IsHeaderLine(string line, IReadOnlyList<string> headers)
    {
        if (headers.Count > 0 && line.StartsWith(headers[0], StringComparison.Ordinal)
            && line.Contains(headers[^1], StringComparison.Ordinal))
            return true;
        if (line.Contains("公告日", StringComparison.Ordinal)
            && (line.Contains("折算日", StringComparison.Ordinal) || line.Contains("拆分类型", StringComparison.Ordinal)))
            return true;
        if (line.Contains("公告日", StringComparison.Ordinal)
            && (line.Contains("每份派息", StringComparison.Ordinal) || line.Contains("单位分红", StringComparison.Ordinal)
                || line.Contains("权益登记日", StringComparison.Ordinal)))
            return true;
        if (line.StartsWith("累计", StringComparison.Ordinal))
            return true;
        return false;
    }

    /// <summary>
    /// Cells are split on runs of two or more whitespace characters. With at least columnCount
    /// pieces, the extras are dropped. Exactly two pieces are kept as a pair. Anything else becomes
    /// one cell holding the whole line; for example, "A B" with single spaces stays one cell.
    /// </summary>
    private static IReadOnlyList<string> SplitTableLine(string line, int columnCount)
    {
        var cells = System.Text.RegularExpressions.Regex.Split(line.Trim(), @"\s{2,}");
        if (cells.Length >= columnCount)
            return cells.Take(columnCount).Select(Cell).ToList();
        if (cells.Length == 2)
            return [Cell(cells[0]), Cell(cells[1])];
        return [Cell(line)];
    }
}
