/*
 * Picks the season report table's column set from a tab name. The tab strings are the localized
 * texts from FundSeasonReportColumnCopyPresenter, read fresh on each access, and BuildColumns
 * compares the caller's tab against them with ordinal equality. Each call allocates a new array of
 * SeasonReportColumnDef. Every entry holds a column key, a header text read at call time, a number
 * and two flags.
 */
namespace Mivarel.Presentation;

/// <summary>季报表格列定义（与 Next `buildSeasonReportColumnsFactory.ts` 对齐）。</summary>
public static class FundSeasonReportColumnPresenter
{
    public static string TabAssetAllocation => FundSeasonReportColumnCopyPresenter.AssetAllocation;
    public static string TabIndustryAllocation => FundSeasonReportColumnCopyPresenter.IndustryAllocation;
    public static string TabCrossHolding => FundSeasonReportColumnCopyPresenter.CrossHolding;

    public static IReadOnlyList<SeasonReportColumnDef> BuildColumns(string tab)
    {
        // Matching is exact and case-sensitive, so the caller must pass the same text the copy
        // presenter currently returns. A stale or differently spelled tab falls through to the
        // asset allocation columns.
        if (tab == TabCrossHolding)
        {
            return new[]
            {
                new SeasonReportColumnDef("seq", FundSeasonReportColumnCopyPresenter.Seq, 44, true, false),
                new SeasonReportColumnDef("stockcode", FundSeasonReportColumnCopyPresenter.StockCode, 80, false, true),
                new SeasonReportColumnDef("stockname", FundSeasonReportColumnCopyPresenter.StockName, 160, false, false),
                new SeasonReportColumnDef("fundCount", FundSeasonReportColumnCopyPresenter.HoldingFundCount, 88, true, true),
                new SeasonReportColumnDef("weightSum", FundSeasonReportColumnCopyPresenter.WeightSum, 96, true, true)
            };
        }

        // The industry tab lists the fund columns plus the first and second industry, each
        // followed by a share column with the same header text.
        if (tab == TabIndustryAllocation)
        {
            return new[]
            {
                new SeasonReportColumnDef("seq", FundSeasonReportColumnCopyPresenter.Seq, 44, true, false),
                new SeasonReportColumnDef("fundcode", FundSeasonReportColumnCopyPresenter.Code, 64, false, true),
                new SeasonReportColumnDef("fundname", FundSeasonReportColumnCopyPresenter.Name, 160, false, false),
                new SeasonReportColumnDef("top1Name", FundSeasonReportColumnCopyPresenter.IndustryTop1, 200, false, false),
                new SeasonReportColumnDef("top1Pct", FundSeasonReportColumnCopyPresenter.SharePct, 64, true, true),
                new SeasonReportColumnDef("top2Name", FundSeasonReportColumnCopyPresenter.IndustryTop2, 200, false, false),
                new SeasonReportColumnDef("top2Pct", FundSeasonReportColumnCopyPresenter.SharePct, 64, true, true)
            };
        }

        // The asset allocation text, null and every unmatched tab all end here. They get the fund
        // columns followed by one column per asset class.
        return new[]
        {
            new SeasonReportColumnDef("seq", FundSeasonReportColumnCopyPresenter.Seq, 44, true, false),
            new SeasonReportColumnDef("fundcode", FundSeasonReportColumnCopyPresenter.Code, 64, false, true),
            new SeasonReportColumnDef("fundname", FundSeasonReportColumnCopyPresenter.Name, 160, false, false),
            new SeasonReportColumnDef("stock", FundSeasonReportColumnCopyPresenter.Stock, 64, true, true),
            new SeasonReportColumnDef("bond", FundSeasonReportColumnCopyPresenter.Bond, 64, true, true),
            new SeasonReportColumnDef("cash", FundSeasonReportColumnCopyPresenter.Cash, 64, true, true),
            new SeasonReportColumnDef("other", FundSeasonReportColumnCopyPresenter.Other, 64, true, true),
            new SeasonReportColumnDef("warrant", FundSeasonReportColumnCopyPresenter.Warrant, 64, true, true)
        };
    }
}
