/*
 * Turns research report list rows into rows for the research page. BuildDisplayRows keeps only
 * rows whose trimmed source equals the research center source. It then keeps either new-fund
 * review titles or all other titles, applies an optional keyword filter, and maps each kept row
 * through ToRowView. Fund codes are parsed from the title only for the new-fund category. Publish
 * dates are cut to their yyyy-MM-dd part.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>ResearchPage 列表显示（中心复评：筛选 + 基金代码 + 链接键）。</summary>
public static class ResearchReportListPresenter
{
    /// <summary>策略报告 Cid（默认与排除）。</summary>
    public const int StrategyReportCid = 16;

    /// <summary>新发基金复评 Cid（策略列表中排除）。</summary>
    public const int NewFundReviewCid = 29;

    public static string ResearchCenterSource => ResearchReportListCopyPresenter.ResearchCenterSource;

    public static RowView ToRowView(ResearchReportListRow row, bool includeFundCodes)
    {
        // When fund codes are off, the row shows "---" with a null primary code, and the title
        // parser is never called.
        var fundCodes = includeFundCodes
            ? ResearchReportFundCodeParser.FormatFundCodesText(row.Title)
            : "---";
        var primary = includeFundCodes
            ? ResearchReportFundCodeParser.ResolvePrimaryFundCode(row.Title)
            : null;

        return new RowView(
            row.Jid,
            row.Title,
            row.Source,
            FormatPublishDate(row.PublishDate),
            row.Href,
            fundCodes,
            primary);
    }

    /// <summary>中心列表按分类与关键词筛选（仅研究中心来源）。</summary>
    public static IReadOnlyList<RowView> BuildDisplayRows(
        IEnumerable<ResearchReportListRow> rows,
        ResearchReportPanelCategory category,
        string keyword)
    {
        var wantNewFund = category == ResearchReportPanelCategory.NewFundReview;
        var kw = (keyword ?? string.Empty).Trim();
        var list = new List<RowView>();

        foreach (var row in rows)
        {
            if (!IsResearchCenterSource(row.Source))
                continue;

            var isNewFund = row.Title.Contains(
                ResearchReportListCopyPresenter.NewFundReviewNeedle,
                StringComparison.Ordinal);

            // The category must match the title marker (ordinal, case-sensitive): the new-fund
            // category keeps only marked titles, and every other category keeps only unmarked
            // ones.
            if (wantNewFund != isNewFund)
                continue;

            // A blank or whitespace keyword skips this filter. Otherwise a case-insensitive match
            // in either the title or the raw, unformatted publish date keeps the row.
            if (!string.IsNullOrEmpty(kw) &&
                !row.Title.Contains(kw, StringComparison.OrdinalIgnoreCase) &&
                !row.PublishDate.Contains(kw, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            list.Add(ToRowView(row, wantNewFund));
        }

        return list;
    }

    public static bool IsResearchCenterSource(string? source) =>
        string.Equals((source ?? string.Empty).Trim(), ResearchCenterSource, StringComparison.Ordinal);

    /// <summary>入库日期仅保留日期部分（去掉时分秒）。</summary>
    public static string FormatPublishDate(string? raw)
    {
        var value = (raw ?? string.Empty).Trim();
        // A value shaped like yyyy-MM-dd HH:mm:ss keeps its first 10 characters. Shorter values,
        // or values without dashes at index 4 and 7, come back trimmed but otherwise unchanged.
        if (value.Length >= 10 && value[4] == '-' && value[7] == '-')
            return value[..10];
        return value;
    }

    public sealed record RowView(
        int Jid,
        string Title,
        string Source,
        string PublishDate,
        string Href,
        string FundCodesText,
        string? PrimaryFundCode);
}
