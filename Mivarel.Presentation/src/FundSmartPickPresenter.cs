/*
 * Filters fund rating rows against a smart-pick filter, turns the surviving rows into display
 * rows, and builds the chip labels that describe the active filter. BuildResults first resolves
 * the selected tags, the qualifying companies and each fund's current managers. It then narrows
 * the rating rows with a chain of Where clauses and turns them into a list. When only a sector or
 * tracked-index condition narrows the search, it appends synthetic rows taken from the fund
 * catalog. The list is then sorted and projected, with the interval-return filter and any interval
 * sort applied last. Every lookup key passes through NormalizeFundCode, and BuildConditionChips
 * also drives DescribeActiveConditions and HasNarrowingConditions.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Maps fund rating rows to smart-pick result cells.
/// </summary>
public static class FundSmartPickPresenter
{
    /// <summary>
    /// Each Where step added below further narrows the rows, so conditions combine with AND. The
    /// interval-return filter runs only when IntervalEnabled is set and a returns dictionary is
    /// supplied. If the dictionary is omitted, no return filter applies and the interval cell shows
    /// a placeholder value with no data behind it.
    /// </summary>
    public static IReadOnlyList<FundSmartPickResultRowView> BuildResults(
        FundRatingListSnapshot ratingSnapshot,
        FundCompanyListSnapshot companySnapshot,
        FundManagerIndexSnapshot managerIndexSnapshot,
        FundManagerChangeSnapshot managerChangeSnapshot,
        FundSmartPickFilter filter,
        IReadOnlyDictionary<string, double?>? intervalReturnsByFundCode = null,
        IFundCatalog? fundCatalog = null,
        IFundSmartPickClassificationLookup? classificationLookup = null)
    {
        // With no rating rows, results can still come from the catalog path. That path needs a
        // ready catalog and a sector or tracked-index choice; otherwise there is nothing to
        // return.
        if ((ratingSnapshot?.Rows is null || ratingSnapshot.Rows.Count == 0)
            && (fundCatalog is null
                || !fundCatalog.IsReady
                || (FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.SectorThemeId)
                    && FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.TrackedIndexId))))
        {
            return [];
        }

        // A null or empty tag selection gives an empty set, so all three tag lists resolve empty
        // and the tag filters below are skipped.
        var selectedChipIds = filter.SelectedTagIds is { Count: > 0 }
            ? new HashSet<string>(filter.SelectedTagIds, StringComparer.Ordinal)
            : new HashSet<string>(StringComparer.Ordinal);

        var strategyTags = ResolveSelectedStrategyTags(selectedChipIds);
        var mainTypeTags = ResolveSelectedMainTypeTags(selectedChipIds);
        var extraTags = ResolveSelectedExtraTags(selectedChipIds);
        // Returns an empty list when MinCompanyStar is outside 1..5. The company filter below only
        // runs when the value is in range.
        var qualifyingCompanies = BuildQualifyingCompanies(companySnapshot, filter.MinCompanyStar);
        var managersByFund = BuildCurrentManagersByFund(managerChangeSnapshot, managerIndexSnapshot);

        // The query stays deferred until ToList below, so every predicate runs in a single pass
        // over the rows.
        IEnumerable<FundRatingRow> query = ratingSnapshot?.Rows ?? Array.Empty<FundRatingRow>();

        // Rows without a StrategyTypeId are dropped. If none of the selected strategy tags carries
        // an id, strategyIds is empty and every row is dropped.
        if (strategyTags.Count > 0)
        {
            var strategyIds = strategyTags
                .Where(tag => tag.StrategyTypeId.HasValue)
                .Select(tag => tag.StrategyTypeId!.Value)
                .ToHashSet();
            query = query.Where(row =>
                row.StrategyTypeId.HasValue && strategyIds.Contains(row.StrategyTypeId.Value));
        }

        // Inside one tag group a row needs to match any one tag (OR). Across the main-type and
        // extra groups both must match (AND).
        if (mainTypeTags.Count > 0)
        {
            query = query.Where(row => mainTypeTags.Any(tag => MatchesProductTag(row, tag, fundCatalog)));
        }

        if (extraTags.Count > 0)
        {
            query = query.Where(row => extraTags.Any(tag => MatchesProductTag(row, tag, fundCatalog)));
        }

        if (!FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.TrackedIndexId))
        {
            var indexId = filter.TrackedIndexId;
            query = query.Where(row =>
                FundSmartPickClassificationMatcher.MatchesTrackedIndex(row, indexId, classificationLookup));
        }

        if (!FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.SectorThemeId))
        {
            var sectorId = filter.SectorThemeId;
            query = query.Where(row =>
                FundSmartPickClassificationMatcher.MatchesSectorTheme(row, sectorId, classificationLookup));
        }

        // Passive rows never pass a fund-star threshold. A row with a null Star also fails,
        // because a lifted comparison with null is false. For example, a threshold of 4 keeps only
        // non-passive rows rated 4 or 5.
        if (filter.MinFundStar is >= 1 and <= 5)
        {
            query = query.Where(row => !row.IsPassive && row.Star >= filter.MinFundStar);
        }

        // A row passes when its company name matches at least one company whose CompositeStar
        // meets the threshold.
        if (filter.MinCompanyStar is >= 1 and <= 5)
        {
            query = query.Where(row => MatchesCompanyStar(row, qualifyingCompanies));
        }

        // Uses the highest star among the fund's current managers. A fund with no manager entry,
        // or whose managers have no star, is dropped.
        if (filter.MinManagerStar is >= 1 and <= 5)
        {
            var minStar = filter.MinManagerStar;
            query = query.Where(row =>
            {
                var lookupKey = ResolveManagerLookupKey(row);
                return managersByFund.TryGetValue(lookupKey, out var managers)
                    && managers.MaxDisplayStar is { } managerMax
                    && managerMax >= minStar;
            });
        }

        // The trimmed keyword is a case-insensitive substring test against either the code or the
        // name. Whitespace alone applies no filter.
        var keyword = (filter.Keyword ?? string.Empty).Trim();
        if (keyword.Length > 0)
        {
            query = query.Where(row =>
                row.FundCode.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || row.FundName.Contains(keyword, StringComparison.OrdinalIgnoreCase));
        }

        // The list must exist here because AppendCatalogClassificationMatches appends synthetic
        // rows to it in place, so those rows are sorted and projected together with the rated
        // rows.
        var matchedRows = query.ToList();
        AppendCatalogClassificationMatches(
            matchedRows,
            filter,
            strategyTags,
            mainTypeTags,
            extraTags,
            fundCatalog,
            classificationLookup);

        // Interval values are looked up per row during projection, so an interval sort cannot run
        // yet. Until then the rows keep their filter order: rated rows first, then appended rows.
        var hasIntervalColumn = filter.IntervalEnabled;
        var usePostSortInterval =
            filter.Sort is FundSmartPickSort.IntervalReturnDesc or FundSmartPickSort.IntervalReturnAsc;

        var ordered = usePostSortInterval
            ? matchedRows
            : SortRows(matchedRows, filter.Sort).ToList();

        var rows = new List<FundSmartPickResultRowView>(ordered.Count);
        for (var i = 0; i < ordered.Count; i++)
        {
            var row = ordered[i];
            var lookupKey = ResolveManagerLookupKey(row);
            managersByFund.TryGetValue(lookupKey, out var managers);
            // The lookup tries the manager lookup key first (primary code if present), then the
            // row's own normalized code. When both miss, the value is null.
            double? intervalValue = null;
            if (hasIntervalColumn
                && intervalReturnsByFundCode is not null
                && !intervalReturnsByFundCode.TryGetValue(lookupKey, out intervalValue)
                && !intervalReturnsByFundCode.TryGetValue(NormalizeFundCode(row.FundCode), out intervalValue))
            {
                intervalValue = null;
            }

            // A row with a null interval value still reaches MatchesReturnFilter, which decides
            // whether it is kept. With the column off or no dictionary, every row is kept.
            if (!hasIntervalColumn || intervalReturnsByFundCode is null || MatchesReturnFilter(intervalValue, filter))
            {
                // Each view carries formatted cells and also the raw Star, Cagr, MaxDrawdown,
                // Sharpe and interval values, so callers can sort on numbers instead of text.
                rows.Add(new FundSmartPickResultRowView(
                    row.FundCode,
                    row.FundName,
                    FundRatingColumnCatalog.FormatStarCellCompact(row.Star, row.IsPassive, row.TrackingGrade),
                    FundRatingColumnCatalog.FormatText(row.PeerRankText),
                    FundRatingColumnCatalog.FormatPercent(row.Cagr, true),
                    FundRatingColumnCatalog.FormatPercent(row.MaxDrawdown, true),
                    FundRatingColumnCatalog.FormatDecimal(row.Sharpe, "0.##"),
                    hasIntervalColumn ? FundSmartPickIntervalReturnPresenter.FormatIntervalReturn(intervalValue) : "—",
                    FormatCompanyDisplayName(row.CompanyName),
                    FormatManagerText(managers),
                    row.Star,
                    row.Cagr,
                    row.MaxDrawdown,
                    row.Sharpe,
                    intervalValue));
            }
        }

        // In both directions the key !HasValue puts rows with a value first and nulls last.
        // OrderBy is stable, so ties keep the earlier filter order.
        if (usePostSortInterval)
        {
            rows = filter.Sort == FundSmartPickSort.IntervalReturnAsc
                ? rows
                    .OrderBy(v => !v.IntervalReturn.HasValue)
                    .ThenBy(v => v.IntervalReturn)
                    .ToList()
                : rows
                    .OrderBy(v => !v.IntervalReturn.HasValue)
                    .ThenByDescending(v => v.IntervalReturn)
                    .ToList();
        }

        return rows;
    }

    /// <summary>
    /// Labels come out in the same order as the chips from BuildConditionChips.
    /// </summary>
    public static IReadOnlyList<string> DescribeActiveConditions(FundSmartPickFilter filter)
    {
        return [.. BuildConditionChips(filter).Select(chip => chip.Label)];
    }

    /// <summary>
    /// Chip order is fixed and does not follow the order of selection: strategy, main-type and
    /// extra tags in catalog order, then tracked index, sector, the three star thresholds, keyword,
    /// interval, and return. Selected ids that match no catalog tag produce no chip.
    /// </summary>
    public static IReadOnlyList<FundSmartPickConditionChip> BuildConditionChips(FundSmartPickFilter filter)
    {
        var chips = new List<FundSmartPickConditionChip>();
        var selected = filter.SelectedTagIds ?? Array.Empty<string>();

        foreach (var tag in FundSmartPickTagCatalog.StrategyTags)
        {
            if (selected.Contains(tag.Id))
            {
                chips.Add(new FundSmartPickConditionChip($"tag:{tag.Id}", tag.Label));
            }
        }

        foreach (var tag in FundSmartPickTagCatalog.MainTypeTags)
        {
            if (selected.Contains(tag.Id))
            {
                chips.Add(new FundSmartPickConditionChip($"tag:{tag.Id}", tag.Label));
            }
        }

        foreach (var tag in FundSmartPickTagCatalog.ExtraTags)
        {
            if (selected.Contains(tag.Id))
            {
                chips.Add(new FundSmartPickConditionChip(
                    $"tag:{tag.Id}",
                    FundSmartPickCopyPresenter.FormatTagChip(tag.Label)));
            }
        }

        // A chip appears only when the id resolves in the classification catalog. An unresolved id
        // adds no chip, although BuildResults still filters on any id that is not all or empty.
        if (!FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.TrackedIndexId)
            && FundSmartPickClassificationCatalog.TryGetTrackedIndex(filter.TrackedIndexId, out var trackedIndex))
        {
            chips.Add(new FundSmartPickConditionChip(
                $"tracked-index:{trackedIndex.Id}",
                FundSmartPickCopyPresenter.FormatTrackedIndexChip(trackedIndex.Label)));
        }

        if (!FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.SectorThemeId)
            && FundSmartPickClassificationCatalog.TryGetSectorTheme(filter.SectorThemeId, out var sectorTheme))
        {
            chips.Add(new FundSmartPickConditionChip(
                $"sector-theme:{sectorTheme.Id}",
                FundSmartPickCopyPresenter.FormatSectorThemeChip(sectorTheme.Label)));
        }

        if (filter.MinFundStar is >= 1 and <= 5)
        {
            chips.Add(new FundSmartPickConditionChip(
                $"fund-star:{filter.MinFundStar}",
                FundSmartPickCopyPresenter.FormatMinFundStar(filter.MinFundStar)));
        }

        if (filter.MinCompanyStar is >= 1 and <= 5)
        {
            chips.Add(new FundSmartPickConditionChip(
                $"company-star:{filter.MinCompanyStar}",
                FundSmartPickCopyPresenter.FormatMinCompanyStar(filter.MinCompanyStar)));
        }

        if (filter.MinManagerStar is >= 1 and <= 5)
        {
            chips.Add(new FundSmartPickConditionChip(
                $"manager-star:{filter.MinManagerStar}",
                FundSmartPickCopyPresenter.FormatMinManagerStar(filter.MinManagerStar)));
        }

        var keyword = (filter.Keyword ?? string.Empty).Trim();
        if (keyword.Length > 0)
        {
            chips.Add(new FundSmartPickConditionChip(
                "keyword",
                FundSmartPickCopyPresenter.FormatKeywordChip(keyword)));
        }

        if (filter.IntervalEnabled)
        {
            var label = FormatIntervalConditionLabel(filter);
            chips.Add(new FundSmartPickConditionChip("interval", label));
        }

        // Any explicit min or max overrides the bucket, in the same order of precedence as
        // MatchesReturnFilter. In that case the chip key always uses Custom.
        if (filter.ReturnBucket == FundSmartPickReturnBucket.Custom
            || filter.ReturnMinPercent.HasValue
            || filter.ReturnMaxPercent.HasValue)
        {
            chips.Add(new FundSmartPickConditionChip(
                $"return:{FundSmartPickReturnBucket.Custom}",
                FormatCustomReturnLabel(filter.ReturnMinPercent, filter.ReturnMaxPercent)));
        }
        else if (filter.ReturnBucket != FundSmartPickReturnBucket.All)
        {
            chips.Add(new FundSmartPickConditionChip(
                $"return:{filter.ReturnBucket}",
                FormatReturnBucketLabel(filter.ReturnBucket)));
        }

        return chips;
    }
    /// <summary>
    /// Any quick id not listed returns end itself, which gives a zero-length interval.
    /// DateOnly.AddMonths and AddYears clamp the day, so a month-end day maps to the last valid day
    /// of the target month.
    /// </summary>
    public static DateOnly ResolveQuickIntervalStart(DateOnly end, string quickId) => quickId switch
    {
        "6m" => end.AddMonths(-6),
        "1y" => end.AddYears(-1),
        "2y" => end.AddYears(-2),
        "3y" => end.AddYears(-3),
        "4y" => end.AddYears(-4),
        "5y" => end.AddYears(-5),
        _ => end
    };


    /// <summary>
    /// All and any unlisted value both map to the ReturnAll text.
    /// </summary>
    public static string FormatReturnBucketLabel(FundSmartPickReturnBucket bucket) => bucket switch
    {
        FundSmartPickReturnBucket.Ge100 => FundSmartPickCopyPresenter.ReturnGe100,
        FundSmartPickReturnBucket.From50To100 => FundSmartPickCopyPresenter.ReturnFrom50To100,
        FundSmartPickReturnBucket.From20To50 => FundSmartPickCopyPresenter.ReturnFrom20To50,
        FundSmartPickReturnBucket.From0To20 => FundSmartPickCopyPresenter.ReturnFrom0To20,
        FundSmartPickReturnBucket.Lt0 => FundSmartPickCopyPresenter.ReturnLt0,
        FundSmartPickReturnBucket.Custom => FundSmartPickCopyPresenter.ReturnCustom,
        _ => FundSmartPickCopyPresenter.ReturnAll
    };

    /// <summary>
    /// Takes percent values, not fractions, and an open side renders as "—". For example, min 12.5
    /// and no max give "12.5%" and "—".
    /// </summary>
    public static string FormatCustomReturnLabel(double? minPercent, double? maxPercent)
    {
        var min = minPercent.HasValue ? FormatPercentChip(minPercent.Value) : "—";
        var max = maxPercent.HasValue ? FormatPercentChip(maxPercent.Value) : "—";
        return FundSmartPickCopyPresenter.FormatCustomReturnRange(min, max);
    }

    /// <summary>
    /// The "0.##" format with invariant culture gives 10 → "10%", 12.5 → "12.5%" and 3.14159 →
    /// "3.14%".
    /// </summary>
    private static string FormatPercentChip(double percent) =>
        percent.ToString("0.##", CultureInfo.InvariantCulture) + "%";

    /// <summary>
    /// An explicit min or max takes precedence over the bucket. Otherwise All accepts every value,
    /// including null, and any other bucket goes to MatchesReturnBucket.
    /// </summary>
    public static bool MatchesReturnFilter(double? returnFraction, FundSmartPickFilter filter)
    {
        if (filter.ReturnBucket == FundSmartPickReturnBucket.Custom
            || filter.ReturnMinPercent.HasValue
            || filter.ReturnMaxPercent.HasValue)
        {
            return FundSmartPickIntervalReturnPresenter.MatchesReturnRange(
                returnFraction,
                filter.ReturnMinPercent,
                filter.ReturnMaxPercent);
        }

        return filter.ReturnBucket == FundSmartPickReturnBucket.All
            || FundSmartPickIntervalReturnPresenter.MatchesReturnBucket(returnFraction, filter.ReturnBucket);
    }

    /// <summary>
    /// A tag with a ProductKind is decided by FundSmartPickProductTagMatcher alone. Otherwise the
    /// tag's MainTypeExact must equal the catalog InvestType for the primary code or the row's own
    /// code. A blank MainTypeExact or a missing catalog never matches.
    /// </summary>
    internal static bool MatchesProductTag(FundRatingRow row, FundSmartPickTagDefinition tag, IFundCatalog? fundCatalog)
    {
        if (tag.ProductKind.HasValue)
            return FundSmartPickProductTagMatcher.Matches(row, tag.ProductKind.Value);

        if (string.IsNullOrWhiteSpace(tag.MainTypeExact) || fundCatalog is null)
            return false;

        // Both sides are trimmed and compared ordinally, so letter case and full-width versus
        // half-width characters must match exactly.
        var mainType = tag.MainTypeExact.Trim();
        FundCatalogMeta meta = default;
        foreach (var code in EnumerateCatalogLookupCodes(row))
        {
            // meta is reused across codes. A match is only accepted when TryGetMeta succeeds on
            // that code.
            if (fundCatalog.TryGetMeta(code, out meta)
                && string.Equals((meta.InvestType ?? string.Empty).Trim(), mainType, StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Yields zero, one or two codes: the normalized primary code first, then the normalized own
    /// code when it is non-empty and different from the primary.
    /// </summary>
    private static IEnumerable<string> EnumerateCatalogLookupCodes(FundRatingRow row)
    {
        var primary = NormalizeFundCode(row.PrimaryFundCode);
        if (primary.Length > 0)
        {
            yield return primary;
        }

        var code = NormalizeFundCode(row.FundCode);
        if (code.Length > 0 && !string.Equals(code, primary, StringComparison.Ordinal))
        {
            yield return code;
        }
    }

    /// <summary>
    /// Known quick ids map to fixed copy text, and an unknown id is shown verbatim. Without a quick
    /// id, the explicit start and end dates are shown, each as "—" when missing.
    /// </summary>
    private static string FormatIntervalConditionLabel(FundSmartPickFilter filter)
    {
        if (!string.IsNullOrWhiteSpace(filter.IntervalQuickId))
        {
            var label = filter.IntervalQuickId switch
            {
                "6m" => FundSmartPickCopyPresenter.Interval6M,
                "1y" => FundSmartPickCopyPresenter.Interval1Y,
                "2y" => FundSmartPickCopyPresenter.Interval2Y,
                "3y" => FundSmartPickCopyPresenter.Interval3Y,
                "4y" => FundSmartPickCopyPresenter.Interval4Y,
                "5y" => FundSmartPickCopyPresenter.Interval5Y,
                _ => filter.IntervalQuickId
            };
            return FundSmartPickCopyPresenter.FormatIntervalQuick(label);
        }

        var start = filter.IntervalStart?.ToString("yyyy-MM-dd") ?? "—";
        var end = filter.IntervalEnd?.ToString("yyyy-MM-dd") ?? "—";
        return FundSmartPickCopyPresenter.FormatIntervalRange(start, end);
    }

    /// <summary>是否有任一收窄条件被选择（用于「当前已选条件」区域与主按钮禁用）。</summary>
    public static bool HasNarrowingConditions(FundSmartPickFilter filter)
    {
        // Any chip counts as narrowing, so turning on the interval alone, or choosing a non-All
        // return bucket, makes this true.
        return BuildConditionChips(filter).Count > 0;
    }
    /// <summary>
    /// Builds a star map keyed by MgrUid, in which a later index row overwrites an earlier one for
    /// the same uid. Change rows are grouped by normalized fund code, and the current managers of a
    /// fund are the rows that share its greatest ChangeDate string. The map is keyed by normalized
    /// fund code, the same form that ResolveManagerLookupKey produces.
    /// </summary>
    internal static Dictionary<string, FundCurrentManagers> BuildCurrentManagersByFund(
        FundManagerChangeSnapshot? changeSnapshot,
        FundManagerIndexSnapshot? indexSnapshot)
    {
        var starByMgrUid = new Dictionary<int, int>();
        if (indexSnapshot?.Rows is not null)
        {
            foreach (var row in indexSnapshot.Rows)
            {
                if (row.MgrUid > 0 && row.DisplayStar is { } star)
                {
                    starByMgrUid[row.MgrUid] = star;
                }
            }
        }

        var result = new Dictionary<string, FundCurrentManagers>(StringComparer.Ordinal);
        if (changeSnapshot?.Rows is null || changeSnapshot.Rows.Count == 0)
        {
            return result;
        }

        foreach (var group in changeSnapshot.Rows
                     .Where(row => NormalizeFundCode(row.FundCode).Length > 0)
                     .GroupBy(row => NormalizeFundCode(row.FundCode), StringComparer.Ordinal))
        {
            // ChangeDate is compared as an ordinal string, so dates only order correctly in a
            // fixed-width, year-first form. A null date becomes empty and loses to any non-empty
            // date. For example, if one manager row has an earlier date and two have a later date,
            // only the two later rows remain.
            var maxDate = group
                .Select(row => row.ChangeDate ?? string.Empty)
                .DefaultIfEmpty(string.Empty)
                .Max(StringComparer.Ordinal) ?? string.Empty;

            var currentRows = group
                .Where(row => string.Equals(row.ChangeDate ?? string.Empty, maxDate, StringComparison.Ordinal))
                .ToList();

            var entries = new List<FundManagerDisplayEntry>();
            // -1 marks "no star seen". A row's star counts toward the maximum before the name
            // check, so a star on a row with a blank or duplicate name still affects the
            // manager-star filter even though that row is not displayed.
            var maxStar = -1;
            var seenNames = new HashSet<string>(StringComparer.Ordinal);

            foreach (var row in currentRows)
            {
                var name = (row.ManagerName ?? string.Empty).Trim();
                int? star = null;
                if (row.MgrUid is { } uid && uid > 0 && starByMgrUid.TryGetValue(uid, out var managerStar))
                {
                    star = managerStar;
                    if (managerStar > maxStar)
                    {
                        maxStar = managerStar;
                    }
                }

                // Names are deduplicated ordinally after trimming, and the first row carrying a
                // name supplies its star.
                if (name.Length > 0 && seenNames.Add(name))
                {
                    entries.Add(new FundManagerDisplayEntry(name, star));
                }
            }

            // A fund whose current managers have no star gets a null MaxDisplayStar, which fails
            // any manager-star threshold.
            result[group.Key] = new FundCurrentManagers(entries, maxStar < 0 ? null : maxStar);
        }

        return result;
    }

    internal sealed record FundManagerDisplayEntry(string Name, int? Star);

    internal sealed class FundCurrentManagers
    {
        public FundCurrentManagers(IReadOnlyList<FundManagerDisplayEntry> entries, int? maxDisplayStar)
        {
            Entries = entries;
            MaxDisplayStar = maxDisplayStar;
        }

        public IReadOnlyList<FundManagerDisplayEntry> Entries { get; }

        public int? MaxDisplayStar { get; }
    }

    /// <summary>
    /// Passes the "—" placeholder and any one-character text through unchanged. When the text ends
    /// with FundSuffix, the last two characters are removed, but if that leaves nothing the
    /// original text is kept.
    /// </summary>
    internal static string FormatCompanyDisplayName(string? companyName)
    {
        var text = FundRatingColumnCatalog.FormatText(companyName);
        if (text == "—" || text.Length < 2)
        {
            return text;
        }

        if (text.EndsWith(FundSmartPickCopyPresenter.FundSuffix, StringComparison.Ordinal))
        {
            var trimmed = text[..^2].Trim();
            return trimmed.Length > 0 ? trimmed : text;
        }

        return text;
    }

    /// <summary>
    /// Shows at most two names, and a star is appended only when it lies in 1..5. For example,
    /// entries (A, 4) and (B, null) give "A ★4、B". Three or more entries pass the first two to
    /// FormatManagersMore.
    /// </summary>
    internal static string FormatManagerText(FundCurrentManagers? managers)
    {
        if (managers is null || managers.Entries.Count == 0)
        {
            return "—";
        }

        static string FormatOne(FundManagerDisplayEntry entry) =>
            entry.Star is { } star and >= 1 and <= 5
                ? $"{entry.Name} ★{star}"
                : entry.Name;

        return managers.Entries.Count switch
        {
            1 => FormatOne(managers.Entries[0]),
            2 => $"{FormatOne(managers.Entries[0])}、{FormatOne(managers.Entries[1])}",
            _ => FundSmartPickCopyPresenter.FormatManagersMore(FormatOne(managers.Entries[0]), FormatOne(managers.Entries[1]))
        };
    }

    /// <summary>
    /// A rating row with a primary code shares its manager and interval-return lookups with that
    /// primary code.
    /// </summary>
    internal static string ResolveManagerLookupKey(FundRatingRow row)
    {
        var primary = NormalizeFundCode(row.PrimaryFundCode);
        if (primary.Length > 0)
        {
            return primary;
        }

        return NormalizeFundCode(row.FundCode);
    }

    /// <summary>
    /// Accepts null despite its signature and returns an empty string for it. The code is trimmed
    /// and cut at the first '/'. A run of one to six digits then goes to
    /// FundCodeNormalizer.NormalizeSixDigit, and anything else is returned as trimmed. For example,
    /// " 110011/X " becomes "110011" before that call. char.IsDigit also accepts non-ASCII Unicode
    /// digits.
    /// </summary>
    public static string NormalizeFundCode(string fundCode)
    {
        var code = (fundCode ?? string.Empty).Trim();
        if (code.Length == 0)
        {
            return string.Empty;
        }

        var slash = code.IndexOf('/');
        if (slash >= 0)
        {
            code = code[..slash].Trim();
            if (code.Length == 0)
            {
                return string.Empty;
            }
        }

        if (code.Length is >= 1 and <= 6 && code.All(char.IsDigit))
        {
            return FundCodeNormalizer.NormalizeSixDigit(code);
        }

        return code;
    }

    /// <summary>
    /// A company qualifies when its CompositeStar is at or above minStar. A null snapshot or an
    /// out-of-range threshold gives an empty list.
    /// </summary>
    internal static IReadOnlyList<FundCompanyRow> BuildQualifyingCompanies(
        FundCompanyListSnapshot? companySnapshot,
        int minStar)
    {
        if (minStar is < 1 or > 5 || companySnapshot?.Rows is null)
        {
            return [];
        }

        return companySnapshot.Rows
            .Where(row => row.CompositeStar >= minStar)
            .ToArray();
    }

    /// <summary>
    /// Each metric sort puts rows that have the value before rows that lack it, then orders by the
    /// value, then by FundCode ordinally as the tie-break. Any other sort, including the interval
    /// sorts when called here, orders by Star descending with null treated as -1.
    /// </summary>
    private static IEnumerable<FundRatingRow> SortRows(
        IEnumerable<FundRatingRow> rows,
        FundSmartPickSort sort)
    {
        return sort switch
        {
            FundSmartPickSort.CagrDesc => rows
                .OrderByDescending(row => row.Cagr.HasValue)
                .ThenByDescending(row => row.Cagr)
                .ThenBy(row => row.FundCode, StringComparer.Ordinal),
            FundSmartPickSort.CagrAsc => rows
                .OrderByDescending(row => row.Cagr.HasValue)
                .ThenBy(row => row.Cagr)
                .ThenBy(row => row.FundCode, StringComparer.Ordinal),
            FundSmartPickSort.MaxDrawdownAsc => rows
                .OrderByDescending(row => row.MaxDrawdown.HasValue)
                .ThenBy(row => row.MaxDrawdown)
                .ThenBy(row => row.FundCode, StringComparer.Ordinal),
            FundSmartPickSort.MaxDrawdownDesc => rows
                .OrderByDescending(row => row.MaxDrawdown.HasValue)
                .ThenByDescending(row => row.MaxDrawdown)
                .ThenBy(row => row.FundCode, StringComparer.Ordinal),
            FundSmartPickSort.SharpeDesc => rows
                .OrderByDescending(row => row.Sharpe.HasValue)
                .ThenByDescending(row => row.Sharpe)
                .ThenBy(row => row.FundCode, StringComparer.Ordinal),
            FundSmartPickSort.SharpeAsc => rows
                .OrderByDescending(row => row.Sharpe.HasValue)
                .ThenBy(row => row.Sharpe)
                .ThenBy(row => row.FundCode, StringComparer.Ordinal),
            _ => rows
                .OrderByDescending(row => row.Star ?? -1)
                .ThenBy(row => row.FundCode, StringComparer.Ordinal)
        };
    }

    /// <summary>
    /// An empty list of qualifying companies, or company text that IsUnusableCompanyDisplayText
    /// rejects, fails the row. Otherwise a match on any company's short name or organization name
    /// passes it.
    /// </summary>
    private static bool MatchesCompanyStar(
        FundRatingRow row,
        IReadOnlyList<FundCompanyRow> qualifyingCompanies)
    {
        if (qualifyingCompanies.Count == 0)
        {
            return false;
        }

        if (FundCompanyNameMatcher.IsUnusableCompanyDisplayText(row.CompanyName))
        {
            return false;
        }

        foreach (var company in qualifyingCompanies)
        {
            if (FundCompanyNameMatcher.Matches(row.CompanyName, company.ShortName, company.OrgName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the matching tags in catalog order. Selected ids with no entry in this catalog are
    /// ignored.
    /// </summary>
    private static IReadOnlyList<FundSmartPickTagDefinition> ResolveSelectedStrategyTags(
        HashSet<string> selectedIds)
    {
        return FundSmartPickTagCatalog.StrategyTags
            .Where(tag => selectedIds.Contains(tag.Id))
            .ToArray();
    }

    private static IReadOnlyList<FundSmartPickTagDefinition> ResolveSelectedMainTypeTags(
        HashSet<string> selectedIds)
    {
        return FundSmartPickTagCatalog.MainTypeTags
            .Where(tag => selectedIds.Contains(tag.Id))
            .ToArray();
    }

    private static IReadOnlyList<FundSmartPickTagDefinition> ResolveSelectedExtraTags(
        HashSet<string> selectedIds)
    {
        return FundSmartPickTagCatalog.ExtraTags
            .Where(tag => selectedIds.Contains(tag.Id))
            .ToArray();
    }

    /// <summary>
    /// Adds catalog funds that match only the sector or tracked-index choice. It returns without
    /// adding anything when the catalog is missing or not ready, when neither option is set, when a
    /// strategy tag or any star threshold is active, or when a chosen option id does not resolve.
    /// Main-type tags, extra tags and the keyword are checked again on each added row.
    /// </summary>
    private static void AppendCatalogClassificationMatches(
        List<FundRatingRow> matchedRows,
        FundSmartPickFilter filter,
        IReadOnlyList<FundSmartPickTagDefinition> strategyTags,
        IReadOnlyList<FundSmartPickTagDefinition> mainTypeTags,
        IReadOnlyList<FundSmartPickTagDefinition> extraTags,
        IFundCatalog? fundCatalog,
        IFundSmartPickClassificationLookup? classificationLookup)
    {
        if (fundCatalog is null || !fundCatalog.IsReady)
        {
            return;
        }

        var hasSector = !FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.SectorThemeId);
        var hasTracked = !FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.TrackedIndexId);
        if (!hasSector && !hasTracked)
        {
            return;
        }

        if (strategyTags.Count > 0
            || filter.MinFundStar is >= 1 and <= 5
            || filter.MinCompanyStar is >= 1 and <= 5
            || filter.MinManagerStar is >= 1 and <= 5)
        {
            return;
        }

        FundSmartPickClassificationOption? sectorOption = null;
        if (hasSector && !FundSmartPickClassificationCatalog.TryGetSectorTheme(filter.SectorThemeId, out sectorOption))
        {
            return;
        }

        FundSmartPickClassificationOption? trackedOption = null;
        if (hasTracked && !FundSmartPickClassificationCatalog.TryGetTrackedIndex(filter.TrackedIndexId, out trackedOption))
        {
            return;
        }

        // Holds both the primary code and the own code of every matched row, so a catalog code
        // that is already some row's primary code is not added again.
        var existing = new HashSet<string>(StringComparer.Ordinal);
        foreach (var row in matchedRows)
        {
            foreach (var code in EnumerateCatalogLookupCodes(row))
            {
                existing.Add(code);
            }

            var fundCode = NormalizeFundCode(row.FundCode);
            if (fundCode.Length > 0)
            {
                existing.Add(fundCode);
            }
        }

        var keyword = (filter.Keyword ?? string.Empty).Trim();

        if (classificationLookup is not null)
        {
            // When both a sector and an index are chosen, only sector members that are also index
            // members are used. The catalog scan below still checks both options for its own rows.
            IReadOnlyList<string> lookupCodes = hasSector
                ? classificationLookup.GetSectorThemeMemberCodes(filter.SectorThemeId)
                : classificationLookup.GetTrackedIndexMemberCodes(filter.TrackedIndexId);
            if (hasSector && hasTracked)
            {
                var trackedCodes = new HashSet<string>(
                    classificationLookup.GetTrackedIndexMemberCodes(filter.TrackedIndexId).Select(NormalizeFundCode),
                    StringComparer.Ordinal);
                lookupCodes = lookupCodes.Where(c => trackedCodes.Contains(NormalizeFundCode(c))).ToList();
            }
            // Lookup members are appended before the catalog scan and are kept even when the
            // catalog has no name for them, with the code used as the name. The scan below instead
            // skips any code without a name.
            AppendLookupMemberRows(matchedRows, existing, lookupCodes, fundCatalog, mainTypeTags, extraTags, keyword);
        }

        // Checks every catalog code not already present against both chosen options, and rejects
        // it as soon as one check fails.
        foreach (var rawCode in fundCatalog.EnumerateCodes())
        {
            var code = NormalizeFundCode(rawCode);
            if (code.Length == 0 || existing.Contains(code))
            {
                continue;
            }

            // The normalized code is tried first, then the raw catalog code, because catalog keys
            // may not be in normalized form.
            if (!fundCatalog.TryGetName(code, out var name) && !fundCatalog.TryGetName(rawCode, out name))
            {
                continue;
            }

            if (hasSector
                && !FundSmartPickClassificationMatcher.MatchesOptionForCatalog(name, code, sectorOption, classificationLookup, true))
            {
                continue;
            }

            if (hasTracked
                && !FundSmartPickClassificationMatcher.MatchesOptionForCatalog(name, code, trackedOption, classificationLookup, false))
            {
                continue;
            }

            // The synthetic row is built before the tag checks so that MatchesProductTag can look
            // it up in the catalog by code.
            var synthetic = new FundRatingRow(
                code, name, null, "—", null, null, null, string.Empty, string.Empty, null, false, null, code);

            if (mainTypeTags.Count > 0 && !mainTypeTags.Any(tag => MatchesProductTag(synthetic, tag, fundCatalog)))
            {
                continue;
            }

            if (extraTags.Count > 0 && !extraTags.Any(tag => MatchesProductTag(synthetic, tag, fundCatalog)))
            {
                continue;
            }

            if (keyword.Length > 0
                && !code.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                && !name.Contains(keyword, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            matchedRows.Add(synthetic);
            // Recording the code prevents a second raw catalog code that normalizes to the same
            // value from adding a duplicate row.
            existing.Add(code);
        }
    }

    /// <summary>
    /// Applies the same dedupe, tag and keyword checks as the catalog scan but does not test
    /// classification again, since membership in the lookup list is the match. A code the catalog
    /// cannot name keeps the code as its name.
    /// </summary>
    private static void AppendLookupMemberRows(
        List<FundRatingRow> matchedRows,
        HashSet<string> existing,
        IReadOnlyList<string> lookupCodes,
        IFundCatalog fundCatalog,
        IReadOnlyList<FundSmartPickTagDefinition> mainTypeTags,
        IReadOnlyList<FundSmartPickTagDefinition> extraTags,
        string keyword)
    {
        foreach (var rawCode in lookupCodes)
        {
            var code = NormalizeFundCode(rawCode);
            if (code.Length == 0 || existing.Contains(code))
            {
                continue;
            }

            if (!fundCatalog.TryGetName(code, out var name) && !fundCatalog.TryGetName(rawCode, out name))
            {
                name = code;
            }

            var synthetic = new FundRatingRow(
                code, name, null, "—", null, null, null, string.Empty, string.Empty, null, false, null, code);

            if (mainTypeTags.Count > 0 && !mainTypeTags.Any(tag => MatchesProductTag(synthetic, tag, fundCatalog)))
            {
                continue;
            }

            if (extraTags.Count > 0 && !extraTags.Any(tag => MatchesProductTag(synthetic, tag, fundCatalog)))
            {
                continue;
            }

            if (keyword.Length > 0
                && !code.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                && !name.Contains(keyword, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            matchedRows.Add(synthetic);
            existing.Add(code);
        }
    }
}
