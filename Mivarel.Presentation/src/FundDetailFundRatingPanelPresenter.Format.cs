/*
 * Turns nullable rating numbers into display text, with "---" for missing values and two-decimal
 * invariant-culture output; peer rank prefers ready-made list text, then percentile data.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static partial class FundDetailFundRatingPanelPresenter
{
    private static string FormatPeerRank(double? peerPct, int? peerCount, string? listPeerText)
    {
        if (!string.IsNullOrWhiteSpace(listPeerText))
        {
            return FundRatingColumnCatalog.FormatText(listPeerText);
        }

        if (peerPct is null)
        {
            return "---";
        }

        // Values at or below 1 are read as fractions: 0.12 becomes 12, while 12 stays 12, so
        // exactly 1 means 100.
        var pctDisplay = peerPct.Value <= 1 ? peerPct.Value * 100 : peerPct.Value;
        var topStr = FundDetailFundRatingPanelCopyPresenter.FormatTopPercent(pctDisplay);
        return peerCount is > 0
            ? FundDetailFundRatingPanelCopyPresenter.FormatPeerRank(topStr, peerCount)
            : topStr;
    }

    private static string FormatPercent(double? value)
    {
        if (value is null)
        {
            return "---";
        }

        // Always scales by 100, unlike peer rank: 0.0534 gives "5.34%".
        var pct = value.Value * 100;
        return pct.ToString("0.00", CultureInfo.InvariantCulture) + "%";
    }

    private static string FormatNumber(double? value)
    {
        return value is null
            ? "---"
            : value.Value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
