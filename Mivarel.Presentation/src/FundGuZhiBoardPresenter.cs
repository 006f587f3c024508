/*
 * Turns an application-layer estimate snapshot into display rows, a header, a status line and tab
 * summaries. Build formats the header from the estimate date and time, then walks the snapshot
 * items. For each item with a code, it joins the latest nav row, profile, setup date and company
 * list to produce one FundGuZhiBoardRow. The rows are then sorted by estimated change, highest
 * first, and the snapshot's category tabs are converted and merged into the summaries. Every
 * lookup input is optional and is replaced by an empty collection when null.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.Funds;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 实时估值板转换器：把应用层估值快照转换为 UI 自由可消费的展示快照。
///
/// 统一边界（与 Android FundGuZhiBoardPresenter 完全对齐）：
/// - 接收 <see cref="FundGuZhiReportSnapshot"/> + 最新一行基金数据库 + 建仓日；
/// - 输出 <see cref="FundGuZhiBoardSnapshot"/>（header 文案 + 行 + tab 摘要）；
/// - 已实现的展示映射：日期/时间文案、净值/涨幅文案、估值-实际偏离度、投资类型/风格解析、
///   apptype/theme 桶映射、按估算涨幅降序排序。
/// </summary>
public sealed class FundGuZhiBoardPresenter
{
    public FundGuZhiBoardSnapshot Build(
        FundGuZhiReportSnapshot snapshot,
        IReadOnlyDictionary<string, NavBoardRow>? latestNavByCode = null,
        IReadOnlyDictionary<string, string>? setupDateByCode = null,
        IReadOnlyList<FundCompanyOption>? companies = null,
        IReadOnlyDictionary<string, FundCatalogProfile>? profilesByCode = null)
    {
        ArgumentNullException.ThrowIfNull(snapshot);
        // Substituted dictionaries ignore case. Dictionaries passed in by callers keep whatever
        // comparer they were built with.
        latestNavByCode ??= new Dictionary<string, NavBoardRow>(StringComparer.OrdinalIgnoreCase);
        setupDateByCode ??= new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        companies ??= Array.Empty<FundCompanyOption>();
        profilesByCode ??= new Dictionary<string, FundCatalogProfile>(StringComparer.OrdinalIgnoreCase);

        var dateDisplay = FormatLegacyDate(snapshot.GuZhiDate);
        var timePart = FundGuZhiDisplayRules.FormatBoardHeaderTime(snapshot.GuZhiTime);
        // Mirrors FundGuZhiBoardBuildReusePresenter.FormatHeader. Each row still receives the
        // plain dashed date, while the header gets the board-formatted one.
        var headerDate = snapshot.GuZhiDate > 19_000_101 && !string.Equals(dateDisplay, "---", StringComparison.Ordinal)
            ? LegacyBoardStatusTextPresenter.FormatBoardDate(dateDisplay)
            : dateDisplay;
        var header = string.IsNullOrWhiteSpace(timePart) ? headerDate : headerDate + " " + timePart;

        var rows = new List<FundGuZhiBoardRow>(snapshot.Items.Count);
        var displayIndex = 0;
        foreach (var item in snapshot.Items)
        {
            // Items with a blank code are dropped without consuming a display index.
            if (string.IsNullOrWhiteSpace(item.FundCode))
            {
                continue;
            }

            // The index is assigned in input order before sorting, so after the sort it no longer
            // matches a row's position.
            displayIndex++;
            var change = FundGuZhiDisplayRules.TryCalcChangePercent(item.EstimatedNav, item.RefNav);
            // The absolute nav difference exists only when both the estimate and reference nav are
            // present, and it is rounded to 4 decimals.
            var navChange = item.EstimatedNav.HasValue && item.RefNav.HasValue
                ? decimal.Round(item.EstimatedNav.Value - item.RefNav.Value, 4)
                : (decimal?)null;

            // The latest row is looked up with the code as given, while the profile and setup date
            // below use the trimmed code.
            latestNavByCode.TryGetValue(item.FundCode, out var latest);
            var actual = GuZhiActualNavFromBoardPresenter.Resolve(snapshot.GuZhiDate, latest);
            var actualNav = actual.ActualNav;
            var actualChange = actual.RiseAvailable ? actual.RisePct : null;
            // The deviation needs a matched actual nav that is positive, plus an estimate.
            // Otherwise it stays null, which formats as the empty-deviation text and sorts as
            // missing.
            var deviation = actual.Matched && actualNav.HasValue && actualNav.Value > 0m && item.EstimatedNav.HasValue
                ? FundGuZhiDisplayRules.TryCalcDeviationPercent(item.EstimatedNav, actualNav)
                : null;
            // The name falls back from the trimmed item name to the latest row's name, then to the
            // raw code.
            var name = string.IsNullOrWhiteSpace(item.FundName) ? latest?.Name ?? item.FundCode : item.FundName.Trim();
            var investType = FirstNonEmpty(item.InvestType, latest?.InvestType, NavBoardCopyPresenter.Unclassified);
            var investStyle = FirstNonEmpty(item.InvestStyle, latest?.InvestStyle, NavBoardCopyPresenter.Unclassified);
            var code = item.FundCode.Trim();
            profilesByCode.TryGetValue(code, out var profile);
            var setupDate = ResolveSetupDateText(profile, setupDateByCode, code);
            var companyName = GuZhiCompanyNameTextPresenter.Resolve(profile, companies, name);
            var boardKeys = GuZhiBoardTabPresenter.ResolveBoardKeys(
                item.Theme,
                item.StrategyTypeId,
                code,
                name);
            // A non-blank tab or theme key on the item wins over the key derived from theme,
            // strategy, code and name.
            var boardTabKey = !string.IsNullOrWhiteSpace(item.BoardTabKey)
                ? item.BoardTabKey.Trim()
                : boardKeys.BoardTabKey;
            var boardThemeKey = !string.IsNullOrWhiteSpace(item.BoardThemeKey)
                ? item.BoardThemeKey.Trim()
                : boardKeys.BoardThemeKey;

            rows.Add(new FundGuZhiBoardRow(
                displayIndex,
                code,
                name,
                investType,
                investStyle,
                dateDisplay,
                FundGuZhiDisplayRules.FormatOptional(item.RefNav, "0.####"),
                FundGuZhiDisplayRules.FormatOptional(item.EstimatedNav, "0.####"),
                FundGuZhiDisplayRules.FormatOptional(navChange, "0.####"),
                FormatPct(change),
                FundGuZhiDisplayRules.FormatOptional(actualNav, "0.####"),
                actual.RiseAvailable && !string.IsNullOrWhiteSpace(actual.RiseText) ? actual.RiseText : "---",
                FormatPct(actualChange),
                FundGuZhiDisplayRules.FormatDeviationPercent(deviation),
                setupDate,
                companyName,
                IsEstimatedRiseUp: change is null || change >= 0m,
                EstimatedChangePctSortKey: change,
                DeviationPctSortKey: deviation,
                BoardTabKey: boardTabKey,
                BoardThemeKey: boardThemeKey));
        }

        // This is a descending sort. Null changes are mapped to decimal.MinValue so they end up
        // last. List.Sort is not stable, so rows with equal changes may come out in any order.
        rows.Sort((a, b) =>
        {
            var sa = a.EstimatedChangePctSortKey ?? decimal.MinValue;
            var sb = b.EstimatedChangePctSortKey ?? decimal.MinValue;
            return sb.CompareTo(sa);
        });

        var statusText = rows.Count == 0
            ? FundGuZhiBoardPresenterCopyPresenter.SnapshotEmpty
            : FundGuZhiBoardPresenterCopyPresenter.FormatLoaded(rows.Count, snapshot.DataVer);
        var wireTabs = snapshot.CategoryTabs;
        // Service tabs become definitions whose fourth argument is false. With no tabs, null is
        // passed to the merge.
        IReadOnlyList<GuZhiBoardTabDefinition>? serviceTabSummaries =
            wireTabs is { Count: > 0 }
                ? wireTabs.Select(tab => new GuZhiBoardTabDefinition(
                    tab.Key,
                    tab.Label,
                    tab.Count,
                    false)).ToList()
                : null;
        var tabSummaries = GuZhiBoardTabPresenter.MergeTabCounts(
            null,
            serviceTabSummaries);

        return new FundGuZhiBoardSnapshot(
            header,
            statusText,
            snapshot.DataVer,
            snapshot.GuZhiDate,
            snapshot.GuZhiTime,
            rows,
            tabSummaries);
    }

    /// <summary>
    /// Uses up to three decimals in invariant culture, so 2.10 gives "2.1%" and null gives "---".
    /// </summary>
    private static string FormatPct(decimal? value) =>
        value is null ? "---" : value.Value.ToString("0.###", CultureInfo.InvariantCulture) + "%";

    private static string ResolveSetupDateText(
        FundCatalogProfile? profile,
        IReadOnlyDictionary<string, string> setupDateByCode,
        string fundCode)
    {
        // A profile date above the threshold wins. Failing that, non-blank text from the setup map
        // is used trimmed, and otherwise the result is "---".
        if (profile?.SetupDateYyyymmdd is { } number && number > 19_000_101)
        {
            return FormatLegacyDate(number);
        }

        if (setupDateByCode.TryGetValue(fundCode, out var text)
            && !string.IsNullOrWhiteSpace(text))
        {
            return text.Trim();
        }

        return "---";
    }

    private static string FormatLegacyDate(int yyyymmdd)
    {
        if (yyyymmdd < 19_000_101)
        {
            return "---";
        }

        var year = yyyymmdd / 10_000;
        var month = yyyymmdd / 100 % 100;
        var day = yyyymmdd % 100;
        return $"{year:D4}-{month:D2}-{day:D2}";
    }

    /// <summary>
    /// Returns the first non-blank value trimmed, or an empty string when every value is blank.
    /// </summary>
    private static string FirstNonEmpty(params string?[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value.Trim();
            }
        }

        return string.Empty;
    }
}
