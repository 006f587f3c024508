namespace Mivarel.Presentation;

/// <summary>Maps bar <c>dm6/f12</c> to catalog codes (stock entries use 6-digit without market prefix).</summary>
public static class MarketBarCodeMatchPresenter
{
    /// <summary>
    /// Only stock entries strip the exchange prefix from the bar code; every other asset type needs
    /// an exact, case-insensitive match.
    /// </summary>
    public static bool Matches(string? barCode, string? entryCode, string? assetType)
    {
        // A null assetType fails this test and falls through to plain comparison.
        if (string.Equals(assetType, "stock", StringComparison.OrdinalIgnoreCase))
        {
            return string.Equals(
                ListedFundQuoteCodePresenter.StripExchangePrefix(barCode),
                entryCode,
                StringComparison.OrdinalIgnoreCase);
        }

        return string.Equals(barCode, entryCode, StringComparison.OrdinalIgnoreCase);
    }
}
