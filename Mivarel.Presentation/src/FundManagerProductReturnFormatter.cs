/*
 * Formats a manager's products for display: return text, a brush color for that return, peer rank
 * text and star glyphs. Each method first checks whether the product is active equity. If it is
 * not, or if its number is missing or NaN, it returns "---" or the neutral brush.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>ManagerProducts 盈亏 / 同类排名展示解析。</summary>
public static class FundManagerProductReturnFormatter
{
    public const string ProfitBrushHex = "#FFE07070";
    public const string LossBrushHex = "#FF6BCB77";
    public const string NeutralBrushHex = "#FFA0A0A0";

    public static string FormatHblText(bool isActiveEquity, double? hbl)
    {
        if (!isActiveEquity || hbl is null || double.IsNaN(hbl.Value))
            return "---";

        var value = hbl.Value;
        // Only positive values get a "+"; for example, 3.456 gives "+3.46%", -1.2 gives "-1.20%"
        // and 0 gives "0.00%".
        var prefix = value > 0 ? "+" : string.Empty;
        return prefix + value.ToString("0.00", CultureInfo.InvariantCulture) + "%";
    }

    public static string ResolveHblBrushHex(bool isActiveEquity, double? hbl)
    {
        if (!isActiveEquity || hbl is null || double.IsNaN(hbl.Value))
            return NeutralBrushHex;

        // Zero uses the neutral brush, matching its unsigned text.
        if (hbl.Value > 0)
            return ProfitBrushHex;
        if (hbl.Value < 0)
            return LossBrushHex;
        return NeutralBrushHex;
    }

    public static string FormatPeerText(bool isActiveEquity, double? peerPct)
    {
        if (!isActiveEquity || peerPct is null || double.IsNaN(peerPct.Value))
            return "---";

        var pct = peerPct.Value;
        // Values from 0 to 1 are read as fractions and scaled, so 0.25 becomes 25. A value of
        // exactly 1 becomes 100, and any value above 1 passes through unchanged.
        if (pct is >= 0 and <= 1)
            pct *= 100;

        return FundDetailFundRatingPanelCopyPresenter.FormatTopPercent(pct);
    }

    public static string FormatStarText(bool isActiveEquity, int? star)
    {
        if (!isActiveEquity)
            return "---";

        return FundRatingColumnCatalog.FormatStarGlyphs(star);
    }
}
