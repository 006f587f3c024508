/*
 * Builds the fund list used for cold-start hydration. Recently viewed funds come first, newest
 * first, and favorites follow, newest added first. Entries whose code fails FundCodeNormalizer are
 * dropped, and blank names get a prefix-plus-code fallback.
 */
namespace Mivarel.Presentation;
using Mivarel.Application.Accounts;
using Mivarel.Application;
using Mivarel.Application.NavStore;

/// <summary>
/// User priority fund candidates for cold-start hydration: recent views first, then favorites.
/// </summary>
public static class LegacyBoardUserPriorityFundCandidateProvider
{
    /// <summary>Recent views (newest first), then favorites (newest first); invalid codes are skipped.</summary>
    public static IEnumerable<LegacyBoardUserPriorityFundCandidate> Build(
        IEnumerable<RecentFundViewRecord> recentFunds,
        IEnumerable<FavoriteFundRecord> favoriteFunds)
    {
        // Build is an iterator, so these null checks run only when enumeration starts, not when
        // Build is called.
        ArgumentNullException.ThrowIfNull(recentFunds);
        ArgumentNullException.ThrowIfNull(favoriteFunds);

        // Duplicates are not removed: a fund both viewed and favorited is yielded twice, once from
        // each loop.
        foreach (var recent in recentFunds.OrderByDescending(static x => x.ViewedAt))
        {
            if (!FundCodeNormalizer.TryNormalize(recent.FundCode, out var recentNormalized))
            {
                continue;
            }

            // Recent views carry no investment type or style, so both are null. Only favorites
            // supply them.
            yield return new LegacyBoardUserPriorityFundCandidate(
                Code: recentNormalized,
                Name: ResolveFundName(recent.FundName, recentNormalized),
                InvestType: null,
                InvestStyle: null);
        }

        foreach (var favorite in favoriteFunds.OrderByDescending(static x => x.AddedAt))
        {
            if (!FundCodeNormalizer.TryNormalize(favorite.FundCode, out var favoriteNormalized))
            {
                continue;
            }

            yield return new LegacyBoardUserPriorityFundCandidate(
                Code: favoriteNormalized,
                Name: ResolveFundName(favorite.FundName, favoriteNormalized),
                InvestType: DisplayTextNormalizer.NormalizeOrNull(favorite.InvestType),
                InvestStyle: DisplayTextNormalizer.NormalizeOrNull(favorite.InvestStyle));
        }
    }

    private static string ResolveFundName(string? fundName, string code)
    {
        if (!string.IsNullOrWhiteSpace(fundName))
        {
            return fundName.Trim();
        }

        // A blank name becomes the fallback prefix followed by the normalized code.
        return LegacyBoardLocalSnapshotCopyPresenter.FundNameFallbackPrefix + code;
    }
}

public sealed record LegacyBoardUserPriorityFundCandidate(
    string Code,
    string Name,
    string? InvestType,
    string? InvestStyle);
