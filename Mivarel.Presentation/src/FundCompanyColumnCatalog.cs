/*
 * Formats the cells of the fund-company list and supplies its fixed column widths, segment titles
 * and segment-dependent AUM header. Star and text cells reuse FundRatingColumnCatalog. The AUM
 * cell follows the same branches as ResolveAumColumnHeader: the private segment shows a tier
 * string, the default (public) segment shows a figure with a 亿 suffix, and the hedge and
 * management segments show a dash.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>基金管理人列表的列宽与单元格格式。</summary>
public static class FundCompanyColumnCatalog
{
    /// <summary>
    /// Fixed widths for the list columns; both product-count columns share the same width.
    /// </summary>
    public const double CompanyNameWidth = 160;
    public const double AumWidth = 120;
    public const double LiveProductsWidth = 88;
    public const double ExpiredProductsWidth = 88;
    public const double ManagerCountWidth = 72;
    public const double QualityStarWidth = 96;

    public static string FormatStarCell(int? star)
        => FundRatingColumnCatalog.FormatStarCell(star, false, null);

    public static string FormatText(string? text)
        => FundRatingColumnCatalog.FormatText(text);

    public static string FormatAum(FundCompanyRow row)
    {
        // Hedge rows never carry a usable AUM, so they return the dash before any field is read.
        if (row.Segment == FundCompanyListSegment.Hedge)
        {
            return "—";
        }
        if (row.Segment is FundCompanyListSegment.Private or FundCompanyListSegment.Management)
        {
            // Management passes the outer segment test but is caught here, so only Private rows
            // reach the tier text.
            if (row.Segment == FundCompanyListSegment.Management)
            {
                return "—";
            }

            // A blank tier or the "---" placeholder becomes the em dash; any other tier is shown
            // trimmed with no unit.
            return string.IsNullOrWhiteSpace(row.AumTier) || row.AumTier == "---"
                ? "—"
                : row.AumTier.Trim();
        }

        // Default path: " 12.5 " becomes "12.5亿", while a blank value or "---" becomes the em
        // dash.
        return string.IsNullOrWhiteSpace(row.AumYi) || row.AumYi == "---"
            ? "—"
            : row.AumYi.Trim() + "亿";
    }

    /// <summary>
    /// Zero and negative counts both print "0", so -3 shows as "0".
    /// </summary>
    public static string FormatCount(int count)
        => count <= 0 ? "0" : count.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Any segment not listed, Public included, gets the public fund-company title.
    /// </summary>
    public static string SegmentTitle(FundCompanyListSegment segment) => segment switch
    {
        FundCompanyListSegment.Hedge => "集合理财",
        FundCompanyListSegment.Private => "私募公司",
        FundCompanyListSegment.Management => "基金专户",
        _ => "公募基金公司"
    };

    /// <summary>仅公募基金公司显示质量星。</summary>
    public static bool ShowsQualityStar(FundCompanyListSegment segment) =>
        segment == FundCompanyListSegment.Public;

    /// <summary>规模列标题：私募用「规模档」，公募用「规模(亿)」，其余用「规模」。</summary>
    public static string ResolveAumColumnHeader(FundCompanyListSegment segment) => segment switch
    {
        FundCompanyListSegment.Private => FundCompanyPanelCopyPresenter.ColAumTier,
        FundCompanyListSegment.Hedge => FundCompanyPanelCopyPresenter.ColAumNa,
        FundCompanyListSegment.Management => FundCompanyPanelCopyPresenter.ColAumNa,
        _ => FundCompanyPanelCopyPresenter.ColAumYi
    };
}
