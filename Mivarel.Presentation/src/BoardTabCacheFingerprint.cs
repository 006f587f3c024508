/*
 * Builds a '|'-joined key from a board tab's section, filter, sort and matched code sets, so two
 * states share a key only when every included part renders the same. Guzhi tabs get a three-part
 * key: section, trimmed tab key (default "all") and normalized sort. All other sections get a
 * thirteen-part key.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public static class BoardTabCacheFingerprint
{
    public static string Build(
        LegacyBoardSection section,
        LegacyBoardFilter filter,
        LegacyBoardRankSortState? rankSort,
        IReadOnlyCollection<string>? companyMatchedCodes,
        int favoriteCount,
        string? guzhiBoardTabKey = null,
        IReadOnlyCollection<string>? classificationMatchedCodes = null,
        FundGuZhiBoardSortState? guzhiSort = null)
    {
        ArgumentNullException.ThrowIfNull(filter);
        const char separator = '|';

        // A Guzhi key ignores the filter, matched codes, favorite count and rank sort, so changes
        // to those leave its key unchanged.
        if (section == LegacyBoardSection.Guzhi)
        {
            var guzhiSortState = guzhiSort ?? FundGuZhiBoardSortPresenter.Default;
            var guzhiSortText = $"{guzhiSortState.Column}:{FundGuZhiBoardSortPresenter.NormalizeOrder(guzhiSortState.Order)}";
            var tabKey = string.IsNullOrWhiteSpace(guzhiBoardTabKey)
                ? "all"
                : guzhiBoardTabKey.Trim();
            return string.Join(separator,
                section.ToString(),
                tabKey,
                guzhiSortText);
        }

        // Codes are sorted case-insensitively, so the same set in any order yields the same text,
        // e.g. {"b","A"} gives "A,b". Null or empty gives "-".
        var companyText = companyMatchedCodes is null || companyMatchedCodes.Count == 0
            ? "-"
            : string.Join(
                ',',
                companyMatchedCodes.OrderBy(code => code, StringComparer.OrdinalIgnoreCase));
        var classificationText = classificationMatchedCodes is null || classificationMatchedCodes.Count == 0
            ? "-"
            : string.Join(
                ',',
                classificationMatchedCodes.OrderBy(code => code, StringComparer.OrdinalIgnoreCase));
        var sortText = rankSort is null
            ? "-"
            : $"{rankSort.Column}:{rankSort.Direction}";

        // Null string filter fields become empty text, while a null StrategyTypeId becomes "-".
        return string.Join(separator,
            section.ToString(),
            filter.Range.ToString(),
            filter.InvestType ?? string.Empty,
            filter.Favorite.ToString(),
            filter.StrategyTypeId?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "-",
            filter.PrivateStrategyLabel ?? string.Empty,
            filter.CompanyUid ?? string.Empty,
            filter.TrackedIndexId ?? string.Empty,
            filter.SectorThemeId ?? string.Empty,
            companyText,
            classificationText,
            favoriteCount.ToString(System.Globalization.CultureInfo.InvariantCulture),
            sortText);
    }
}
