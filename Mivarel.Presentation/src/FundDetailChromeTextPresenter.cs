/*
 * Maps fund detail tab enums to fixed Chinese labels and chooses display names for managers and
 * the fund company from profile snapshots. It also builds the empty-list text and a hint for the
 * same-company peer list. Manager names come from Current or, failing that, from incumbent entries
 * of Managers. Blank, placeholder and duplicate names are dropped, and the rest are joined with
 * "、". All methods are static and keep no state.
 */
using Mivarel.Application.Funds;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Tab labels and peer/company hint copy for fund detail native chrome.</summary>
public static class FundDetailChromeTextPresenter
{
    /// <summary>
    /// Any value without its own arm, including an out-of-range enum value, falls through to
    /// "基金概况".
    /// </summary>
    public static string DescribeTrendOtherInfoTab(FundDetailTrendOtherInfoTab tab) => tab switch
    {
        FundDetailTrendOtherInfoTab.Dividend => "基金分红",
        FundDetailTrendOtherInfoTab.Split => "基金拆分",
        FundDetailTrendOtherInfoTab.Manager => "基金经理",
        FundDetailTrendOtherInfoTab.SubscribeRedeem => "基金费率",
        FundDetailTrendOtherInfoTab.AssetAllocation => "资产配置",
        FundDetailTrendOtherInfoTab.Industry => "行业配置",
        FundDetailTrendOtherInfoTab.Holdings => "重仓持股",
        _ => "基金概况"
    };

    /// <summary>
    /// Every tab other than NavList, including undefined values, is labelled "同公司".
    /// </summary>
    public static string DescribeRailTab(FundDetailNativeRailTab tab)
        => tab == FundDetailNativeRailTab.NavList ? "净值列表" : "同公司";

    /// <summary>
    /// A whitespace-only company counts as missing. Otherwise the company is trimmed before it goes
    /// into the copy.
    /// </summary>
    public static string BuildPeerListEmptyText(string? company)
        => !string.IsNullOrWhiteSpace(company)
            ? FundDetailEmptyCopyPresenter.PeerListEmptyWithCompany(company.Trim())
            : FundDetailEmptyCopyPresenter.PeerListEmptyNoCompany;

    /// <summary>True when hydration output is missing or is a loading/placeholder label.</summary>
    public static bool IsUnusableManagerDisplayText(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return true;
        }

        var t = value.Trim();
        // Checks the trimmed text with ordinal comparison. "---" must match exactly, but "加载" or
        // "暂无" anywhere makes the text unusable, e.g. "张三（暂无）".
        return t == "---"
            || t.StartsWith("正在加载", StringComparison.Ordinal)
            || t.Contains("加载", StringComparison.Ordinal)
            || t.Contains("暂无", StringComparison.Ordinal);
    }

    public static string? PreferFundManagerDisplayName(FundManagerProfileSnapshot profile)
    {
        IReadOnlyList<FundManagerProfileEntry> pick;
        // A non-empty Current list wins even if none of its names are usable. In that case the
        // result is null, with no fallback to Managers.
        if (profile.Current.Count > 0)
        {
            pick = profile.Current;
        }
        else if (profile.Managers.Count > 0)
        {
            // Without current entries, only managers whose TenureStatus passes
            // IsIncumbentTenureStatus are kept.
            pick = profile.Managers
                .Where(e => FundDetailManagerPickPresenter.IsIncumbentTenureStatus(e.TenureStatus))
                .ToList();
        }
        else
        {
            pick = Array.Empty<FundManagerProfileEntry>();
        }

        if (pick.Count == 0)
        {
            return null;
        }

        var names = new List<string>();
        foreach (var entry in pick)
        {
            if (string.IsNullOrWhiteSpace(entry.Name) || IsUnusableManagerDisplayText(entry.Name))
            {
                continue;
            }

            var name = entry.Name.Trim();
            // Dedupes trimmed names ordinally and keeps the order they were first seen. For
            // example, [" 李四", "李四", "王五"] yields "李四、王五".
            if (!names.Contains(name, StringComparer.Ordinal))
            {
                names.Add(name);
            }
        }

        return names.Count > 0 ? string.Join("、", names) : null;
    }

    /// <summary>
    /// Issuer line for company analysis: short name when usable; otherwise the full organisation name.
    /// </summary>
    public static string? PreferFundCompanyDisplayName(FundCompanyProfileSnapshot profile)
    {
        // ShortName is preferred over OrgName. Whichever wins is returned trimmed, and null is
        // returned when neither is usable.
        if (!FundCompanyNameMatcher.IsUnusableCompanyDisplayText(profile.ShortName))
        {
            return profile.ShortName.Trim();
        }

        if (!FundCompanyNameMatcher.IsUnusableCompanyDisplayText(profile.OrgName))
        {
            return profile.OrgName.Trim();
        }

        return null;
    }

    /// <summary>
    /// Neutral hint when the peer list uses a different company than overview/profile (distinct from empty-list copy).
    /// </summary>
    public static string? BuildPeerCompanyHint(
        string? resolvedCompany,
        string? profileCompany,
        string? stateCompanyText)
    {
        // Comparison is case-insensitive on the untrimmed strings. With resolved "A" and profile
        // "B", the result is "B". If the profile matches but the state text differs, the state
        // text is returned. With a null profile, this branch returns that null.
        if (!string.IsNullOrWhiteSpace(resolvedCompany)
            && !string.Equals(resolvedCompany, profileCompany, StringComparison.OrdinalIgnoreCase))
        {
            return profileCompany;
        }

        if (!string.IsNullOrWhiteSpace(resolvedCompany)
            && !string.Equals(resolvedCompany, stateCompanyText, StringComparison.OrdinalIgnoreCase))
        {
            return stateCompanyText;
        }

        // Reached when the resolved company is blank or equals both other values.
        return null;
    }
}
