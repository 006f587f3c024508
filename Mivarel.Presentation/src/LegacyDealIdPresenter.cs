namespace Mivarel.Presentation;
using Mivarel.Application;

/// <summary>
/// Storage trans id to Legacy DealID integer is Presentation-owned wiring.
/// </summary>
public static class LegacyDealIdPresenter
{
    /// <summary>Parses Store transaction ids (e.g. D142357) to positive DealID.</summary>
    public static bool TryParse(string? transactionId, out int dealId)
    {
        // Set first so every false return leaves dealId at zero.
        dealId = 0;
        if (string.IsNullOrWhiteSpace(transactionId))
        {
            return false;
        }

        var trimmed = transactionId.Trim();
        // One leading D in either case is optional, so "D142357", "d142357" and "142357" all give
        // 142357. Only the first D is removed.
        if (trimmed.StartsWith("D", StringComparison.OrdinalIgnoreCase))
        {
            trimmed = trimmed[1..];
        }

        // Zero and negative values are rejected; a leading sign is still accepted by the Integer
        // style, so "-5" parses and is then refused.
        return int.TryParse(trimmed, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out dealId)
            && dealId > 0;
    }
}
