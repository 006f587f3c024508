/*
 * Builds the comparison-column payloads for one as-of batch of fund items. For each item with a
 * code, it can resolve a local history file through the shard router and compute period returns
 * from it. It also computes day metrics and derives a period return from each API anchor. Each
 * anchor result takes the place of the local value when present. All of this goes into one seed
 * per fund, and NavBoardCompareRankBuilder.BuildPayloads turns the seeds into the dictionary.
 * Every call shares the single static 64-shard router unless a caller passes its own.
 */
using System.Linq;
using Mivarel.Application;
using Mivarel.Application.AppNode;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 净值历史：按日整表查询后，在 UI 入口用 <c>dat_nav_hist</c> / <c>dat_money_hist</c> 补本地比较列并再排序（不走 Net projection）。
/// </summary>
public static class BoardHistoryAsOfCompareEnricher
{
    /// <summary>与 <see cref="AppNodeLocalNavCodeService"/> 的 <c>ShardRouter</c> 一致：64 shard，须与入库时一致。</summary>
    private static readonly Fnv1aNavShardRouter ShardRouter = new(64);

    /// <summary>默认 shard 路由器（64 shard，与入库一致）；供无 <see cref="NavStateMachine"/> 换壳点复用。</summary>
    public static INavShardRouter DefaultShardRouter => ShardRouter;

    /// <summary>
    /// Convenience overload that routes with the static 64-shard router.
    /// </summary>
    public static Dictionary<string, BoardCompareApplyPayload> BuildPayloads(
        FundBoardNavAsOfBatch batch,
        string historyRoot,
        bool isMoney)
        => BuildPayloads(batch, historyRoot, ShardRouter, isMoney);

    /// <param name="shardRouter">须与入库 <c>dat_nav_hist</c> / <c>dat_money_hist</c> 的 manifest 一致。</param>
    public static Dictionary<string, BoardCompareApplyPayload> BuildPayloads(
        FundBoardNavAsOfBatch batch,
        string historyRoot,
        INavShardRouter shardRouter,
        bool isMoney)
    {
        // historyRoot is not checked here: null or blank only turns off the local history lookup.
        ArgumentNullException.ThrowIfNull(batch);
        ArgumentNullException.ThrowIfNull(shardRouter);

        // An empty batch returns an empty case-insensitive dictionary without calling the rank
        // builder.
        if (batch.Items.Count == 0)
        {
            return new Dictionary<string, BoardCompareApplyPayload>(StringComparer.OrdinalIgnoreCase);
        }

        bool tryHist = !string.IsNullOrWhiteSpace(historyRoot);

        // ParseYmd keeps the first eight digits of the date text, so "2024-07-21T10:00" gives
        // 20240721.
        int asOfYmd = ParseYmd(batch.Date);
        // A blank or unparsable batch date yields 0, which fails this check, so no payloads are
        // built even when items exist.
        if (asOfYmd < 19000101)
        {
            return new Dictionary<string, BoardCompareApplyPayload>(StringComparer.OrdinalIgnoreCase);
        }

        var seeds = new List<NavBoardCompareRankBuilder.HistoryAsOfCompareSeed>(batch.Items.Count);
        foreach (var item in batch.Items)
        {
            // Items with a blank code produce no seed, so the seed count can be lower than
            // batch.Items.Count.
            if (string.IsNullOrWhiteSpace(item.FundCode))
            {
                continue;
            }

            var fundCode = item.FundCode.Trim();
            NavHistPeriodReturns? period = null;
            // Without a history root, period stays null and every period column can only come from
            // the API anchors.
            if (tryHist)
            {
                // The router must map the code to the same shard it was stored under, or the
                // resolved path points at the wrong file.
                var resolved = isMoney
                    ? NavHistAsOfLookup.ResolveMoneyHistPath(historyRoot, shardRouter, fundCode)
                    : NavHistAsOfLookup.ResolveNavHistPath(historyRoot, shardRouter, fundCode);

                period = isMoney
                    ? NavHistAsOfLookup.TryComputeMoneyPeriodReturnsForItem(resolved, asOfYmd, item)
                    : NavHistAsOfLookup.TryComputeNavPeriodReturnsForItem(resolved, asOfYmd, item);
            }

            // Day metrics come only from the item's own current and previous values, never from
            // local history.
            BuildDayMetrics(item, isMoney, out var apiDayPct, out var apiDayVal, out var apiDaySortable, out var apiMoneyDay, out var apiMoneySort);

            // A PrevDate that is missing or parses below 19000101 becomes null.
            var prevYmd = ParseOptionalYmd(item.PrevDate);
            // A blank invest type falls back to the money type label for money boards, otherwise
            // to the unclassified label.
            var investType = string.IsNullOrWhiteSpace(item.InvestType)
                ? (isMoney ? FundDetailPeerFundsCopyPresenter.MoneyType : NavBoardCopyPresenter.Unclassified)
                : item.InvestType.Trim();

            // 详情页 API 同批次区间锚点：asOf 上报 f2/f3/f8 与「截至参考日」列一致（入库冷启动逐日比较仍以本地 hist 为准）。
            decimal? w = TryPeriodReturnFromApiAnchor(item, isMoney, item.WeekDate, item.WeekF2, item.WeekF3, item.WeekF8) ?? period?.Week;
            decimal? m = TryPeriodReturnFromApiAnchor(item, isMoney, item.MonthDate, item.MonthF2, item.MonthF3, item.MonthF8) ?? period?.Month;
            // From here on the anchor-object overload is used, which unpacks Date, F2, F3 and F8.
            // If both the anchor and the local value are null, the column stays null.
            decimal? q = TryPeriodReturnFromApiAnchor(item, isMoney, item.Quarter) ?? period?.Quarter;
            decimal? hy = TryPeriodReturnFromApiAnchor(item, isMoney, item.HalfYear) ?? period?.HalfYear;
            decimal? y = TryPeriodReturnFromApiAnchor(item, isMoney, item.Year) ?? period?.Year;
            decimal? ty = TryPeriodReturnFromApiAnchor(item, isMoney, item.ThisYear) ?? period?.ThisYear;
            decimal? two = TryPeriodReturnFromApiAnchor(item, isMoney, item.TwoYear) ?? period?.TwoYear;
            decimal? three = TryPeriodReturnFromApiAnchor(item, isMoney, item.ThreeYear) ?? period?.ThreeYear;
            decimal? five = TryPeriodReturnFromApiAnchor(item, isMoney, item.FiveYear) ?? period?.FiveYear;
            decimal? since = TryPeriodReturnFromApiAnchor(item, isMoney, item.Since) ?? period?.SinceInception;

            // A blank fund name falls back to the trimmed code.
            seeds.Add(new NavBoardCompareRankBuilder.HistoryAsOfCompareSeed(
                fundCode,
                string.IsNullOrWhiteSpace(item.FundName) ? fundCode : item.FundName.Trim(),
                investType,
                investType,
                asOfYmd,
                prevYmd,
                apiDayPct,
                apiDayVal,
                apiDaySortable,
                w,
                m,
                q,
                hy,
                y,
                ty,
                two,
                three,
                five,
                since,
                apiMoneyDay,
                apiMoneySort));
        }

        // 详情页 API 锚（f2/f3/f8）优先于本地 hist；本地仅作无锚或冷启动兜底。
        return NavBoardCompareRankBuilder.BuildPayloads(seeds, isMoney);
    }

    /// <summary>
    /// Unpacks one anchor object into the field-level overload below.
    /// </summary>
    private static decimal? TryPeriodReturnFromApiAnchor(FundBoardNavAsOfItem item, bool isMoney, FundBoardNavAnchor anchor)
        => TryPeriodReturnFromApiAnchor(item, isMoney, anchor.Date, anchor.F2, anchor.F3, anchor.F8);

    private static decimal? TryPeriodReturnFromApiAnchor(FundBoardNavAsOfItem item, bool isMoney, string? anchorDate, double? anchorF2, double? anchorF3, double? anchorF8)
    {
        // An anchor with no date and no numbers counts as absent, so the caller falls back to the
        // local value.
        if (string.IsNullOrWhiteSpace(anchorDate) && anchorF2 is null && anchorF3 is null && anchorF8 is null)
        {
            return null;
        }

        // For money funds the result is a plain difference of F3 values, not a ratio: a current
        // 2.5 against an anchor of 2.1 gives 0.4. An anchor with only F2 or F8 yields null here.
        if (isMoney)
        {
            if (item.F3 is { } cur && anchorF3 is { } anc)
            {
                return (decimal)(cur - anc);
            }

            return null;
        }

        // F8 is tried first and both sides must be positive. For example, 1.2 against 1.0 gives
        // 0.2. The result is a fraction, unlike the day percentage, which is scaled by 100.
        if (item.F8 is { } curAcc && curAcc > 0 && anchorF8 is { } ancAcc && ancAcc > 0)
        {
            return (decimal)((curAcc - ancAcc) / ancAcc);
        }

        // This falls back to F2 when F8 cannot be used. The current value must be positive, and
        // the anchor must differ from zero by more than 1e-12 so the division cannot blow up.
        if (item.F2 is { } curUnit && curUnit > 0 && anchorF2 is { } ancUnit && Math.Abs(ancUnit) > 1e-12)
        {
            return (decimal)((curUnit - ancUnit) / ancUnit);
        }

        return null;
    }

    /// <summary>
    /// Every output is reset first, so each early return leaves all five values defined.
    /// </summary>
    private static void BuildDayMetrics(
        FundBoardNavAsOfItem item,
        bool isMoney,
        out decimal? dayPct,
        out decimal? dayVal,
        out bool daySortable,
        out decimal? moneyDay,
        out decimal? moneySort)
    {
        dayPct = null;
        dayVal = null;
        daySortable = false;
        moneyDay = null;
        moneySort = null;

        if (isMoney)
        {
            // For money boards, F2 and F3 are copied as they are. Sortability depends only on F3
            // being present, and dayPct and dayVal stay null.
            if (item.F2 is { } totalNav)
            {
                moneyDay = (decimal)totalNav;
            }

            if (item.F3 is { } sevenDayYield)
            {
                moneySort = (decimal)sevenDayYield;
                daySortable = true;
            }

            return;
        }

        // This needs both the current and previous F2 and a non-zero previous value. For example,
        // 1.05 against 1.00 gives dayVal 0.05 and dayPct 5. Otherwise the row stays unsortable.
        if (item.F2 is { } nav
            && item.PrevF2 is { } prevNav
            && Math.Abs(prevNav) > 1e-12)
        {
            dayVal = (decimal)(nav - prevNav);
            dayPct = (decimal)((nav - prevNav) * 100.0 / prevNav);
            daySortable = true;
        }
    }

    /// <summary>
    /// Digits are collected across separators and only the first eight are parsed. "2024/07/21"
    /// gives 20240721, but "2024-7-1" leaves six digits and returns 0. Month and day ranges are not
    /// checked.
    /// </summary>
    private static int ParseYmd(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return 0;
        }

        var digits = new string(text.Where(char.IsDigit).ToArray());
        if (digits.Length >= 8 && int.TryParse(digits.AsSpan(0, 8), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var ymd))
        {
            return ymd;
        }

        return 0;
    }

    /// <summary>
    /// Maps 0 and anything below 19000101 to null.
    /// </summary>
    private static int? ParseOptionalYmd(string? text)
    {
        var v = ParseYmd(text);
        return v >= 19000101 ? v : null;
    }
}
