/*
 * Turns an account session plus either legacy statistics or a snapshot read model into a formatted
 * AccountOverviewState for the overview screen. Build uses one source per call: when legacy stats
 * are passed they supply every figure; otherwise the snapshot and position list are used, and
 * fields the snapshot cannot provide show a dash placeholder. Headline money rows, current and
 * previous daily rows and period rows are built first. Three ring charts follow: top holdings by
 * market value, holdings grouped by invest type, and holdings plus cash grouped into risk buckets
 * with equity-range, coverage and concentration notes. All helpers are static and keep no state
 * between calls.
 */
using Mivarel.Application;
using Mivarel.Application.Accounts;
using System.Globalization;
using System.Linq;
using static Mivarel.Presentation.AccountOverviewCopyPresenter;
using static Mivarel.Presentation.AccountResidualTailCopyPresenter;
using static Mivarel.Presentation.AccountStatusCopyPresenter;

namespace Mivarel.Presentation;

/// <summary>
/// Has no instance fields, so one instance can serve any number of Build calls; the only outside
/// inputs are the arguments, the optional invest-type resolver and the current clock used as a date
/// fallback.
/// </summary>
public sealed class AccountOverviewPresenter
{
    /// <summary>
    /// Labels used only when no legacy period rows exist, so the period table still shows one
    /// placeholder row per label.
    /// </summary>
    private static readonly string[] PeriodLabels = AccountOverviewCopyPresenter.PeriodLabels;

    /// <summary>圆环扇区色；按真实数据条数动态循环取用，未超出 palette 长度时保持和原硬编码顺序一致（保证 parity）。</summary>
    private static readonly string[] AllocationColors =
    [
        "#FF3B42", "#0E89D8", "#00D66B", "#F5A623", "#9B59B6",
        "#1ABC9C", "#E67E22", "#3498DB", "#E74C3C", "#8B95A3"
    ];

    /// <summary>
    /// Fixed zh-CN culture so display dates are formatted and Chinese date text is parsed the same
    /// way whatever the thread culture is.
    /// </summary>
    private static readonly CultureInfo ZhCn = CultureInfo.GetCultureInfo("zh-CN");

    public AccountOverviewState Build(
        AccountSessionState session,
        AccountReadModel readModel,
        LegacyAccountOverviewStats? legacyStats = null,
        string? accountDisplayName = null,
        string? hintTextOverride = null,
        bool isRefreshInProgress = false,
        string? refreshStatusTextOverride = null,
        Func<string, string>? resolveInvestType = null)
    {
        // Only the session is required; a null readModel is tolerated and behaves like an empty
        // snapshot with no positions.
        ArgumentNullException.ThrowIfNull(session);

        // Shared placeholder for every value that the chosen source cannot supply.
        const string nullText = "---";
        var useLegacy = legacyStats is not null;

        var snapshot = readModel?.Snapshot;
        var positions = readModel?.Positions ?? [];

        // Name precedence is the explicit display name, then the legacy account name, then the
        // session user name, then DefaultAccountName when the user name is blank.
        var accountName = !string.IsNullOrWhiteSpace(accountDisplayName)
            ? accountDisplayName.Trim()
            : useLegacy
                ? legacyStats!.AccountName
                : string.IsNullOrWhiteSpace(session.UserName) ? DefaultAccountName : session.UserName.Trim();

        var totalAsset = useLegacy ? legacyStats!.TotalAsset : snapshot?.TotalAsset ?? 0m;
        var cashBalance = useLegacy ? legacyStats!.CashBalance : snapshot?.AvailableCash ?? 0m;
        var totalProfit = useLegacy ? legacyStats!.TotalProfit : snapshot?.TotalProfit ?? 0m;
        // On the snapshot path, a non-empty position list wins over the snapshot totals; without
        // positions the market value is derived, e.g. total asset 10000 and cash 3000 give 7000,
        // and a negative result is clamped to 0.
        var marketValue = useLegacy
            ? legacyStats!.FundMarketValue
            : positions.Count > 0 ? positions.Sum(x => x.MarketValue) : Math.Max(0m, totalAsset - cashBalance);
        var displayCash = Math.Max(0m, cashBalance);
        // The displayed total is rebuilt from clamped parts instead of taken from totalAsset, e.g.
        // cash -200 and market value 5000 show 5000, so an overdrawn cash balance never lowers the
        // headline.
        var displayTotalAsset = displayCash + Math.Max(0m, marketValue);

        // Cost, dividend and redemption totals exist only in legacy stats; on the snapshot path
        // they stay 0 and their rows show the placeholder.
        var totalCost = useLegacy ? legacyStats!.TotalCost : 0m;
        var totalDividend = useLegacy ? legacyStats!.TotalDividend : 0m;
        var totalRedeem = useLegacy ? legacyStats!.TotalRedeem : 0m;
        // A snapshot counts as data if it carries a version string, any non-zero total, or at
        // least one position; an all-zero snapshot with no version is treated like no snapshot, so
        // money rows show the placeholder.
        var hasData = useLegacy || (snapshot is not null
                                    && (!string.IsNullOrWhiteSpace(snapshot.SnapshotVersion)
                                        || totalAsset != 0m || cashBalance != 0m || totalProfit != 0m
                                        || positions.Count > 0));

        var hintText = string.IsNullOrWhiteSpace(hintTextOverride) ? string.Empty : hintTextOverride.Trim();

        // Precedence: a non-blank override, then the in-progress text, then the legacy stat date,
        // then the snapshot UpdatedAt when data exists, and finally the never-refreshed text.
        var refreshStatusText = string.IsNullOrWhiteSpace(refreshStatusTextOverride)
            ? isRefreshInProgress
                ? RefreshInProgress
                : useLegacy
                    ? FormatRecentRefreshLocalStats(FormatLegacyDate(legacyStats!.StatDate))
                    : hasData && snapshot is not null && !string.IsNullOrWhiteSpace(snapshot.UpdatedAt)
                        ? FormatRecentRefreshAt(snapshot.UpdatedAt)
                        : RefreshNever
            : refreshStatusTextOverride.Trim();

        string statusText;
        // A legacy StatDate of 0 or below is not used here and falls through to the snapshot
        // check, which then needs data and a parsable UpdatedAt, else today's date is shown.
        if (useLegacy && legacyStats!.StatDate > 0)
        {
            statusText = FormatLegacyDate(legacyStats.StatDate);
        }
        else if (hasData && snapshot is not null && TryFormatSnapshotDate(snapshot.UpdatedAt, out var snapshotDate))
        {
            statusText = snapshotDate;
        }
        else
        {
            statusText = FormatDisplayDate(DateTime.Now);
        }

        // The tone of cash, cost and redemption is always neutral; totals and profit are coloured
        // by sign only when hasData is true.
        var overviewRows = new List<AccountOverviewMetricRow>
        {
            Row(TotalAsset, hasData ? FormatMoney(displayTotalAsset) : nullText, ToneBySigned(displayTotalAsset, hasData)),
            Row(FundMarketValue, hasData ? FormatMoney(marketValue) : nullText, ToneBySigned(marketValue, hasData)),
            Row(CashBalance, hasData ? FormatMoney(displayCash) : nullText, AccountOverviewValueTone.Neutral),
            Row(TotalCost, useLegacy ? FormatMoney(totalCost) : nullText, AccountOverviewValueTone.Neutral),
            Row(TotalDividend, useLegacy ? FormatMoney(totalDividend) : nullText,
                useLegacy ? ToneBySigned(totalDividend, true) : AccountOverviewValueTone.Neutral),
            Row(TotalRedeem, useLegacy ? FormatMoney(totalRedeem) : nullText, AccountOverviewValueTone.Neutral),
            Row(TotalProfit, hasData ? FormatMoney(totalProfit) : nullText, ToneBySigned(totalProfit, hasData)),
            Row(TotalProfitRate,
                useLegacy && legacyStats!.TotalProfitRatePercent.HasValue
                    ? FormatPercent(legacyStats.TotalProfitRatePercent.Value)
                    : nullText,
                useLegacy && legacyStats!.TotalProfitRatePercent.HasValue
                    ? ToneBySigned(legacyStats.TotalProfitRatePercent.Value, true)
                    : AccountOverviewValueTone.Neutral)
        };

        // Daily comparison figures come only from legacy stats, so on the snapshot path the
        // day-profit and rate rows are placeholders.
        var dailyCmp = useLegacy ? legacyStats!.DailyCmp : null;
        var todayOverviewRows = new List<AccountOverviewMetricRow>
        {
            Row(CurrentDate,
                useLegacy && legacyStats!.StatDate > 0
                    ? FormatLegacyDate(legacyStats.StatDate)
                    : hasData && !string.IsNullOrEmpty(snapshot?.UpdatedAt)
                        ? snapshot!.UpdatedAt
                        : nullText,
                AccountOverviewValueTone.Neutral),
            Row(CurrentAsset, hasData ? FormatMoney(displayTotalAsset) : nullText, ToneBySigned(displayTotalAsset, hasData)),
            Row(CurrentMarketValue, hasData ? FormatMoney(marketValue) : nullText, ToneBySigned(marketValue, hasData)),
            Row(DayProfit,
                dailyCmp is null ? nullText : FormatMoney(dailyCmp.ProfitDelta),
                dailyCmp is null ? AccountOverviewValueTone.Neutral : ToneBySigned(dailyCmp.ProfitDelta, true)),
            Row(ProfitOverAsset,
                FormatOptionalPercent(PickAssetOrMarketRate(dailyCmp, preferAssetReturnPercent: false), nullText),
                PickAssetOrMarketRate(dailyCmp, preferAssetReturnPercent: false) is { } todayRate
                    ? ToneBySigned(todayRate, true)
                    : AccountOverviewValueTone.Neutral),
            Row(ProfitOverMarket,
                dailyCmp?.ProfitOverMarketPercent is { } m ? FormatPercent(m) : nullText,
                dailyCmp?.ProfitOverMarketPercent is { } mV
                    ? ToneBySigned(mV, true)
                    : AccountOverviewValueTone.Neutral)
        };

        // The previous-day block is legacy-only; its asset value is rebuilt as clamped cash plus
        // clamped market value, matching how the current total is built.
        var previousPoint = useLegacy ? legacyStats!.PreviousPoint : null;
        var previousMarketValue = previousPoint is null ? 0m : Math.Max(0m, previousPoint.FundMarketValue);
        var previousAssetValue = previousPoint is null
            ? 0m
            : Math.Max(0m, previousPoint.CashBalance) + previousMarketValue;
        var previousOverviewRows = new List<AccountOverviewMetricRow>
        {
            Row(PreviousDate,
                previousPoint is not null && previousPoint.StatDate > 0
                    ? FormatLegacyDate(previousPoint.StatDate)
                    : nullText,
                AccountOverviewValueTone.Neutral),
            Row(PreviousAsset, previousPoint is null ? nullText : FormatMoney(previousAssetValue), AccountOverviewValueTone.Neutral),
            Row(PreviousMarketValue,
                previousPoint is null ? nullText : FormatMoney(previousMarketValue),
                AccountOverviewValueTone.Neutral),
            Row(PreviousProfit,
                previousPoint is null ? nullText : FormatMoney(previousPoint.TotalProfit),
                previousPoint is null ? AccountOverviewValueTone.Neutral : ToneBySigned(previousPoint.TotalProfit, true))
        };

        var increaseValueRows = new List<AccountOverviewPeriodRow>();
        // Legacy rows are used in their own order and with their own labels, so the count may
        // differ from PeriodLabels; an empty or null list falls back to the placeholders.
        if (useLegacy && legacyStats!.PeriodRows is { Count: > 0 } periodLines)
        {
            foreach (var line in periodLines)
            {
                // A period without comparison data keeps its label but shows placeholders for
                // amount and rate.
                if (line.Cmp is null)
                {
                    increaseValueRows.Add(new AccountOverviewPeriodRow(line.Label, nullText, nullText,
                        AccountOverviewValueTone.Neutral));
                    continue;
                }

                // Periods prefer AssetReturnPercent, unlike the daily row, which prefers
                // ProfitOverAssetPercent; both fall back to ProfitOverMarketPercent.
                var periodRate = PickAssetOrMarketRate(line.Cmp, preferAssetReturnPercent: true);
                // The tone follows the profit amount, not the rate, so a positive delta is shown
                // as up even if the chosen rate is missing.
                increaseValueRows.Add(new AccountOverviewPeriodRow(
                    line.Label,
                    FormatMoney(line.Cmp.ProfitDelta),
                    periodRate is { } pr ? FormatPercent(pr) : nullText,
                    ToneBySigned(line.Cmp.ProfitDelta, true)));
            }
        }
        else
        {
            increaseValueRows.AddRange(PeriodLabels.Select(label => new AccountOverviewPeriodRow(
                label, nullText, nullText, AccountOverviewValueTone.Neutral)));
        }

        // Seven largest holdings get their own slice; with the ten-colour palette these use the
        // first seven colours and the remainder slice uses the last.
        var overviewAllocations = useLegacy
            ? BuildConcentrationFromLegacy(legacyStats!.Holdings, 7)
            : BuildConcentrationFromPositions(positions, 7);
        var typeAllocation = useLegacy
            ? BuildTypeAllocationFromLegacy(legacyStats!.Holdings, resolveInvestType)
            : BuildTypeAllocationFromPositions(positions, resolveInvestType);
        var configAllocation = useLegacy
            ? BuildConfigAllocationFromLegacy(legacyStats!, displayCash, resolveInvestType)
            : BuildConfigAllocationFromPositions(positions, displayCash, resolveInvestType);

        // Hero texts repeat the current-asset, day-profit and over-asset-rate values from the
        // daily rows so both places always agree.
        var todayAmountText = hasData ? FormatMoney(displayTotalAsset) : nullText;
        var todayProfitText = dailyCmp is null ? nullText : FormatMoney(dailyCmp.ProfitDelta);
        var todayRateText = FormatOptionalPercent(PickAssetOrMarketRate(dailyCmp, preferAssetReturnPercent: false), nullText);
        var todayTone = dailyCmp is null
            ? AccountOverviewValueTone.Neutral
            : ToneBySigned(dailyCmp.ProfitDelta, true);

        return new AccountOverviewState(
            accountNameText: accountName,
            statDateText: statusText,
            hintText: hintText,
            isRefreshInProgress: isRefreshInProgress,
            refreshStatusText: refreshStatusText,
            heroTotalAssetText: todayAmountText,
            heroDayProfitText: todayProfitText,
            heroDayRateText: todayRateText,
            heroDayTone: todayTone,
            assetRows: overviewRows,
            dailyCurrentRows: todayOverviewRows,
            dailyPreviousRows: previousOverviewRows,
            periodRows: increaseValueRows,
            allocationSlices: overviewAllocations,
            typeAllocationSlices: typeAllocation,
            configAllocationSlices: configAllocation.Slices,
            equityRangeText: configAllocation.EquityRangeText,
            coverageHintText: configAllocation.CoverageHintText,
            concentrationNoteText: configAllocation.ConcentrationNoteText);
    }

    /// <summary>
    /// 账户概览「持仓占比」：按持仓市值倒序取前 <paramref name="topTake"/> 项，其余合并为「其他」。
    /// </summary>
    private static IReadOnlyList<AccountOverviewAllocationSlice> BuildConcentrationFromLegacy(
        IReadOnlyList<LegacyAccountHoldingSlice> holdings,
        int topTake)
    {
        // Empty input, or input whose holdings all have a market value of zero or below, yields no
        // slices at all rather than a single zero slice.
        if (holdings.Count == 0)
        {
            return Array.Empty<AccountOverviewAllocationSlice>();
        }

        // Non-positive holdings are dropped before ranking and before the total is taken, so they
        // neither get a slice nor shrink other fractions; OrderByDescending is stable, so equal
        // values keep input order.
        var ranked = holdings
            .Where(x => x.MarketValue > 0m)
            .OrderByDescending(x => x.MarketValue)
            .ToList();

        var pie = ranked.Sum(x => x.MarketValue);
        if (pie <= 0m)
        {
            return Array.Empty<AccountOverviewAllocationSlice>();
        }

        var slices = new List<AccountOverviewAllocationSlice>();
        var sumTop = 0m;
        // With fewer qualifying holdings than topTake, every holding gets a slice and no remainder
        // is added.
        var take = Math.Min(topTake, ranked.Count);

        for (var i = 0; i < take; i++)
        {
            var row = ranked[i];
            sumTop += row.MarketValue;
            // Fractions are computed in decimal and only then converted to double; the label keeps
            // one decimal, e.g. 1234 of 5000 gives 0.2468 and "24.7%" (decimal separator per
            // current culture).
            double fr = (double)(row.MarketValue / pie);
            slices.Add(new AccountOverviewAllocationSlice(
                row.FundName,
                $"{fr * 100d:0.0}%",
                fr,
                AllocationColors[i % AllocationColors.Length]));
        }

        // Example: nine positive holdings with topTake 7 produce seven named slices plus one
        // AllocationOther slice holding the sum of the last two.
        var other = pie - sumTop;
        if (other > 0m && ranked.Count > take)
        {
            double fr = (double)(other / pie);
            slices.Add(new AccountOverviewAllocationSlice(AllocationOther,
                $"{fr * 100d:0.0}%", fr, AllocationColors[^1]));
        }

        return slices;
    }

    /// <summary>
    /// 接入化持仓集中度：按 MarketValue 倒序取 TOP<paramref name="topTake"/>，剩余合并为「其他」兜底。
    /// </summary>
    private static IReadOnlyList<AccountOverviewAllocationSlice> BuildConcentrationFromPositions(
        IReadOnlyList<AccountPositionItem> positions,
        int topTake)
    {
        // Same ranking as the legacy version, applied to snapshot positions.
        if (positions.Count == 0)
        {
            return Array.Empty<AccountOverviewAllocationSlice>();
        }

        var ranked = positions
            .Where(x => x.MarketValue > 0m)
            .OrderByDescending(x => x.MarketValue)
            .ToList();

        var pie = ranked.Sum(x => x.MarketValue);
        if (pie <= 0m)
        {
            return Array.Empty<AccountOverviewAllocationSlice>();
        }

        var slices = new List<AccountOverviewAllocationSlice>();
        var sumTop = 0m;
        var take = Math.Min(topTake, ranked.Count);

        for (var i = 0; i < take; i++)
        {
            var row = ranked[i];
            sumTop += row.MarketValue;
            double fr = (double)(row.MarketValue / pie);
            // A position with a blank fund name is labelled by its fund code; names are trimmed.
            var displayName = string.IsNullOrWhiteSpace(row.FundName) ? row.FundCode : row.FundName.Trim();
            slices.Add(new AccountOverviewAllocationSlice(
                displayName,
                $"{fr * 100d:0.0}%",
                fr,
                AllocationColors[i % AllocationColors.Length]));
        }

        var other = pie - sumTop;
        // The remainder slice is added only when some positions were cut off by the topTake limit.
        if (other > 0m && ranked.Count > take)
        {
            double fr = (double)(other / pie);
            slices.Add(new AccountOverviewAllocationSlice(AllocationOther,
                $"{fr * 100d:0.0}%", fr, AllocationColors[^1]));
        }

        return slices;
    }

    /// <summary>
    /// Carries the risk-bucket slices together with the three note texts so both sources can return
    /// them in one value.
    /// </summary>
    private readonly record struct ConfigAllocationBuildResult(
        IReadOnlyList<AccountOverviewAllocationSlice> Slices,
        string EquityRangeText,
        string CoverageHintText,
        string ConcentrationNoteText);

    private static ConfigAllocationBuildResult BuildConfigAllocationFromLegacy(
        LegacyAccountOverviewStats stats,
        decimal displayCash,
        Func<string, string>? resolveInvestType)
    {
        // One profile per fund code, matched case-insensitively; the first positive holding for a
        // code decides it and later duplicates are skipped.
        var profiles = new Dictionary<string, AccountRiskProfile>(StringComparer.OrdinalIgnoreCase);
        foreach (var h in stats.Holdings)
        {
            if (h.MarketValue <= 0m || profiles.ContainsKey(h.FundCode))
            {
                continue;
            }

            // Legacy holdings carry no type data of their own, so the resolver result is passed as
            // both classifier arguments; without a resolver both are null.
            var investType = resolveInvestType?.Invoke(h.FundCode);
            profiles[h.FundCode] = AccountRiskClassifier.Classify(investType, investType);
        }

        // All holdings are passed on, including non-positive ones; the core skips them itself.
        return BuildConfigAllocationCore(
            stats.Holdings.Select(h => (FundCode: h.FundCode, FundName: h.FundName, MarketValue: h.MarketValue)),
            profiles,
            displayCash);
    }

    private static ConfigAllocationBuildResult BuildConfigAllocationFromPositions(
        IReadOnlyList<AccountPositionItem> positions,
        decimal displayCash,
        Func<string, string>? resolveInvestType)
    {
        // Non-positive positions are dropped here before reaching the core, and codes are matched
        // case-insensitively when profiles are built.
        var profiles = new Dictionary<string, AccountRiskProfile>(StringComparer.OrdinalIgnoreCase);
        var holdings = new List<(string FundCode, string FundName, decimal MarketValue)>();
        foreach (var p in positions)
        {
            if (p.MarketValue <= 0m)
            {
                continue;
            }

            holdings.Add((p.FundCode, p.FundName, p.MarketValue));
            if (!profiles.ContainsKey(p.FundCode))
            {
                var investType = resolveInvestType?.Invoke(p.FundCode);
                // A non-blank resolver result overrides the position's own InvestType; the invest
                // style always comes from the position.
                var effective = !string.IsNullOrWhiteSpace(investType) ? investType : p.InvestType;
                profiles[p.FundCode] = AccountRiskClassifier.Classify(effective, p.InvestStyle);
            }
        }

        return BuildConfigAllocationCore(holdings, profiles, displayCash);
    }

    /// <summary>
    /// 「资金类型」圆环：按 <c>typeName(仅类型)</c> 维度聚合持仓市值。
    /// 数据来源优先顺序：注入的 <paramref name="resolveInvestType"/> 投影 → snapshot 内已带的
    /// <c>InvestType</c>（仅持仓侧有）→ <c>未知</c> 桶。
    /// 颜色与「全产品」圆环共用 <c>AllocationColors</c> 调色板，保证一屏内视觉一致。
    /// </summary>
    private static IReadOnlyList<AccountOverviewAllocationSlice> BuildTypeAllocationFromLegacy(
        IReadOnlyList<LegacyAccountHoldingSlice> holdings,
        Func<string, string>? resolveInvestType)
    {
        // Legacy holdings have no type of their own, so anything the resolver cannot name goes to
        // the unknown bucket.
        if (holdings.Count == 0)
        {
            return Array.Empty<AccountOverviewAllocationSlice>();
        }

        var byType = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        foreach (var h in holdings)
        {
            if (h.MarketValue <= 0m)
            {
                continue;
            }

            var key = ResolveTypeName(h.FundCode, resolveInvestType, fallback: null);
            // Market values of all holdings sharing a type name are summed; type names are
            // compared case-insensitively.
            byType[key] = byType.TryGetValue(key, out var existing) ? existing + h.MarketValue : h.MarketValue;
        }

        return BuildTypeSlices(byType);
    }

    private static IReadOnlyList<AccountOverviewAllocationSlice> BuildTypeAllocationFromPositions(
        IReadOnlyList<AccountPositionItem> positions,
        Func<string, string>? resolveInvestType)
    {
        if (positions.Count == 0)
        {
            return Array.Empty<AccountOverviewAllocationSlice>();
        }

        var byType = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        foreach (var p in positions)
        {
            if (p.MarketValue <= 0m)
            {
                continue;
            }

            // Positions pass their own InvestType as the fallback when the resolver returns
            // nothing.
            var key = ResolveTypeName(p.FundCode, resolveInvestType, p.InvestType);
            byType[key] = byType.TryGetValue(key, out var existing) ? existing + p.MarketValue : p.MarketValue;
        }

        return BuildTypeSlices(byType);
    }

    /// <summary>
    /// Returns the trimmed resolver result, else the trimmed fallback, else InvestTypeUnknown, so
    /// the result is never blank.
    /// </summary>
    private static string ResolveTypeName(string fundCode, Func<string, string>? resolveInvestType, string? fallback)
    {
        var projected = resolveInvestType?.Invoke(fundCode);
        if (!string.IsNullOrWhiteSpace(projected))
        {
            return projected.Trim();
        }

        if (!string.IsNullOrWhiteSpace(fallback))
        {
            return fallback.Trim();
        }

        return InvestTypeUnknown;
    }

    /// <summary>
    /// Unlike the top-holdings chart there is no cap: every type gets a slice, and with more than
    /// ten types the palette colours repeat.
    /// </summary>
    private static IReadOnlyList<AccountOverviewAllocationSlice> BuildTypeSlices(Dictionary<string, decimal> byType)
    {
        var total = byType.Values.Sum();
        if (total <= 0m)
        {
            return Array.Empty<AccountOverviewAllocationSlice>();
        }

        // Types are ordered by total value, largest first, so the biggest type always gets the
        // first palette colour.
        var ordered = byType.OrderByDescending(x => x.Value).ToList();
        var slices = new List<AccountOverviewAllocationSlice>(ordered.Count);
        for (var i = 0; i < ordered.Count; i++)
        {
            var (name, value) = ordered[i];
            var fraction = (double)(value / total);
            slices.Add(new AccountOverviewAllocationSlice(
                name,
                $"{fraction * 100d:0.0}%",
                fraction,
                AllocationColors[i % AllocationColors.Length]));
        }

        return slices;
    }

    private static ConfigAllocationBuildResult BuildConfigAllocationCore(
        IEnumerable<(string FundCode, string FundName, decimal MarketValue)> holdings,
        IReadOnlyDictionary<string, AccountRiskProfile> profiles,
        decimal displayCash)
    {
        // Fixed display order of the risk buckets; slices come out in this order, not by size, and
        // empty buckets are skipped.
        var displayOrder = new[]
        {
            ConfigEquity, ConfigHybrid, ConfigFixedCash, ConfigQdii, ConfigReits, ConfigCommodity,
            ConfigOther, ConfigUnknown
        };
        // Every label is pre-seeded with 0 so the later += on any label from
        // MapRiskBucketToDisplayLabel cannot miss a key.
        var byBucket = displayOrder.ToDictionary(x => x, _ => 0m, StringComparer.Ordinal);
        var holdingSum = 0m;
        var sumMid = 0m;
        var sumLow = 0m;
        var sumHigh = 0m;
        var sumClassifiedHoldings = 0m;
        var holdingRankByName = new List<(string Name, decimal MarketValue)>();

        // Only the fund code and market value are read; each entry is tallied on its own, so
        // repeated codes add up in buckets but stay separate in the concentration ranking.
        foreach (var (fundCode, _, marketValue) in holdings)
        {
            var amt = Math.Max(0m, marketValue);
            if (amt <= 0m)
            {
                continue;
            }

            holdingSum += amt;
            holdingRankByName.Add((fundCode, amt));
            // A code with no profile is treated as Unknown with an equity ratio range of 0 to 1,
            // which maps to the ConfigUnknown label.
            var profile = profiles.TryGetValue(fundCode, out var p)
                ? p
                : new AccountRiskProfile(AccountRiskBucket.Unknown, 0m, 1m, "missing-profile");
            // Only classified holdings add to the coverage sum and to the two equity sums, which
            // weight each amount by the profile's minimum and maximum equity ratio.
            if (profile.IsClassified)
            {
                sumClassifiedHoldings += amt;
                sumMid += amt * profile.EquityMinRatio;
                sumLow += amt * profile.EquityMaxRatio;
            }

            var label = MapRiskBucketToDisplayLabel(profile.Bucket);
            byBucket[label] += amt;
        }

        var displayC = Math.Max(0m, displayCash);
        // Cash is counted in the fixed-income and cash bucket and in the denominator, but not in
        // holdingSum, so coverage and concentration refer to holdings only.
        if (displayC > 0m)
        {
            byBucket[ConfigFixedCash] += displayC;
        }

        var totalDenominator = holdingSum + displayC;
        // No positive holdings and no cash returns empty slices and empty notes, avoiding a
        // division by zero below.
        if (totalDenominator <= 0m)
        {
            return new ConfigAllocationBuildResult(Array.Empty<AccountOverviewAllocationSlice>(), string.Empty, string.Empty,
                string.Empty);
        }

        var slices = new List<AccountOverviewAllocationSlice>();
        var colorIndex = 0;
        foreach (var label in displayOrder)
        {
            var value = byBucket[label];
            if (value <= 0m)
            {
                continue;
            }

            double fr = (double)(value / totalDenominator);
            // The unknown bucket always takes the last palette colour; other buckets cycle over
            // the remaining nine colours, and the index advances only for buckets that produced a
            // slice.
            var color = label == ConfigUnknown
                ? AllocationColors[^1]
                : AllocationColors[colorIndex++ % Math.Max(1, AllocationColors.Length - 1)];
            slices.Add(new AccountOverviewAllocationSlice(
                label,
                $"{fr * 100d:0.0}%",
                fr,
                color));
        }

        // Coverage is the classified share of holding value; with no holdings it is taken as 100
        // so the hint stays hidden. Example: 8500 classified of 10000 gives 85, below 90, so
        // CoverageHint is shown.
        var coveragePercent = holdingSum > 0m ? sumClassifiedHoldings * 100m / holdingSum : 100m;
        var coverageHintText = coveragePercent < 90m ? CoverageHint : string.Empty;

        // Both equity figures are divided by holdings plus cash. Example: 6000 in a fund with
        // ratios 0.8 to 0.95 and 4000 cash give 48 and 57.
        var midNum = sumMid * 100m / totalDenominator;
        var lowNum = sumLow * 100m / totalDenominator;
        var equityRangeText = slices.Count == 0 ? string.Empty : FormatEquityRange(midNum, lowNum);

        var concentrationNoteText = string.Empty;
        if (holdingRankByName.Count > 0 && holdingSum > 0m)
        {
            // Top-one and top-three shares of holding value, cash excluded. Example: 5000, 3000,
            // 1000 and 1000 give 50 and 90; with fewer than three entries Take(3) just sums what
            // exists.
            var ranked = holdingRankByName.OrderByDescending(x => x.MarketValue).ToList();
            var topPercent = ranked[0].MarketValue * 100m / holdingSum;
            var topThreeSum = ranked.Take(3).Sum(x => x.MarketValue);
            var topThreePercent = topThreeSum * 100m / holdingSum;
            concentrationNoteText = FormatConcentrationTopNote(topPercent, topThreePercent);
        }

        return new ConfigAllocationBuildResult(slices, equityRangeText, coverageHintText, concentrationNoteText);
    }

    private static string MapRiskBucketToDisplayLabel(AccountRiskBucket bucket)
    {
        // Bond, bond-plus, money-like and fund-of-funds profiles all share the fixed-income and
        // cash slice; any bucket not listed, including Unknown, goes to ConfigUnknown.
        return bucket switch
        {
            AccountRiskBucket.Equity => ConfigEquity,
            AccountRiskBucket.Mixed => ConfigHybrid,
            AccountRiskBucket.BondLike or AccountRiskBucket.BondPlus or AccountRiskBucket.MoneyLike or AccountRiskBucket.FundOfFunds => ConfigFixedCash,
            AccountRiskBucket.QDII => ConfigQdii,
            AccountRiskBucket.REITs => ConfigReits,
            AccountRiskBucket.Commodity => ConfigCommodity,
            AccountRiskBucket.Other => ConfigOther,
            _ => ConfigUnknown
        };
    }

    private static AccountOverviewMetricRow Row(string label, string value, AccountOverviewValueTone tone)
    {
        return new AccountOverviewMetricRow(label, value, tone);
    }

    /// <summary>金额格式化单一来源见 <see cref="AccountNumberFormat.Money"/>；组件层不得再本地 <c>ToString("N2")</c>。</summary>
    private static string FormatMoney(decimal value) => AccountNumberFormat.Money(value);

    private static string FormatPercent(decimal value) => AccountNumberFormat.Percent(value);

    /// <summary>
    /// Returns null only when no comparison exists; otherwise the preferred percent, falling back
    /// to ProfitOverMarketPercent, which may itself be null.
    /// </summary>
    private static decimal? PickAssetOrMarketRate(LegacyAccountPeriodCmp? cmp, bool preferAssetReturnPercent)
    {
        if (cmp is null)
        {
            return null;
        }

        return preferAssetReturnPercent
            ? cmp.AssetReturnPercent ?? cmp.ProfitOverMarketPercent
            : cmp.ProfitOverAssetPercent ?? cmp.ProfitOverMarketPercent;
    }

    /// <summary>
    /// Keeps the null check and the placeholder choice together for optional rates.
    /// </summary>
    private static string FormatOptionalPercent(decimal? value, string nullText) =>
        value.HasValue ? FormatPercent(value.Value) : nullText;

    private static string FormatDisplayDate(DateTime date) => date.ToString(DisplayDateFormat, ZhCn);

    /// <summary>
    /// Values below 19000101, including 0, show today's date instead. Others are split by digits,
    /// e.g. /10000 for the year, /100 % 100 for the month and % 100 for the day.
    /// </summary>
    private static string FormatLegacyDate(int yyyymmdd)
    {
        if (yyyymmdd < 19000101)
        {
            return FormatDisplayDate(DateTime.Now);
        }

        var year = yyyymmdd / 10000;
        var month = yyyymmdd / 100 % 100;
        var day = yyyymmdd % 100;
        // An impossible month or day makes the DateTime constructor throw, and the raw number is
        // shown as it is instead of a formatted date.
        try
        {
            return FormatDisplayDate(new DateTime(year, month, day));
        }
        catch
        {
            return yyyymmdd.ToString(CultureInfo.InvariantCulture);
        }
    }

    private static bool TryFormatSnapshotDate(string updatedAt, out string formatted)
    {
        formatted = string.Empty;
        if (string.IsNullOrWhiteSpace(updatedAt))
        {
            return false;
        }

        var raw = updatedAt.Trim();
        // Text holding the year and day characters is handled as a Chinese date first; if it also
        // has the weekday marker it is already in display form and is kept unchanged.
        if (raw.Contains('年', StringComparison.Ordinal) && raw.Contains('日', StringComparison.Ordinal))
        {
            if (raw.Contains(WeekdayMarker, StringComparison.Ordinal))
            {
                formatted = raw;
                return true;
            }

            if (DateTime.TryParseExact(
                    raw,
                    [ParseDateFormatFull, ParseDateFormatShort],
                    ZhCn,
                    DateTimeStyles.None,
                    out var zhDate))
            {
                formatted = FormatDisplayDate(zhDate);
                return true;
            }
        }

        // Invariant parsing is tried before zh-CN parsing; only the date part is kept, so any time
        // of day is dropped from the header.
        if (DateTime.TryParse(raw, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var parsed) ||
            DateTime.TryParse(raw, ZhCn, DateTimeStyles.AssumeLocal, out parsed))
        {
            formatted = FormatDisplayDate(parsed.Date);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Passing hasData false forces neutral whatever the sign; zero is also neutral.
    /// </summary>
    private static AccountOverviewValueTone ToneBySigned(decimal value, bool hasData)
    {
        if (!hasData)
        {
            return AccountOverviewValueTone.Neutral;
        }

        if (value > 0m)
        {
            return AccountOverviewValueTone.Up;
        }

        if (value < 0m)
        {
            return AccountOverviewValueTone.Down;
        }

        return AccountOverviewValueTone.Neutral;
    }
}
