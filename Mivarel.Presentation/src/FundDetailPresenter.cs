/*
 * Builds the fund detail page's view state in stages. BuildFallback or BuildLoaded creates a
 * complete FundDetailState from the home board snapshot: the first adds optional local enrichment
 * and the second adds fetched detail data. BuildWithRail and BuildWithSupplement take an existing
 * state and return a copy with selected fields replaced, so they need a state from one of the
 * first two. Text values pass through blank-aware choosers that trim input and fall back to a
 * later candidate or to '---'. Status text is a base part and one supplement suffix joined by ' |
 * '.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Holds no fields: every method works only on its arguments.
/// </summary>
public sealed class FundDetailPresenter
{
    /// <summary>
    /// Used while real detail is still loading. Price, date and return figures come straight from
    /// the board snapshot, and fields only detail data can fill are '---' or loading text. HasAny
    /// picks which of the two hint lines appears.
    /// </summary>
    public FundDetailState BuildFallback(
        FundBoardSnapshot board,
        FundDetailLocalEnrichment? localEnrichment = null)
    {
        ArgumentNullException.ThrowIfNull(board);

        var enrichment = localEnrichment ?? default;
        // Blank enrichment fields are handled one by one. The subtitle drops the setup date, and
        // company and manager pass '---' to PreferDisplayText as the fallback.
        var subtitle = string.IsNullOrWhiteSpace(enrichment.SetupDateText)
            ? $"{board.InvestType} · {board.InvestStyle}"
            : $"{board.InvestType} · {board.InvestStyle} · {enrichment.SetupDateText.Trim()}";
        var companyDisplay = FundDetailNativeValueTextPresenter.PreferDisplayText(enrichment.CompanyText ?? string.Empty, "---");
        var managerDisplay = FundDetailNativeValueTextPresenter.PreferDisplayText(enrichment.ManagerText ?? string.Empty, "---");
        var hintText = enrichment.HasAny
            ? "正在加载真实基金详情；已用本地档案补关键字段。"
            : "正在加载真实基金详情，当前先显示首页榜单数据。";
        // Arguments are positional, so their order must match FundDetailState's constructor
        // exactly.
        return new FundDetailState(
            $"{board.Name}（{board.Code}）",
            subtitle,
            board.Code,
            board.Name,
            board.InvestType,
            board.InvestStyle,
            board.LatestDate,
            board.LatestNav,
            board.DayCompareText,
            board.WeekCompareText,
            board.MonthCompareText,
            "---",
            "---",
            "---",
            companyDisplay,
            "---",
            managerDisplay,
            "---",
            "---",
            "---",
            "---",
            "---",
            "---",
            hintText,
            $"正在加载：{board.Code} {board.Name}",
            BuildRetiredExternalPageUrlPlaceholder(),
            BuildRetiredExternalPageUrlPlaceholder(),
            board.DayChangeText,
            board.DayRisePctText,
            board.PrevDateText,
            board.PrevNavText,
            board.PrevAccNavText,
            board.QuarterRiseText,
            board.HalfYearRiseText,
            board.YearRiseText,
            board.ThisYearRiseText,
            board.TwoYearRiseText,
            board.ThreeYearRiseText,
            board.FiveYearRiseText,
            board.SinceInceptionRiseText,
            "---",
            "---",
            "---",
            "---",
            "正在加载分红数据",
            "正在加载拆分数据",
            board.AccNav);
    }

    /// <summary>
    /// Detail values win over board values through Pick, but NAV, dates and returns still come from
    /// the board. Allocation, industry and holdings start as empty copy until BuildWithSupplement
    /// fills them, and the status gets the supplement-loading suffix.
    /// </summary>
    public FundDetailState BuildLoaded(
        FundBoardSnapshot board,
        Mivarel.Application.Funds.FundDetailSnapshot detail)
    {
        ArgumentNullException.ThrowIfNull(board);
        ArgumentNullException.ThrowIfNull(detail);

        var fundCode = Pick(detail.FundCode, board.Code);
        // Example: a blank ShortName with board name "Alpha" gives "Alpha", and FullName is used
        // only when both are blank. If all three are blank, Pick returns empty and the title keeps
        // only the bracketed code.
        var shortName = Pick(detail.ShortName, board.Name, detail.FullName);
        var fundType = Pick(detail.FundType, board.InvestType);
        var investStyle = Pick(detail.InvestStyle, board.InvestStyle);
        var subtitle = string.IsNullOrWhiteSpace(detail.SetupDate)
            ? $"{fundType} · {investStyle}"
            : $"{fundType} · {investStyle} · {detail.SetupDate}";

        return new FundDetailState(
            $"{shortName}（{fundCode}）",
            subtitle,
            fundCode,
            shortName,
            fundType,
            investStyle,
            board.LatestDate,
            board.LatestNav,
            board.DayCompareText,
            board.WeekCompareText,
            board.MonthCompareText,
            Pick(detail.InvestTarget, FundDetailEmptyCopyPresenter.InvestTargetEmpty),
            Pick(detail.InvestRange, FundDetailEmptyCopyPresenter.InvestRangeEmpty),
            Pick(detail.RiskLevelMemo, FundDetailEmptyCopyPresenter.RiskLevelMemoEmpty),
            PickCompanyName(detail.CompanyName),
            Pick(detail.TrusteeName, "---"),
            PickManagerName(detail.ManagerNames),
            FundDetailCopyPresenter.ManagerDetailLoading,
            Pick(detail.InvestStrategy, "---"),
            Pick(detail.PerformanceBenchmark, "---"),
            FundDetailEmptyCopyPresenter.AssetAllocationEmpty,
            FundDetailEmptyCopyPresenter.IndustryAllocationEmpty,
            FundDetailEmptyCopyPresenter.HoldingsEmpty,
            FundDetailCopyPresenter.BasicDetailReadyHint,
            BuildStatusText(FundDetailCopyPresenter.FormatDetailLoaded(fundCode, shortName), FundDetailCopyPresenter.SupplementLoading),
            BuildRetiredExternalPageUrlPlaceholder(),
            BuildRetiredExternalPageUrlPlaceholder(),
            board.DayChangeText,
            board.DayRisePctText,
            board.PrevDateText,
            board.PrevNavText,
            board.PrevAccNavText,
            board.QuarterRiseText,
            board.HalfYearRiseText,
            board.YearRiseText,
            board.ThisYearRiseText,
            board.TwoYearRiseText,
            board.ThreeYearRiseText,
            board.FiveYearRiseText,
            board.SinceInceptionRiseText,
            "---",
            "---",
            "---",
            "---",
            "正在加载分红数据",
            "正在加载拆分数据",
            board.AccNav);
    }

    /// <summary>
    /// Replaces only the four rail fields, each with the current value passed as
    /// PreferDisplayText's fallback. The with expression copies every other field unchanged.
    /// </summary>
    public FundDetailState BuildWithRail(FundDetailState current, FundDetailRailSnapshot rail)
    {
        ArgumentNullException.ThrowIfNull(current);
        ArgumentNullException.ThrowIfNull(rail);

        return current with
        {
            LatestShareText = FundDetailNativeValueTextPresenter.PreferDisplayText(rail.LatestShareText, current.LatestShareText),
            HolderCountText = FundDetailNativeValueTextPresenter.PreferDisplayText(rail.HolderCountText, current.HolderCountText),
            CumulativeDividendText = FundDetailNativeValueTextPresenter.PreferDisplayText(rail.CumulativeDividendText, current.CumulativeDividendText),
            PurchaseStatusText = FundDetailNativeValueTextPresenter.PreferDisplayText(rail.PurchaseStatusText, current.PurchaseStatusText)
        };
    }

    /// <summary>
    /// Merges manager, allocation, holdings, dividend and split data into a copy of the current
    /// state. It then rewrites the hint and the status suffix according to whether anything
    /// arrived.
    /// </summary>
    public FundDetailState BuildWithSupplement(FundDetailState current, FundDetailSupplementSnapshot supplement)
    {
        ArgumentNullException.ThrowIfNull(current);
        ArgumentNullException.ThrowIfNull(supplement);
        var managerDisplay = PreferManagerDisplay(supplement.ManagerSummary, current.ManagerText);
        var managerDetailText = BuildManagerDetailText(supplement.ManagerProfiles, current.ManagerDetailText);
        var allocationText = Pick(supplement.AssetAllocationSummary, current.AllocationText);
        var industryAllocationText = Pick(supplement.IndustryAllocationSummary, current.IndustryAllocationText);
        var holdingText = Pick(supplement.HoldingSummary, current.HoldingText);
        // Dividend and split fall back to empty copy, not to the current value, so the loading
        // text from the build methods is always replaced.
        var dividendText = Pick(supplement.DividendSummary, FundDetailEmptyCopyPresenter.DividendEmpty);
        var splitText = Pick(supplement.SplitSummary, FundDetailEmptyCopyPresenter.SplitEmpty);
        // Any manager profile or any non-blank summary counts. This one flag drives both the hint
        // and the status suffix.
        var hasAnySupplement = supplement.ManagerProfiles.Count > 0
            || !string.IsNullOrWhiteSpace(supplement.ManagerSummary)
            || !string.IsNullOrWhiteSpace(supplement.AssetAllocationSummary)
            || !string.IsNullOrWhiteSpace(supplement.IndustryAllocationSummary)
            || !string.IsNullOrWhiteSpace(supplement.HoldingSummary)
            || !string.IsNullOrWhiteSpace(supplement.DividendSummary)
            || !string.IsNullOrWhiteSpace(supplement.SplitSummary);
        return current with
        {
            ManagerText = managerDisplay,
            ManagerDetailText = managerDetailText,
            ManagerProfiles = supplement.ManagerProfiles,
            AllocationText = allocationText,
            IndustryAllocationText = industryAllocationText,
            HoldingText = holdingText,
            DividendText = dividendText,
            SplitText = splitText,
            HintText = hasAnySupplement
                ? "详情补充数据已加载（经理、配置、重仓、分红、拆分）。"
                : FundDetailEmptyCopyPresenter.SupplementMissingHint,
            StatusText = BuildStatusText(current.StatusText, hasAnySupplement ? "补充数据已加载" : "补充数据暂缺")
        };
    }

    /// <summary>
    /// Public entry with a null check over the shared formatter.
    /// </summary>
    public string BuildManagerProfileDetail(FundManagerProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile);
        return FormatManagerProfileDetail(profile);
    }

    /// <summary>
    /// Produces four lines: the name, then tenure | status, then gender | education, then the
    /// biography cut to 160 characters by Truncate.
    /// </summary>
    private static string FormatManagerProfileDetail(FundManagerProfile profile)
    {
        var tenure = string.IsNullOrWhiteSpace(profile.TenureStartDateText) ? FundDetailEmptyCopyPresenter.TenureLabelEmpty : "任职：" + profile.TenureStartDateText;
        var status = string.IsNullOrWhiteSpace(profile.TenureStatusText) ? "状态：未知" : "状态：" + profile.TenureStatusText;
        var gender = string.IsNullOrWhiteSpace(profile.GenderText) ? "性别：未知" : "性别：" + profile.GenderText;
        var education = string.IsNullOrWhiteSpace(profile.EducationText) ? "学历：未知" : "学历：" + profile.EducationText;
        var bio = string.IsNullOrWhiteSpace(profile.BiographyText) ? FundDetailEmptyCopyPresenter.BiographyLabelEmpty : "简介：" + Truncate(profile.BiographyText, 160);
        return $"{profile.Name}\n{tenure} | {status}\n{gender} | {education}\n{bio}";
    }

    /// <summary>
    /// Text the matcher rejects becomes '---'. Otherwise the name is trimmed, and a blank name also
    /// ends as '---'.
    /// </summary>
    private static string PickCompanyName(string companyName)
    {
        if (FundCompanyNameMatcher.IsUnusableCompanyDisplayText(companyName))
        {
            return "---";
        }

        return Pick(companyName ?? string.Empty, "---");
    }

    private static string PickManagerName(string managerNames)
    {
        // Rejects blank text, text containing 加载 and a bare '---', so placeholder or loading
        // values become '---' instead of showing as names.
        if (string.IsNullOrWhiteSpace(managerNames)
            || managerNames.Contains("加载", StringComparison.Ordinal)
            || managerNames.Trim() == "---")
        {
            return "---";
        }

        return managerNames.Trim();
    }

    /// <summary>
    /// Applies PickManagerName's tests plus a 暂无 check, first to preferred and then to fallback.
    /// Example: preferred " 暂无 " with fallback "Manager A" gives "Manager A".
    /// </summary>
    private static string PreferManagerDisplay(string preferred, string fallback)
    {
        if (!string.IsNullOrWhiteSpace(preferred)
            && preferred.Trim() != "---"
            && !preferred.Contains("加载", StringComparison.Ordinal)
            && !preferred.Contains("暂无", StringComparison.Ordinal))
        {
            return preferred.Trim();
        }

        if (!string.IsNullOrWhiteSpace(fallback)
            && fallback.Trim() != "---"
            && !fallback.Contains("加载", StringComparison.Ordinal)
            && !fallback.Contains("暂无", StringComparison.Ordinal))
        {
            return fallback.Trim();
        }

        return "---";
    }

    /// <summary>
    /// Returns the first non-blank value, trimmed, or empty when none qualifies. Example: (" ", " B
    /// ", "C") gives "B".
    /// </summary>
    private static string Pick(params string[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value.Trim();
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Only the first profile is formatted, and an empty list keeps the fallback text.
    /// </summary>
    private static string BuildManagerDetailText(IReadOnlyList<FundManagerProfile> profiles, string fallback)
    {
        if (profiles.Count == 0)
        {
            return fallback;
        }

        return FormatManagerProfileDetail(profiles[0]);
    }

    /// <summary>
    /// Long text keeps maxLength - 1 characters plus an ellipsis. For example, 200 characters at a
    /// limit of 160 give 159 characters and "…", 160 in all.
    /// </summary>
    private static string Truncate(string value, int maxLength)
    {
        if (string.IsNullOrWhiteSpace(value) || value.Length <= maxLength)
        {
            return value;
        }

        return value[..(maxLength - 1)] + "…";
    }

    /// <summary>
    /// Always empty, and both URL slots in each built state receive it.
    /// </summary>
    private static string BuildRetiredExternalPageUrlPlaceholder() => string.Empty;

    /// <summary>
    /// Example: base "Loaded X | 补充数据已加载" with "补充数据暂缺" gives "Loaded X | 补充数据暂缺". A blank base
    /// gives the supplement text alone.
    /// </summary>
    private static string BuildStatusText(string baseStatusText, string supplementStatusText)
    {
        var normalizedBase = string.IsNullOrWhiteSpace(baseStatusText)
            ? string.Empty
            : baseStatusText.Trim();
        // Cutting at an earlier supplement suffix stops repeated calls from stacking suffixes.
        var separatorIndex = normalizedBase.IndexOf(" | 补充数据", StringComparison.Ordinal);
        if (separatorIndex >= 0)
        {
            normalizedBase = normalizedBase[..separatorIndex];
        }

        if (!string.IsNullOrWhiteSpace(normalizedBase))
        {
            return normalizedBase + " | " + supplementStatusText;
        }

        return supplementStatusText;
    }
}
