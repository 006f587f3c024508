/*
 * Builds the display model for a fund manager detail view: a bottom info card with the manager's
 * profile, the active-fund and tenure lists, and titles that carry counts. Each field is taken
 * from the profile snapshot first, then from the index-row seed, then from a placeholder, so the
 * view can render from the seed alone before the profile arrives. Both lists are cut to the
 * first-paint cap, but their titles use the full counts. The private helpers treat "---" the same
 * as a blank value, so placeholders are never formatted as real data.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基金经理 uid 详情正文（底部信息卡 + 在管/历史 tab 角标）展示层，文案与 WinUI 壳解耦。
/// </summary>
public static class FundManagerUidDetailPresenter
{
    /// <summary>在管/历史列表首帧截断上限。</summary>
    public const int ListFirstPaintCap = 80;

    /// <summary>
    /// Both arguments may be null. With neither present, the result is the default name, "---"
    /// fields, the empty-biography text and two empty lists with plain titles.
    /// </summary>
    public static FundManagerUidDetailVisual Build(
        Mivarel.Application.Funds.FundManagerUidProfileSnapshot? profile,
        FundManagerIndexRowView? seed = null)
    {
        // Each null-coalescing chain prefers the profile over the seed. A blank but non-null
        // profile value still wins and is not replaced by the seed.
        var managerName = profile?.ManagerName ?? seed?.ManagerName ?? FundManagerUidDetailCopyPresenter.DefaultManagerName;
        var company = profile?.CompanyHint ?? seed?.CompanyHint ?? "---";
        var education = profile?.Education ?? seed?.EducationText ?? "---";
        var tenureText = profile?.FirstTenureDate ?? seed?.FirstTenureDateText ?? "---";
        // A profile star, even a non-positive one, is used as is. Only a null profile star falls
        // back to parsing the seed's star text. Zero, negative or null values all display "---".
        var star = profile?.DisplayStar ?? ParseStar(seed?.StarText);
        var starText = star is > 0
            ? FundRatingColumnCatalog.FormatStarGlyphs(star, false)
            : "---";
        // Biography comes only from the profile. When it is blank, the shared empty-copy text is
        // shown instead of "---".
        var bio = string.IsNullOrWhiteSpace(profile?.Biography)
            ? FundDetailEmptyCopyPresenter.BiographyEmpty
            : profile.Biography.Trim();
        // A positive profile uid wins; otherwise a positive seed uid is used. When neither is
        // positive, MgrUidText is null, not "---".
        var mgrUidText = profile?.MgrUid is > 0
            ? profile.MgrUid.ToString()
            : seed?.MgrUid is > 0 ? seed.MgrUid.ToString() : null;
        // Status is always the active label here. Gender is read only from the profile. StarText
        // is null rather than "---", so the card can hide the star row.
        var managerCard = new FundDetailBottomInfoManagerCard(
            managerName,
            FormatTenureRange(tenureText),
            FundManagerUidDetailCopyPresenter.StatusActive,
            GenderText: NormalizeOptional(profile?.Gender),
            EducationText: NormalizeOptional(education),
            BiographyText: bio,
            AvatarUrl: profile?.AvatarUrl,
            MgrUidText: mgrUidText,
            StarText: starText == "---" ? null : starText);
        // The content is a ManagerCards kind with empty title, header, table and key-value parts.
        // The single manager card is its only payload.
        var content = new FundDetailBottomInfoContent(
            FundDetailBottomInfoContentKind.ManagerCards,
            string.Empty,
            Array.Empty<string>(),
            Array.Empty<FundDetailBottomInfoTableRow>(),
            Array.Empty<FundDetailBottomInfoKvItem>(),
            new[] { managerCard });
        // The title uses the full count, and the rows use at most the first 80. For example, 120
        // active funds give 80 rows under a title formatted with 120.
        var activeTotal = profile?.ActiveFunds.Count ?? 0;
        IReadOnlyList<FundManagerUidActiveFundVisual> activeRows = activeTotal <= 0
            ? Array.Empty<FundManagerUidActiveFundVisual>()
            : profile!.ActiveFunds.Take(ListFirstPaintCap).Select(row =>
            {
                return new FundManagerUidActiveFundVisual(
                    row.FundCode,
                    row.FundName,
                    row.FundType,
                    FundManagerProductReturnFormatter.FormatHblText(row.IsActiveEquity, row.Hbl),
                    FundManagerProductReturnFormatter.ResolveHblBrushHex(row.IsActiveEquity, row.Hbl),
                    FundManagerProductReturnFormatter.FormatPeerText(row.IsActiveEquity, row.PeerPctHbl),
                    FundManagerProductReturnFormatter.FormatStarText(row.IsActiveEquity, row.TenureStar),
                    row.FundTypeTags);
            }).ToList();
        var tenureTotal = profile?.Tenures.Count ?? 0;
        IReadOnlyList<FundManagerUidTenureVisual> tenureRows = tenureTotal <= 0
            ? Array.Empty<FundManagerUidTenureVisual>()
            : profile!.Tenures.Take(ListFirstPaintCap).Select(row =>
            {
                return new FundManagerUidTenureVisual(
                    row.FundCode,
                    row.FundName,
                    FormatTenurePair(row.TenureStart, row.TenureEnd),
                    string.IsNullOrWhiteSpace(row.TenureStatus) ? "---" : row.TenureStatus.Trim(),
                    FundManagerProductReturnFormatter.FormatHblText(row.IsActiveEquity, row.Hbl),
                    FundManagerProductReturnFormatter.ResolveHblBrushHex(row.IsActiveEquity, row.Hbl),
                    FundManagerProductReturnFormatter.FormatPeerText(row.IsActiveEquity, row.PeerPctHbl),
                    FundManagerProductReturnFormatter.FormatStarText(row.IsActiveEquity, row.TenureStar),
                    row.FundTypeTags,
                    string.IsNullOrWhiteSpace(row.FundType) ? "---" : row.FundType.Trim());
            }).ToList();
        // The rating-date hint is only produced for a non-blank RatingDate. Otherwise it is empty
        // and adds nothing to the subtitle.
        var ratingHint = string.IsNullOrWhiteSpace(profile?.RatingDate)
            ? string.Empty
            : FundManagerUidDetailCopyPresenter.FormatRatingDateHint(profile!.RatingDate!);
        var companyLine = string.IsNullOrWhiteSpace(company) || company == "---"
            ? string.Empty
            : company.Trim();
        // With a company, the hint is appended directly and no separator is added here. Without
        // one, spaces and '·' are trimmed from both ends of the hint. If the hint is empty too,
        // the subtitle becomes "---".
        var subtitle = string.IsNullOrWhiteSpace(companyLine)
            ? string.IsNullOrWhiteSpace(ratingHint) ? "---" : ratingHint.Trim(' ', '·')
            : companyLine + ratingHint;
        var activeTitle = activeTotal == 0
            ? FundManagerUidDetailCopyPresenter.ActiveFundsTitle
            : FundManagerUidDetailCopyPresenter.FormatActiveFundsTitle(activeTotal);
        // Counts tenures whose trimmed status equals the active label by ordinal comparison. This
        // is independent of ActiveFunds. For example, 10 tenures with 3 active give "10, 3, 7" to
        // the tenures title.
        var activeCount = tenureTotal == 0
            ? 0
            : profile!.Tenures.Count(row => string.Equals(row.TenureStatus?.Trim(), FundManagerUidDetailCopyPresenter.StatusActive, StringComparison.Ordinal));
        var historicalCount = Math.Max(0, tenureTotal - activeCount);
        var tenuresTitle = tenureTotal == 0
            ? FundManagerUidDetailCopyPresenter.TenuresTitle
            : FundManagerUidDetailCopyPresenter.FormatTenuresTitle(tenureTotal, activeCount, historicalCount);
        return new FundManagerUidDetailVisual(
            managerName,
            subtitle,
            content,
            activeRows,
            activeTitle,
            tenureRows,
            tenuresTitle);
    }

    /// <summary>
    /// Reads only the leading digits of the seed star text. "4星" gives 4, while text starting with
    /// a non-digit yields an empty string that fails to parse and returns null. "0" also returns
    /// null.
    /// </summary>
    private static int? ParseStar(string? starText)
    {
        if (string.IsNullOrWhiteSpace(starText) || starText == "---")
        {
            return null;
        }

        var digits = new string(starText.TakeWhile(char.IsDigit).ToArray());
        return int.TryParse(digits, out var value) && value > 0 ? value : null;
    }

    private static string FormatTenureRange(string firstTenure)
    {
        if (string.IsNullOrWhiteSpace(firstTenure) || firstTenure == "---")
        {
            return "---";
        }

        return FundManagerUidDetailCopyPresenter.FormatTenureUntilNow(firstTenure.Trim());
    }

    /// <summary>
    /// If the start is missing, the end alone is returned, or "---" when both are missing. A
    /// missing end, or one equal to the until-now label, gives the open-ended form. Otherwise the
    /// result is "start — end".
    /// </summary>
    private static string FormatTenurePair(string? start, string? end)
    {
        var s = NormalizeOptional(start, string.Empty);
        var e = NormalizeOptional(end, string.Empty);
        if (string.IsNullOrWhiteSpace(s))
        {
            return string.IsNullOrWhiteSpace(e) ? "---" : e;
        }

        if (string.IsNullOrWhiteSpace(e) || e == FundManagerUidDetailCopyPresenter.UntilNow)
        {
            return FundManagerUidDetailCopyPresenter.FormatTenureUntilNow(s);
        }

        return s + " — " + e;
    }

    /// <summary>
    /// Blank or "---" input returns the fallback; anything else is trimmed. FormatTenurePair passes
    /// an empty fallback so it can test for blanks itself.
    /// </summary>
    private static string NormalizeOptional(string? value, string fallback = "---")
    {
        if (string.IsNullOrWhiteSpace(value) || value == "---")
        {
            return fallback;
        }

        return value.Trim();
    }
}
