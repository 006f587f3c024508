using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// Builds a case-insensitive fund code to setup date lookup (pure, no I/O).
/// Items without a fund code or setup date are skipped; keys and values are trimmed.
/// </summary>
public static class SetupDateIndexer
{
    /// <summary>
    /// Returns an empty map for an empty list; a null list throws.
    /// </summary>
    public static IReadOnlyDictionary<string, string> Index(IReadOnlyList<FundReportSnapshot2Item> items)
    {
        ArgumentNullException.ThrowIfNull(items);
        // Capacity is sized to the input count, so skipped items leave unused slots.
        var map = new Dictionary<string, string>(items.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var item in items)
        {
            // Whitespace-only codes or dates are treated the same as missing ones.
            if (string.IsNullOrWhiteSpace(item.FundCode) || string.IsNullOrWhiteSpace(item.SetupDateText)) continue;
            // Last value wins on duplicate codes.
            map[item.FundCode.Trim()] = item.SetupDateText.Trim();
        }
        return map;
    }
}
