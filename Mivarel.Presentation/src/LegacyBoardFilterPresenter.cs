/*
 * Builds selector option lists for the public, collective and private universes, turns the
 * selected options back into a LegacyBoardFilter, narrows board rows with that filter and renders
 * a one-line summary of it. BuildCurrentFilter reads back the keys that the Build…Options methods
 * produce. It parses the range, favorite and strategy keys into typed fields and uses a fallback
 * for any selector with no usable choice. For money sections, BuildEffectiveFilter can replace the
 * filter with an all-clear one before Apply narrows rows one dimension after another. Company and
 * classification narrowing rely on matched code sets that the caller computes first and passes to
 * both Apply and BuildFilterSummary.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.Funds;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// Apply is the only instance member; the rest are static and share nothing but the culture
/// comparer.
/// </summary>
public sealed class LegacyBoardFilterPresenter
{
    /// <summary>
    /// Created once and reused by every company sort through CompareZhCnPinyin.
    /// </summary>
    private static readonly CompareInfo ZhCnCompare = CompareInfo.GetCompareInfo("zh-CN");
    public const string AllCompaniesKey = "";
    /// <summary>
    /// Lets ParseStrategyTypeKey tell a private strategy label key from a numeric id key; "S:"
    /// followed by a label yields that label, trimmed.
    /// </summary>
    public const string PrivateStrategyKeyPrefix = "S:";

    /// <summary>
    /// The no-restriction investment type key, which Apply and BuildFilterSummary compare
    /// case-insensitively.
    /// </summary>
    public static string AllInvestTypesKey => LegacyBoardFilterCopyPresenter.AllTypes;

    /// <summary>
    /// Holds only the unrestricted entry, whose key "All" is what ParseRangeFilter maps to
    /// LegacyBoardRangeFilter.All.
    /// </summary>
    public static IReadOnlyList<LegacyBoardFilterOption> BuildRangeOptions()
    {
        return
        [
            new LegacyBoardFilterOption("All", LegacyBoardFilterCopyPresenter.ShowAll, LegacyBoardFilterCopyPresenter.NoChangeLimit)
        ];
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildInvestTypeOptions()
    {
        return BuildInvestTypeOptions(ChromeNavUniverse.Public);
    }

    /// <summary>
    /// Each universe has its own fixed list and order, and any universe other than Collective or
    /// Private gets the public list. Each string becomes a key that Apply matches as a substring of
    /// a row's type text.
    /// </summary>
    public static IReadOnlyList<LegacyBoardFilterOption> BuildInvestTypeOptions(ChromeNavUniverse universe)
    {
        return universe switch
        {
            ChromeNavUniverse.Collective => BuildInvestTypeOptionsCore(LegacyBoardFilterCopyPresenter.Bond, LegacyBoardFilterCopyPresenter.Hybrid, LegacyBoardFilterCopyPresenter.Equity, "FOF", LegacyBoardFilterCopyPresenter.Money, "QDII", "QDLP"),
            ChromeNavUniverse.Private => BuildInvestTypeOptionsCore(LegacyBoardFilterCopyPresenter.Equity, LegacyBoardFilterCopyPresenter.Hybrid, LegacyBoardFilterCopyPresenter.Bond, "FOF", LegacyBoardFilterCopyPresenter.PrivateFund, LegacyBoardFilterCopyPresenter.AltInvest, "QDII", LegacyBoardFilterCopyPresenter.Money),
            _ => BuildInvestTypeOptionsCore(LegacyBoardFilterCopyPresenter.Equity, LegacyBoardFilterCopyPresenter.Hybrid, LegacyBoardFilterCopyPresenter.Bond, "FOF", LegacyBoardFilterCopyPresenter.Money, LegacyBoardFilterCopyPresenter.AltShort, "Reits", "QDII", "MIVAREL", LegacyBoardFilterCopyPresenter.IndexType, LegacyBoardFilterCopyPresenter.Unclassified),
        };
    }

    /// <summary>
    /// Prepends the no-limit entry, then adds each type with the same string as key and text and no
    /// hint, so three types give four entries.
    /// </summary>
    private static IReadOnlyList<LegacyBoardFilterOption> BuildInvestTypeOptionsCore(params string[] types)
    {
        var options = new List<LegacyBoardFilterOption>(types.Length + 1)
        {
            new(AllInvestTypesKey, LegacyBoardFilterCopyPresenter.InvestType, LegacyBoardFilterCopyPresenter.NoInvestTypeLimit)
        };

        foreach (var type in types)
        {
            options.Add(new LegacyBoardFilterOption(type, type, null));
        }

        return options;
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildFavoriteOptions()
    {
        return BuildFavoriteOptions(ChromeNavUniverse.Public);
    }

    /// <summary>
    /// Only the first entry's hint depends on the universe; the three keys are exactly the strings
    /// ParseFavoriteFilter recognizes.
    /// </summary>
    public static IReadOnlyList<LegacyBoardFilterOption> BuildFavoriteOptions(ChromeNavUniverse universe)
    {
        var allLabel = LegacyBoardFilterCopyPresenter.Favorite;
        var allHint = universe switch
        {
            ChromeNavUniverse.Collective => LegacyBoardFilterCopyPresenter.NoCollectiveFavoriteLimit,
            ChromeNavUniverse.Private => LegacyBoardFilterCopyPresenter.NoPrivateFavoriteLimit,
            _ => LegacyBoardFilterCopyPresenter.NoFavoriteLimit,
        };

        return
        [
            new LegacyBoardFilterOption("All", allLabel, allHint),
            new LegacyBoardFilterOption("FavoriteOnly", LegacyBoardFilterCopyPresenter.FavoriteOnly, LegacyBoardFilterCopyPresenter.DefaultFavoriteOnly),
            new LegacyBoardFilterOption("NonFavoriteOnly", LegacyBoardFilterCopyPresenter.NonFavorite, LegacyBoardFilterCopyPresenter.ExcludeDefaultFavorite)
        ];
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildStrategyTypeOptions()
    {
        return BuildStrategyTypeOptions(ChromeNavUniverse.Public);
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildStrategyTypeOptions(ChromeNavUniverse universe)
    {
        // The leading empty key makes ParseStrategyTypeKey set neither an id nor a label.
        var options = new List<LegacyBoardFilterOption>
        {
            new(string.Empty, LegacyBoardFilterCopyPresenter.StrategyType, LegacyBoardFilterCopyPresenter.NoStrategyLimit)
        };

        switch (universe)
        {
            // Collective keys are ids written as invariant text; id 12 becomes "12" and parses
            // back to StrategyTypeId 12.
            case ChromeNavUniverse.Collective:
                foreach (var (label, id) in CollectiveFundRatingStrategyCatalog.FilterOptions)
                {
                    options.Add(new LegacyBoardFilterOption(id.ToString(CultureInfo.InvariantCulture), label, null));
                }

                break;
            // Private options carry labels rather than ids, so the key is the prefix followed by
            // the label.
            case ChromeNavUniverse.Private:
                foreach (var label in PrivateFundRatingStrategyCatalog.DisplayOrder)
                {
                    options.Add(new LegacyBoardFilterOption(PrivateStrategyKeyPrefix + label, label, null));
                }

                break;
            // Public options reuse the board tab definitions, skipping theme groups and the "all"
            // tab. A tab key that is not an integer parses to neither an id nor a label, so
            // choosing it sets no strategy restriction.
            default:
                foreach (var definition in GuZhiBoardTabPresenter.DefaultTabOrder)
                {
                    if (definition.IsThemeGroup || string.Equals(definition.Key, "all", StringComparison.Ordinal))
                    {
                        continue;
                    }

                    options.Add(new LegacyBoardFilterOption(definition.Key, definition.Label, null));
                }

                break;
        }

        return options;
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildInitialCompanyOptions()
    {
        return BuildInitialCompanyOptions(ChromeNavUniverse.Public);
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildInitialCompanyOptions(ChromeNavUniverse universe)
    {
        // Before company data is loaded, the list holds only the all-companies entry, with a hint
        // chosen per universe.
        var hint = universe switch
        {
            ChromeNavUniverse.Collective => LegacyBoardFilterCopyPresenter.CollectiveNoCompany,
            ChromeNavUniverse.Private => LegacyBoardFilterCopyPresenter.PrivateCompanyPending,
            _ => LegacyBoardFilterCopyPresenter.PublicCompanyLoading,
        };

        return
        [
            new LegacyBoardFilterOption(AllCompaniesKey, LegacyBoardFilterCopyPresenter.AllCompanies, hint),
        ];
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildCompanyOptions(
        IReadOnlyList<FundCompanyOption> companies)
    {
        ArgumentNullException.ThrowIfNull(companies);

        var options = new List<LegacyBoardFilterOption>
        {
            new(AllCompaniesKey, LegacyBoardFilterCopyPresenter.AllCompanies, LegacyBoardFilterCopyPresenter.PublicCompany),
        };

        // Sorts by the name the option will show: the trimmed short name, or the trimmed full name
        // when the short name is blank. OrderBy is stable, so companies with equal names keep
        // their input order.
        options.AddRange(companies
            .OrderBy(company =>
            {
                var shortName = company.ShortName.Trim();
                var fullName = company.FullName.Trim();
                return string.IsNullOrWhiteSpace(shortName) ? fullName : shortName;
            }, Comparer<string>.Create(CompareZhCnPinyin))
            .Select(company =>
            {
                var fullName = company.FullName.Trim();
                var shortName = company.ShortName.Trim();
                var display = string.IsNullOrWhiteSpace(shortName) ? fullName : shortName;

                // The key is the company uid, so the company later held in the filter is a uid;
                // the full name becomes the hint.
                return new LegacyBoardFilterOption(
                    company.Uid,
                    display,
                    fullName);
            }));

        return options;
    }

    public static IReadOnlyList<LegacyBoardFilterOption> BuildCompanyOptionsFromNames(
        IEnumerable<string> companyNames)
    {
        ArgumentNullException.ThrowIfNull(companyNames);

        var options = new List<LegacyBoardFilterOption>
        {
            new(AllCompaniesKey, LegacyBoardFilterCopyPresenter.AllCompanies, LegacyBoardFilterCopyPresenter.PrivateCompany),
        };

        // Null names become empty and every name is trimmed, then blanks are dropped.
        // Case-insensitive duplicates collapse to the first spelling seen, and the result is
        // sorted with the zh-CN comparer; " Alpha " and "alpha" give one option, "Alpha".
        foreach (var name in companyNames
                     .Select(n => (n ?? string.Empty).Trim())
                     .Where(n => n.Length > 0)
                     .Distinct(StringComparer.OrdinalIgnoreCase)
                     .OrderBy(n => n, Comparer<string>.Create(CompareZhCnPinyin)))
        {
            // No uid exists here, so the name is used as key, text and hint.
            options.Add(new LegacyBoardFilterOption(name, name, name));
        }

        return options;
    }

    /// <summary>
    /// Nothing is narrowed: all ranges, the no-limit investment type, all favorites, no strategy
    /// and no classification ids.
    /// </summary>
    public static LegacyBoardFilter BuildDefaultFilter()
    {
        return new LegacyBoardFilter(
            LegacyBoardRangeFilter.All,
            AllInvestTypesKey,
            LegacyBoardFavoriteFilter.All,
            null,
            null,
            "",
            null,
            null);
    }

    public static LegacyBoardFilter BuildCurrentFilter(
        object? selectedRange,
        object? selectedInvestType,
        object? selectedFavorite,
        object? selectedStrategyType,
        object? selectedCompany,
        object? selectedTrackedIndex = null,
        object? selectedSectorTheme = null)
    {
        // A selection counts only if it is a LegacyBoardFilterOption with a non-blank key; null or
        // any other object takes the fallback given.
        var range = ResolveSelectedFilterKey(selectedRange, "All");
        var investType = ResolveSelectedFilterKey(selectedInvestType, AllInvestTypesKey);
        var favorite = ResolveSelectedFilterKey(selectedFavorite, "All");
        var strategyTypeKey = ResolveSelectedFilterKey(selectedStrategyType, string.Empty);
        var company = ResolveSelectedFilterKey(selectedCompany, AllCompaniesKey);
        var trackedIndex = ResolveSelectedFilterKey(selectedTrackedIndex, "all");
        var sectorTheme = ResolveSelectedFilterKey(selectedSectorTheme, "all");
        // Splits the single strategy selector key into at most one of an id or a private label.
        ParseStrategyTypeKey(strategyTypeKey, out var strategyTypeId, out var privateStrategyLabel);

        // Classification ids pass through NormalizeClassificationFilterId, so each is stored
        // trimmed, or as null when the catalog treats it as all or empty.
        return new LegacyBoardFilter(
            ParseRangeFilter(range),
            investType,
            ParseFavoriteFilter(favorite),
            strategyTypeId,
            privateStrategyLabel,
            company,
            NormalizeClassificationFilterId(trackedIndex),
            NormalizeClassificationFilterId(sectorTheme));
    }

    public static LegacyBoardFilter BuildEffectiveFilter(LegacyBoardFilter filter, LegacyBoardFilterContext context)
    {
        // Outside money sections, the caller's filter is returned unchanged.
        ArgumentNullException.ThrowIfNull(filter);

        // 货币基金榜：成立以来收益率口径下，持久化的区间/类型/收藏/策略/公司/分类筛选一律忽略，
        // 避免整表行齐备却仍被旧筛选清空。
        if (context != LegacyBoardFilterContext.MoneyNav)
        {
            return filter;
        }

        // The passed filter is left untouched; a new all-clear filter is returned instead.
        return new LegacyBoardFilter(
            LegacyBoardRangeFilter.All,
            AllInvestTypesKey,
            LegacyBoardFavoriteFilter.All,
            null,
            null,
            AllCompaniesKey,
            null,
            null);
    }

    /// <summary>局域持久化筛选/排序只保留一份，用一个小 enum 标记两种成立以来指标语境，
    /// 避免把基金ETF与货币基金两条路径割裂成两份存储。</summary>
    public static LegacyBoardFilterContext ResolveFilterContext(LegacyBoardSection section)
    {
        return section is LegacyBoardSection.MoneyFund or LegacyBoardSection.CollectiveMoney or LegacyBoardSection.PrivateMoney
            ? LegacyBoardFilterContext.MoneyNav
            : LegacyBoardFilterContext.Normal;
    }

    /// <summary>分类筛选仅在 <see cref="ChromeNavUniverse.Public"/> 下的 FundMivarel 与 CollectiveCurrent 板块显示，其余板块一律隐藏。</summary>
    public static bool ShouldShowClassificationFilters(ChromeNavUniverse universe, LegacyBoardSection section)
    {
        return universe == ChromeNavUniverse.Public &&
               (section == LegacyBoardSection.FundMivarel || section == LegacyBoardSection.CollectiveCurrent);
    }

    /// <summary>货币基金板块（含集合/私募货币）隐藏投资类型/策略类型筛选，其余板块显示。</summary>
    public static bool ShouldShowMoneyTypeFilters(LegacyBoardSection section)
    {
        return section is not (LegacyBoardSection.MoneyFund
            or LegacyBoardSection.CollectiveMoney
            or LegacyBoardSection.PrivateMoney);
    }

    public IReadOnlyList<T> Apply<T>(
        IReadOnlyList<T> rows,
        Func<T, LegacyBoardFilterRow> rowSelector,
        LegacyBoardFilter filter,
        ISet<string> favoriteCodes,
        ISet<string>? companyMatchedCodes = null,
        ISet<string>? classificationMatchedCodes = null)
    {
        ArgumentNullException.ThrowIfNull(rows);
        ArgumentNullException.ThrowIfNull(rowSelector);
        ArgumentNullException.ThrowIfNull(filter);
        ArgumentNullException.ThrowIfNull(favoriteCodes);

        // Each dimension adds a lazy Where, so the conditions combine as AND and rowSelector runs
        // again inside each one; nothing is evaluated until ToArray.
        IEnumerable<T> query = rows;

        // Blank or unreadable change text parses to 0, so such rows are dropped under both
        // RiseOnly and FallOnly; "＋1.25%" parses to 1.25 and is kept under RiseOnly.
        if (filter.Range == LegacyBoardRangeFilter.RiseOnly)
        {
            query = query.Where(row => TryParseSignedPercent(rowSelector(row).RiseText) > 0m);
        }
        else if (filter.Range == LegacyBoardRangeFilter.FallOnly)
        {
            query = query.Where(row => TryParseSignedPercent(rowSelector(row).RiseText) < 0m);
        }

        // 策略类型与投资类型是两个独立维度，互不阻断：两者可同时生效。
        if (!string.IsNullOrWhiteSpace(filter.InvestType) &&
            !string.Equals(filter.InvestType, AllInvestTypesKey, StringComparison.OrdinalIgnoreCase))
        {
            // Uses a case-insensitive substring test on either the raw or the display type, so
            // selecting "FOF" keeps a row whose type text is "FOF-Equity".
            query = query.Where(row => MatchesInvestType(rowSelector(row), filter.InvestType));
        }

        if (filter.Favorite == LegacyBoardFavoriteFilter.FavoriteOnly)
        {
            // Codes are looked up as given, so case and padding follow whatever comparer the
            // caller's set uses.
            query = query.Where(row => favoriteCodes.Contains(rowSelector(row).Code));
        }
        else if (filter.Favorite == LegacyBoardFavoriteFilter.NonFavoriteOnly)
        {
            query = query.Where(row => !favoriteCodes.Contains(rowSelector(row).Code));
        }

        // A numeric id takes precedence over a private label; ParseStrategyTypeKey never sets
        // both, but a filter holding both would apply only the id.
        if (filter.StrategyTypeId is { } strategyTypeId)
        {
            query = query.Where(row => rowSelector(row).StrategyTypeId == strategyTypeId);
        }
        else if (!string.IsNullOrWhiteSpace(filter.PrivateStrategyLabel))
        {
            var privateLabel = filter.PrivateStrategyLabel!.Trim();
            // The label is trimmed once, outside the predicate, and each row is tested through the
            // private catalog.
            query = query.Where(row => MatchesPrivateStrategyType(rowSelector(row), privateLabel));
        }

        // A selected company narrows rows only when the matched code set is supplied; with a null
        // set, the company choice has no effect here.
        if (!string.IsNullOrWhiteSpace(filter.CompanyUid) && companyMatchedCodes is not null)
        {
            query = query.Where(row => companyMatchedCodes.Contains(rowSelector(row).Code));
        }

        // One set of matched codes covers both the tracked index and the sector theme together.
        if (HasActiveClassificationFilter(filter) && classificationMatchedCodes is not null)
        {
            query = query.Where(row => classificationMatchedCodes.Contains(rowSelector(row).Code));
        }

        // Materializes once, so the caller gets a fixed array rather than a query that would run
        // rowSelector again.
        return query.ToArray();
    }

    public static string BuildFilterSummary(
        LegacyBoardFilter filter,
        ISet<string>? companyMatchedCodes = null,
        ISet<string>? classificationMatchedCodes = null)
    {
        ArgumentNullException.ThrowIfNull(filter);

        // Parts are added in the same dimension order that Apply filters in.
        var parts = new List<string>();

        if (filter.Range == LegacyBoardRangeFilter.RiseOnly)
        {
            parts.Add(LegacyBoardFilterCopyPresenter.GainOnly);
        }
        else if (filter.Range == LegacyBoardRangeFilter.FallOnly)
        {
            parts.Add(LegacyBoardFilterCopyPresenter.LossOnly);
        }

        if (!string.IsNullOrWhiteSpace(filter.InvestType) &&
            !string.Equals(filter.InvestType, AllInvestTypesKey, StringComparison.OrdinalIgnoreCase))
        {
            parts.Add(filter.InvestType);
        }

        if (filter.Favorite == LegacyBoardFavoriteFilter.FavoriteOnly)
        {
            parts.Add(LegacyBoardFilterCopyPresenter.FavoriteOnly);
        }
        else if (filter.Favorite == LegacyBoardFavoriteFilter.NonFavoriteOnly)
        {
            parts.Add(LegacyBoardFilterCopyPresenter.NonFavorite);
        }

        // A numeric id is shown as its tab or catalog label; a private label is shown trimmed.
        if (filter.StrategyTypeId is { } strategyTypeId)
        {
            parts.Add(ResolveStrategyTypeSummary(strategyTypeId));
        }
        else if (!string.IsNullOrWhiteSpace(filter.PrivateStrategyLabel))
        {
            parts.Add(filter.PrivateStrategyLabel!.Trim());
        }

        // The company part appears only when the matched set is known, and it shows a count rather
        // than the company name.
        if (!string.IsNullOrWhiteSpace(filter.CompanyUid) && companyMatchedCodes is not null)
        {
            parts.Add(LegacyBoardFilterCopyPresenter.FormatCompanyCount(companyMatchedCodes.Count));
        }

        // Each classification id the catalog resolves adds its label, with the shared matched
        // count appended when the set is given. An id the catalog does not know adds nothing.
        if (HasActiveClassificationFilter(filter))
        {
            if (!FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.TrackedIndexId) &&
                FundSmartPickClassificationCatalog.TryGetTrackedIndex(filter.TrackedIndexId, out var index))
            {
                parts.Add(classificationMatchedCodes is null
                    ? index.Label
                    : LegacyBoardFilterCopyPresenter.FormatLabelCount(index.Label, classificationMatchedCodes.Count));
            }

            if (!FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.SectorThemeId) &&
                FundSmartPickClassificationCatalog.TryGetSectorTheme(filter.SectorThemeId, out var theme))
            {
                parts.Add(classificationMatchedCodes is null
                    ? theme.Label
                    : LegacyBoardFilterCopyPresenter.FormatLabelCount(theme.Label, classificationMatchedCodes.Count));
            }
        }

        // With no parts, the fixed all-clear text is returned.
        return parts.Count == 0
            ? LegacyBoardFilterCopyPresenter.FilterAll
            : LegacyBoardFilterCopyPresenter.FormatFilterParts(parts);
    }

    public static bool HasActiveClassificationFilter(LegacyBoardFilter filter)
    {
        ArgumentNullException.ThrowIfNull(filter);
        // Active when either the tracked index or the sector theme holds a value that the catalog
        // does not treat as all or empty.
        return !FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.TrackedIndexId) ||
               !FundSmartPickClassificationCatalog.IsAllOrEmpty(filter.SectorThemeId);
    }

    /// <summary>追踪指数筛选选项：来自分类目录。</summary>
    public static IReadOnlyList<LegacyBoardFilterOption> BuildTrackedIndexOptions()
    {
        // The "all" key is the same fallback BuildCurrentFilter uses for this selector; the sector
        // theme options follow the same convention.
        var options = new List<LegacyBoardFilterOption>
        {
            new("all", LegacyBoardFilterCopyPresenter.TrackIndex, LegacyBoardFilterCopyPresenter.NoTrackIndexLimit)
        };

        foreach (var option in FundSmartPickClassificationCatalog.TrackedIndices)
        {
            options.Add(new LegacyBoardFilterOption(option.Id, option.Label, null));
        }

        return options;
    }

    /// <summary>题材分类筛选选项：来自分类目录。</summary>
    public static IReadOnlyList<LegacyBoardFilterOption> BuildSectorThemeOptions()
    {
        var options = new List<LegacyBoardFilterOption>
        {
            new("all", LegacyBoardFilterCopyPresenter.ThemeBoard, LegacyBoardFilterCopyPresenter.NoThemeLimit)
        };

        foreach (var option in FundSmartPickClassificationCatalog.SectorThemes)
        {
            options.Add(new LegacyBoardFilterOption(option.Id, option.Label, null));
        }

        return options;
    }

    public static string BuildCompanyMatchContextKey(
        string companyUid,
        IEnumerable<string> rowCodes)
    {
        ArgumentNullException.ThrowIfNull(rowCodes);
        // Both the uid and the code order shape the key: "u1" with codes 001 and 002 gives
        // "u1|001,002", and the same codes in reverse order give a different key.
        return $"{companyUid}|{string.Join(',', rowCodes)}";
    }

    public static string ResolveSelectedCompanyText(object? selectedItem, string fallbackCompanyUid)
    {
        // Falls back to the uid when the selection is not an option or its text is blank.
        if (selectedItem is LegacyBoardFilterOption option &&
            !string.IsNullOrWhiteSpace(option.Text))
        {
            return option.Text;
        }

        return fallbackCompanyUid;
    }

    public static string ResolveSelectedCompanyHint(object? selectedItem)
    {
        // Returns an empty string, never null, when no usable hint exists.
        if (selectedItem is LegacyBoardFilterOption option &&
            !string.IsNullOrWhiteSpace(option.Hint))
        {
            return option.Hint;
        }

        return string.Empty;
    }

    public static string ResolveDisplayInvestType(string? investType, string? investStyle)
    {
        return FundInvestTypeDisplayResolver.ResolveDisplayInvestType(investType, investStyle);
    }

    public static string ResolveFallbackInvestType(int displayIndex)
    {
        // Cycles through four types by index: index 5 gives 5 % 4 = 1, the hybrid type. A negative
        // index gives a negative remainder, which lands on the default branch.
        return (displayIndex % 4) switch
        {
            0 => "MIVAREL",
            1 => LegacyBoardFilterCopyPresenter.Hybrid,
            2 => LegacyBoardFilterCopyPresenter.Equity,
            _ => LegacyBoardFilterCopyPresenter.FlexibleAllocType,
        };
    }

    public static string ResolveFallbackInvestStyle(int displayIndex)
    {
        // Cycles the same way over five styles; index 7 gives 7 % 5 = 2, the flexible allocation
        // style.
        return (displayIndex % 5) switch
        {
            0 => LegacyBoardFilterCopyPresenter.GrowthType,
            1 => LegacyBoardFilterCopyPresenter.ValueType,
            2 => LegacyBoardFilterCopyPresenter.FlexibleAlloc,
            3 => LegacyBoardFilterCopyPresenter.BalancedType,
            _ => LegacyBoardFilterCopyPresenter.IndexEnhance,
        };
    }

    public static int ResolveTypeTotal(string investType)
    {
        // Returns fixed totals: "MIVAREL" gives 1259, the equity and hybrid copy strings get their
        // own counts, and any other string gives 22098.
        return investType switch
        {
            "MIVAREL" => 1259,
            var type when type == LegacyBoardFilterCopyPresenter.Equity => 4669,
            var type when type == LegacyBoardFilterCopyPresenter.Hybrid => 8891,
            _ => 22098,
        };
    }

    public static IReadOnlyDictionary<string, int?> BuildStrategyTypeIdLookup(
        IReadOnlyList<FundRatingRow>? rows)
    {
        // Null or empty input gives an empty case-insensitive map, not null.
        if (rows is null || rows.Count == 0)
        {
            return new Dictionary<string, int?>(StringComparer.OrdinalIgnoreCase);
        }

        var map = new Dictionary<string, int?>(rows.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var row in rows)
        {
            // The fund code is used only when the primary code is null; a blank primary code stays
            // blank after trimming, and that row is skipped.
            var code = (row.PrimaryFundCode ?? row.FundCode ?? string.Empty).Trim();
            // The first row per code wins, later rows with the same code in any letter case are
            // ignored, and a null id is still stored.
            if (code.Length == 0 || map.ContainsKey(code))
            {
                continue;
            }

            map[code] = row.StrategyTypeId;
        }

        return map;
    }

    public static IReadOnlyDictionary<string, string> BuildStrategyTypeNameLookup(
        IReadOnlyList<FundRatingRow>? rows)
    {
        if (rows is null || rows.Count == 0)
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        // Uses the same key rules as the id lookup, storing the strategy type name instead.
        var map = new Dictionary<string, string>(rows.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var row in rows)
        {
            var code = (row.PrimaryFundCode ?? row.FundCode ?? string.Empty).Trim();
            if (code.Length == 0 || map.ContainsKey(code))
            {
                continue;
            }

            map[code] = row.StrategyTypeName;
        }

        return map;
    }

    private static void ParseStrategyTypeKey(
        string key,
        out int? strategyTypeId,
        out string? privateStrategyLabel)
    {
        strategyTypeId = null;
        privateStrategyLabel = null;

        // A blank key leaves both outputs null.
        if (string.IsNullOrWhiteSpace(key))
        {
            return;
        }

        // The prefix check is ordinal and case-sensitive, so "s:" does not count as the prefix.
        if (key.StartsWith(PrivateStrategyKeyPrefix, StringComparison.Ordinal))
        {
            privateStrategyLabel = key[PrivateStrategyKeyPrefix.Length..].Trim();
            return;
        }

        // Parses as an invariant integer; a non-numeric key, such as a public tab key, leaves both
        // outputs null.
        if (int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))
        {
            strategyTypeId = id;
        }
    }

    private static string ResolveStrategyTypeSummary(int strategyTypeId)
    {
        // Public tab definitions are searched first, matching the id's invariant text against tab
        // keys and skipping theme groups. The collective catalog is searched next, and an id found
        // in neither, say 7, is shown as "7".
        foreach (var definition in GuZhiBoardTabPresenter.DefaultTabOrder)
        {
            if (!definition.IsThemeGroup &&
                string.Equals(definition.Key, strategyTypeId.ToString(CultureInfo.InvariantCulture), StringComparison.Ordinal))
            {
                return definition.Label;
            }
        }

        foreach (var (label, id) in CollectiveFundRatingStrategyCatalog.FilterOptions)
        {
            if (id == strategyTypeId)
            {
                return label;
            }
        }

        return strategyTypeId.ToString(CultureInfo.InvariantCulture);
    }

    private static bool MatchesPrivateStrategyType(LegacyBoardFilterRow row, string label)
    {
        // Builds a minimal rating row holding only the code, strategy name and strategy id, so the
        // private catalog's own matching rule can be reused; a null strategy name becomes empty.
        var view = new FundRatingRow(
            row.Code,
            string.Empty,
            null,
            string.Empty,
            null,
            null,
            null,
            string.Empty,
            row.StrategyTypeName ?? string.Empty,
            row.StrategyTypeId,
            false,
            null,
            row.Code);

        return PrivateFundRatingStrategyCatalog.Matches(view, label);
    }

    private static int CompareZhCnPinyin(string? left, string? right)
    {
        // Null is compared as an empty string, and case is ignored under zh-CN culture rules.
        return ZhCnCompare.Compare(left ?? string.Empty, right ?? string.Empty, CompareOptions.IgnoreCase);
    }

    private static string? NormalizeClassificationFilterId(string? key)
    {
        // Returns the id trimmed, or null for any id that the catalog treats as all or empty.
        return FundSmartPickClassificationCatalog.IsAllOrEmpty(key) ? null : key!.Trim();
    }

    private static string ResolveSelectedFilterKey(object? selectedItem, string fallback)
    {
        if (selectedItem is LegacyBoardFilterOption option &&
            !string.IsNullOrWhiteSpace(option.Key))
        {
            return option.Key;
        }

        return fallback;
    }

    private static LegacyBoardRangeFilter ParseRangeFilter(string key)
    {
        // Keys must match exactly; "riseonly" or any unknown key maps to All.
        return key switch
        {
            "RiseOnly" => LegacyBoardRangeFilter.RiseOnly,
            "FallOnly" => LegacyBoardRangeFilter.FallOnly,
            _ => LegacyBoardRangeFilter.All,
        };
    }

    private static LegacyBoardFavoriteFilter ParseFavoriteFilter(string key)
    {
        // Keys must match exactly; any unknown key maps to All.
        return key switch
        {
            "FavoriteOnly" => LegacyBoardFavoriteFilter.FavoriteOnly,
            "NonFavoriteOnly" => LegacyBoardFavoriteFilter.NonFavoriteOnly,
            _ => LegacyBoardFavoriteFilter.All,
        };
    }

    private static bool MatchesInvestType(LegacyBoardFilterRow row, string selectedInvestType)
    {
        // A match on either the raw type or the display type is enough.
        return ContainsInvestType(row.InvestType, selectedInvestType) ||
               ContainsInvestType(row.DisplayInvestType, selectedInvestType);
    }

    private static bool ContainsInvestType(string? value, string selectedInvestType)
    {
        // A blank value never matches; otherwise the test is a case-insensitive substring check.
        return !string.IsNullOrWhiteSpace(value) &&
               value.Contains(selectedInvestType, StringComparison.OrdinalIgnoreCase);
    }

    private static bool ShouldPreferBoardMainType(string? investType)
    {
        return FundInvestTypeDisplayResolver.ShouldPreferBoardMainType(investType);
    }

    private static decimal TryParseSignedPercent(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return 0m;
        }

        // Strips every percent sign and maps full-width plus and minus to ASCII, so "－0.80%"
        // becomes "-0.80".
        var normalized = value.Trim()
            .Replace("%", string.Empty, StringComparison.Ordinal)
            .Replace("＋", "+", StringComparison.Ordinal)
            .Replace("－", "-", StringComparison.Ordinal);

        // Only a leading sign and a decimal point are allowed. Grouping separators or exponents
        // make the parse fail, which returns 0 just as a blank value does.
        return decimal.TryParse(
            normalized,
            NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
            CultureInfo.InvariantCulture,
            out var parsed)
            ? parsed
            : 0m;
    }
}
