using Mivarel.Application.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// Builds the request watch-code list sent with manifest-only history lazy sync.
/// </summary>
public static class HistManifestWatchCodesPresenter
{
    /// <summary>
    /// Includes net-held account slices and active favorites for burst-pool priority and
    /// HIST_BATCH preload; favorites-only clients may send this list with an empty account request.
    /// </summary>
    public static IReadOnlyList<string> Build(
        IEnumerable<LegacyAccountHoldingSlice>? holdings,
        IEnumerable<FavoriteFundRecord>? favorites)
    {
        // Case-insensitive set so a code held and favourited with different casing is sent once.
        var codes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var hold in holdings ?? Array.Empty<LegacyAccountHoldingSlice>())
        {
            // Zero or negative shares mean the slice is no longer held, so it adds no watch code.
            if (hold.Share <= 0m || string.IsNullOrWhiteSpace(hold.FundCode))
                continue;
            codes.Add(hold.FundCode.Trim());
        }

        foreach (var fav in favorites ?? Array.Empty<FavoriteFundRecord>())
        {
            if (string.IsNullOrWhiteSpace(fav.FundCode))
                continue;
            codes.Add(fav.FundCode.Trim());
        }

        // Sorted so the same holdings and favourites always yield the same request order.
        return codes.OrderBy(code => code, StringComparer.OrdinalIgnoreCase).ToArray();
    }
}
