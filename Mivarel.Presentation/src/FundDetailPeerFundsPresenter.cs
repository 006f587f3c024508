/*
 * Builds the candidate lists for the detail page's "similar funds" panel: same investment type,
 * same management company, or setup date within one month of the current fund. Each builder passes
 * a predicate to BuildFromCatalog. BuildFromCatalog scans the catalog, skips the current code,
 * fills price fields from boardLookup when a row exists, and fills the extra column through
 * ResolveExtraText for the chosen mode. The scan stops at MaxRows in catalog enumeration order,
 * before any sorting. Callers then order the result with one of the Sort methods and call
 * PrependCurrentFund to flag or insert the current fund. BuildRatingLookup prepares the
 * ratingByCode map used by the star column.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.Funds;
using Mivarel.Domain;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情右侧「相类似基金」候选列表与板块行展示钳制。
/// </summary>
public static class FundDetailPeerFundsPresenter
{
    /// <summary>
    /// Applied while scanning, so the catalog order, not the later sort, decides which candidates
    /// are kept.
    /// </summary>
    public const int MaxRows = 80;

    public static IReadOnlyList<FundDetailPeerFundItem> BuildSameType(
        string currentCode,
        string investType,
        IFundCatalog catalog,
        IReadOnlyDictionary<string, FundDetailPeerFundItem>? boardLookup,
        IReadOnlyDictionary<string, FundRatingRow>? ratingByCode)
    {
        // With a single argument this only trims; a blank type yields an empty list.
        var typeKey = FirstNonEmpty(investType);
        if (string.IsNullOrWhiteSpace(typeKey))
        {
            return Array.Empty<FundDetailPeerFundItem>();
        }

        return BuildFromCatalog(
            currentCode,
            catalog,
            boardLookup,
            ratingByCode,
            shareByCode: null,
            code => catalog.TryGetMeta(code, out var meta)
                ? !IsMoneyType(meta.InvestType)
                    && string.Equals(meta.InvestType, typeKey, StringComparison.OrdinalIgnoreCase)
                : false,
            FundDetailPeerExtraMode.CompanyShort);
    }

    public static IReadOnlyList<FundDetailPeerFundItem> BuildSameCompany(
        string currentCode,
        string companyName,
        string companyHint,
        IFundCatalog catalog,
        IReadOnlyDictionary<string, FundDetailPeerFundItem>? boardLookup,
        IReadOnlyDictionary<string, FundRatingRow>? ratingByCode,
        IReadOnlyDictionary<string, string>? shareByCode = null)
    {
        var companyKey = FirstNonEmpty(companyName);
        if (string.IsNullOrWhiteSpace(companyKey))
        {
            return Array.Empty<FundDetailPeerFundItem>();
        }

        // The hint may be empty; it is passed to the matcher unchanged.
        var hint = FirstNonEmpty(companyHint);
        return BuildFromCatalog(
            currentCode,
            catalog,
            boardLookup,
            ratingByCode,
            shareByCode,
            code => IsSameCompanyPeer(code, companyKey, hint, catalog),
            FundDetailPeerExtraMode.None);
    }

    /// <summary>
    /// A money fund is rejected only when its meta is known. The profile's company name is used
    /// unless the matcher takes it for an organization form. Otherwise the fund name itself is
    /// matched against the company.
    /// </summary>
    private static bool IsSameCompanyPeer(string code, string companyKey, string hint, IFundCatalog catalog)
    {
        if (catalog.TryGetMeta(code, out var meta) && IsMoneyType(meta.InvestType))
        {
            return false;
        }

        if (catalog.TryGetProfile(code, out var profile)
            && !string.IsNullOrWhiteSpace(profile.CompanyName)
            && !FundCompanyNameMatcher.IsLikelyFundOrganizationForm(profile.CompanyName!)
            && FundCompanyNameMatcher.Matches(profile.CompanyName!, companyKey, hint))
        {
            return true;
        }

        return catalog.TryGetName(code, out var name)
               && FundCompanyNameMatcher.Matches(name, companyKey, hint);
    }

    public static IReadOnlyList<FundDetailPeerFundItem> BuildSamePeriod(
        string currentCode,
        int? setupYmd,
        IFundCatalog catalog,
        IReadOnlyDictionary<string, FundDetailPeerFundItem>? boardLookup,
        IReadOnlyDictionary<string, FundRatingRow>? ratingByCode)
    {
        // setupYmd is a yyyymmdd integer; a missing, non-positive or invalid value yields an empty
        // list.
        if (!setupYmd.HasValue || setupYmd.Value <= 0 || !TryParseYmd(setupYmd.Value, out var anchor))
        {
            return Array.Empty<FundDetailPeerFundItem>();
        }

        // The window is open at both ends and AddMonths clamps to month end. Example: anchor
        // 2020-03-31 gives min 2020-02-29 and max 2020-04-30, so only setup dates strictly between
        // those two dates pass.
        var min = anchor.AddMonths(-1);
        var max = anchor.AddMonths(1);
        return BuildFromCatalog(
            currentCode,
            catalog,
            boardLookup,
            ratingByCode,
            shareByCode: null,
            code =>
            {
                    // Funds without a parsable setup date are dropped before the money-type check.
                    if (!catalog.TryGetProfile(code, out var profile)
                        || !profile.SetupDateYyyymmdd.HasValue
                        || !TryParseYmd(profile.SetupDateYyyymmdd.Value, out var setupDate))
                    {
                        return false;
                    }

                    if (catalog.TryGetMeta(code, out var meta) && IsMoneyType(meta.InvestType))
                    {
                        return false;
                    }

                    return setupDate > min && setupDate < max;
                },
            FundDetailPeerExtraMode.SetupDate);
    }

    public static FundDetailPeerFundItem FromBoard(
        string code,
        string name,
        string latestNav,
        string dayRise,
        string extra)
    {
        // The dashed text is passed to the color lookup, so a blank rise and "---" get the same
        // color.
        var day = BlankToDash(dayRise);
        return new FundDetailPeerFundItem(
            code,
            string.IsNullOrWhiteSpace(name) ? code : name,
            BlankToDash(latestNav),
            day,
            BlankToDash(extra),
            IsCurrent: false,
            DayRiseColorHex: ResolveDayRiseColorHex(day),
            ExtraColorHex: "#D4AF37");
    }

    /// <summary>当日涨跌幅 降序，今天涨最多排最前。</summary>
    public static IReadOnlyList<FundDetailPeerFundItem> SortByDayRiseDesc(
        IReadOnlyList<FundDetailPeerFundItem>? items)
    {
        // A null list returns an empty array. A list of zero or one item is returned as the same
        // instance.
        if (items == null || items.Count <= 1)
        {
            return items ?? Array.Empty<FundDetailPeerFundItem>();
        }

        // Unparsable rises sort as 0, among unchanged funds. Ties are broken by code so the order
        // is stable across refreshes.
        return items
            .OrderByDescending(item => ParseDayRiseSigned(item.DayRiseText))
            .ThenBy(item => item.Code, StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    /// <summary>
    /// 「在同期募集中发行」：按募集时间 升序，最早成立优先。
    /// 与场内当日涨跌幅排序无关。
    /// </summary>
    public static IReadOnlyList<FundDetailPeerFundItem> SortBySetupDateAsc(
        IReadOnlyList<FundDetailPeerFundItem>? items)
    {
        if (items == null || items.Count <= 1)
        {
            return items ?? Array.Empty<FundDetailPeerFundItem>();
        }

        // Missing or unparsable dates map to int.MaxValue and sort last.
        return items
            .OrderBy(item => ParseSetupDateSortKey(item.ExtraText))
            .ThenBy(item => item.Code, StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    /// <summary>同管理人优先，其次当日涨跌幅 降序。</summary>
    public static IReadOnlyList<FundDetailPeerFundItem> SortByCompanyThenDayRiseDesc(
        IReadOnlyList<FundDetailPeerFundItem>? items)
    {
        if (items == null || items.Count <= 1)
        {
            return items ?? Array.Empty<FundDetailPeerFundItem>();
        }

        // Missing companies map to U+FFFF, which sorts after ordinary names. Within one company,
        // the day rise orders the rows.
        return items
            .OrderBy(item => NormalizeCompanySortKey(item.ExtraText), StringComparer.OrdinalIgnoreCase)
            .ThenByDescending(item => ParseDayRiseSigned(item.DayRiseText))
            .ThenBy(item => item.Code, StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    /// <summary>按最新份额（亿份）降序。</summary>
    public static IReadOnlyList<FundDetailPeerFundItem> SortByShareDesc(
        IReadOnlyList<FundDetailPeerFundItem>? items)
    {
        if (items == null || items.Count <= 1)
        {
            return items ?? Array.Empty<FundDetailPeerFundItem>();
        }

        return items
            .OrderByDescending(item => ParseShareYiSortKey(item.ExtraText))
            .ThenBy(item => item.Code, StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    public static string ResolveDayRiseColorHex(string? dayRiseText)
    {
        var sign = ParseDayRiseSigned(dayRiseText);
        return FundDetailMfcSignedColorPresenter.ResolveBrushHex(dayRiseText, sign);
    }

    /// <summary>
    /// Trailing '%' is stripped, and NumberStyles.Float accepts a sign, decimal point and exponent
    /// but no thousands separators. Example: "-0.85%" gives -0.85.
    /// </summary>
    private static double ParseDayRiseSigned(string? text)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return 0;
        }

        return double.TryParse(
            text.Trim().TrimEnd('%'),
            NumberStyles.Float,
            CultureInfo.InvariantCulture,
            out var v)
            ? v
            : 0;
    }

    /// <summary>「yyyy-MM-dd」取募集日；缺失排最后。</summary>
    private static int ParseSetupDateSortKey(string? text)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return int.MaxValue;
        }

        if (DateTime.TryParse(
                text.Trim(),
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var dt))
        {
            // Packs the date into a sortable integer, e.g. 2021-06-30 becomes 20210630.
            return dt.Year * 10_000 + dt.Month * 100 + dt.Day;
        }

        return int.MaxValue;
    }

    private static string NormalizeCompanySortKey(string? text)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return "\uFFFF";
        }

        return text.Trim();
    }

    private static double ParseShareYiSortKey(string? text)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            // Negative infinity puts missing shares last in the descending sort.
            return double.NegativeInfinity;
        }

        var body = text.Trim();
        // A trailing 亿 unit is dropped, so "12.5亿" gives 12.5.
        if (body.EndsWith('亿'))
        {
            body = body[..^1].Trim();
        }

        return double.TryParse(body, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)
            ? v
            : double.NegativeInfinity;
    }

    public static IReadOnlyDictionary<string, FundRatingRow>? BuildRatingLookup(
        IReadOnlyList<FundRatingRow>? rows)
    {
        // Returns an empty map, never null, even though the return type allows null.
        if (rows == null || rows.Count == 0)
        {
            return new Dictionary<string, FundRatingRow>(StringComparer.OrdinalIgnoreCase);
        }

        var map = new Dictionary<string, FundRatingRow>(rows.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var row in rows)
        {
            var code = PrimaryCode(row);
            // The first row for a code wins; later duplicates, compared case-insensitively, are
            // ignored.
            if (string.IsNullOrWhiteSpace(code) || map.ContainsKey(code))
            {
                continue;
            }

            map[code] = row;
        }

        return map;
    }

    /// <summary>候选列表排序后，将当前基金置于首位。</summary>
    public static IReadOnlyList<FundDetailPeerFundItem> PrependCurrentFund(
        IReadOnlyList<FundDetailPeerFundItem> peers,
        string? currentCode,
        IFundCatalog catalog,
        IReadOnlyDictionary<string, FundDetailPeerFundItem>? boardLookup,
        IReadOnlyDictionary<string, FundRatingRow>? ratingByCode,
        FundDetailPeerExtraMode extraMode = FundDetailPeerExtraMode.RatingStar,
        IReadOnlyDictionary<string, string>? shareByCode = null)
    {
        // A blank code returns the list untouched, leaving any IsCurrent flags as they were.
        if (string.IsNullOrWhiteSpace(currentCode))
        {
            return peers;
        }

        var code = currentCode.Trim();
        // When the current fund is already a candidate it keeps its sorted position. A copied list
        // has IsCurrent set on that item only.
        if (peers.Any(item => string.Equals(item.Code, code, StringComparison.OrdinalIgnoreCase)))
        {
            return peers.Select(item => item with
            {
                IsCurrent = string.Equals(item.Code, code, StringComparison.OrdinalIgnoreCase),
            }).ToList();
        }

        // Otherwise the current fund is built the same way as a candidate and inserted at index 0.
        var name = catalog.TryGetName(code, out var catalogName) && !string.IsNullOrWhiteSpace(catalogName)
            ? catalogName
            : code;
        var extraText = ResolveExtraText(code, catalog, ratingByCode, shareByCode, extraMode);

        FundDetailPeerFundItem current;
        if (boardLookup != null && boardLookup.TryGetValue(code, out var boardRow))
        {
            current = boardRow with
            {
                Name = string.IsNullOrWhiteSpace(boardRow.Name) ? name : boardRow.Name,
                ExtraText = extraText,
                IsCurrent = true,
                DayRiseColorHex = ResolveDayRiseColorHex(boardRow.DayRiseText),
                ExtraColorHex = "#D4AF37",
            };
        }
        else
        {
            current = new FundDetailPeerFundItem(
                code,
                name,
                LatestNavText: "---",
                DayRiseText: "---",
                ExtraText: extraText,
                IsCurrent: true,
                DayRiseColorHex: "#F0F0F0",
                ExtraColorHex: "#D4AF37");
        }

        var withCurrent = new List<FundDetailPeerFundItem>(peers.Count + 1) { current };
        withCurrent.AddRange(peers);
        return withCurrent;
    }

    private static IReadOnlyList<FundDetailPeerFundItem> BuildFromCatalog(
        string currentCode,
        IFundCatalog catalog,
        IReadOnlyDictionary<string, FundDetailPeerFundItem>? boardLookup,
        IReadOnlyDictionary<string, FundRatingRow>? ratingByCode,
        IReadOnlyDictionary<string, string>? shareByCode,
        Func<string, bool> predicate,
        FundDetailPeerExtraMode extraMode)
    {
        // Throws on a null catalog before any enumeration.
        ArgumentNullException.ThrowIfNull(catalog);
        var list = new List<FundDetailPeerFundItem>(MaxRows);
        foreach (var code in catalog.EnumerateCodes())
        {
            // The current code is compared case-insensitively but is not trimmed here.
            if (string.IsNullOrWhiteSpace(code)
                || string.Equals(code, currentCode, StringComparison.OrdinalIgnoreCase)
                || !predicate(code))
            {
                continue;
            }

            var name = catalog.TryGetName(code, out var catalogName)
                       && !string.IsNullOrWhiteSpace(catalogName)
                ? catalogName
                : code;
            var extraText = ResolveExtraText(code, catalog, ratingByCode, shareByCode, extraMode);
            if (boardLookup != null && boardLookup.TryGetValue(code, out var boardRow))
            {
                list.Add(boardRow with
                {
                    Name = string.IsNullOrWhiteSpace(boardRow.Name) ? name : boardRow.Name,
                    ExtraText = extraText,
                    DayRiseColorHex = ResolveDayRiseColorHex(boardRow.DayRiseText),
                    ExtraColorHex = "#D4AF37",
                });
            }
            else
            {
                list.Add(new FundDetailPeerFundItem(
                    code,
                    name,
                    LatestNavText: "---",
                    DayRiseText: "---",
                    ExtraText: extraText,
                    IsCurrent: false,
                    DayRiseColorHex: "#F0F0F0",
                    ExtraColorHex: "#D4AF37"));
            }

            // Stops right after the MaxRows-th match has been added.
            if (list.Count >= MaxRows)
            {
                break;
            }
        }

        return list;
    }

    public static string ResolvePeerExtraHeaderText(FundDetailPeerExtraMode extraMode) =>
        extraMode switch
        {
            FundDetailPeerExtraMode.None => string.Empty,
            FundDetailPeerExtraMode.SetupDate => FundDetailPeerFundsCopyPresenter.ExtraHeaderSetupDate,
            FundDetailPeerExtraMode.CompanyShort => FundDetailPeerFundsCopyPresenter.ExtraHeaderCompany,
            FundDetailPeerExtraMode.LatestShare => FundDetailPeerFundsCopyPresenter.ExtraHeaderShare,
            _ => FundDetailPeerFundsCopyPresenter.ExtraHeaderStar,
        };

    private static string ResolveExtraText(
        string code,
        IFundCatalog catalog,
        IReadOnlyDictionary<string, FundRatingRow>? ratingByCode,
        IReadOnlyDictionary<string, string>? shareByCode,
        FundDetailPeerExtraMode extraMode)
    {
        if (extraMode == FundDetailPeerExtraMode.None)
        {
            return string.Empty;
        }

        if (extraMode == FundDetailPeerExtraMode.SetupDate)
        {
            if (catalog.TryGetProfile(code, out var profile)
                && profile.SetupDateYyyymmdd.HasValue
                && TryParseYmd(profile.SetupDateYyyymmdd.Value, out var setupDate))
            {
                return setupDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            return "---";
        }

        if (extraMode == FundDetailPeerExtraMode.CompanyShort)
        {
            if (catalog.TryGetProfile(code, out var companyProfile)
                && !string.IsNullOrWhiteSpace(companyProfile.CompanyName))
            {
                return companyProfile.CompanyName!.Trim();
            }

            return "---";
        }

        if (extraMode == FundDetailPeerExtraMode.LatestShare)
        {
            if (shareByCode != null && shareByCode.TryGetValue(code, out var shareText) && !string.IsNullOrWhiteSpace(shareText))
            {
                return BlankToDash(shareText);
            }

            return "---";
        }

        // Star rating is the fallback for every other mode; a fund without a rating row shows
        // "---".
        if (ratingByCode != null && ratingByCode.TryGetValue(code, out var rating))
        {
            return BlankToDash(FundRatingColumnCatalog.FormatStarCellCompact(
                rating.Star,
                rating.IsPassive,
                rating.TrackingGrade));
        }

        return "---";
    }

    /// <summary>
    /// Requires an exact ordinal match after trimming; a null type is never money.
    /// </summary>
    private static bool IsMoneyType(string? investType) =>
        string.Equals(investType?.Trim(), FundDetailPeerFundsCopyPresenter.MoneyType, StringComparison.Ordinal);

    private static string PrimaryCode(FundRatingRow row)
    {
        if (!string.IsNullOrWhiteSpace(row.PrimaryFundCode))
        {
            return row.PrimaryFundCode.Trim();
        }

        // Without a primary code, the part before the first slash is used, e.g. "000001/000002"
        // gives "000001". A slash at index 0 keeps the whole string.
        var code = row.FundCode ?? string.Empty;
        var slash = code.IndexOf('/');
        return slash > 0 ? code[..slash].Trim() : code.Trim();
    }

    private static string FirstNonEmpty(params string?[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value.Trim();
            }
        }

        // Returns an empty string, not "---", so callers can test it with IsNullOrWhiteSpace.
        return string.Empty;
    }

    private static string BlankToDash(string? text) =>
        string.IsNullOrWhiteSpace(text) ? "---" : text.Trim();

    private static bool TryParseYmd(int ymd, out DateTime date)
    {
        date = default;
        var year = ymd / 10_000;
        var month = ymd / 100 % 100;
        var day = ymd % 100;
        // Rejects years before 1990 and out-of-range months or days. Impossible dates such as
        // 20240230 pass this check, so the constructor throws and the catch returns false.
        if (year < 1990 || month is < 1 or > 12 || day is < 1 or > 31)
        {
            return false;
        }

        try
        {
            date = new DateTime(year, month, day);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
