/*
 * Matches and resolves fund-company names, and rejects text that cannot serve as a company name.
 * Names are normalised by trimming and stripping one known legal suffix, then compared by
 * case-insensitive containment in either direction. TryGetShortName instead does exact ordinal
 * lookups against the company list, and TryResolveFromFundName picks the longest company name
 * found inside a fund name. IsUnusableCompanyDisplayText screens out placeholders, loading text
 * and organisation forms before lookup.
 */
using System.Linq;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundCompanyNameMatcher
{
    /// <summary>
    /// Normalize stops at the first suffix that matches, so longer suffixes must come before
    /// shorter ones that end them: "X基金管理有限公司" strips to "X" only because it is tested before
    /// "有限公司".
    /// </summary>
    private static readonly string[] Suffixes =
    {
        "基金管理有限公司",
        "基金管理股份有限公司",
        "资产管理有限公司",
        "管理有限公司",
        "股份有限公司",
        "有限公司",
        "基金"
    };

    public static bool Matches(string? fundCompanyName, string? selectedCompanyText, string? selectedCompanyHint)
    {
        // A blank fund company name never matches; otherwise a match on either the selected text
        // or the hint is enough.
        if (string.IsNullOrWhiteSpace(fundCompanyName))
        {
            return false;
        }

        var normalized = Normalize(fundCompanyName);
        return MatchesToken(normalized, selectedCompanyText) || MatchesToken(normalized, selectedCompanyHint);
    }

    /// <summary>
    /// 详情接口返回的组织形式（契约型开放式、MIVAREL 等），不可当作基金公司简称展示或用于匹配。
    /// </summary>
    public static bool IsLikelyFundOrganizationForm(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        var text = value.Trim();
        // Exact known organisation forms match, and so does any other text containing 契约型, 开放式 or
        // 封闭式.
        return text switch
        {
            "契约型开放式" or "契约型封闭式" or "契约型" or "开放式" or "封闭式"
                or "券商集合理财" or "MIVAREL" or "LOF" or "ETF联接" or "指数型" or "未分类" => true,
            _ => text.Contains("契约型", StringComparison.Ordinal)
                 || text.Contains("开放式", StringComparison.Ordinal)
                 || text.Contains("封闭式", StringComparison.Ordinal)
        };
    }

    public static bool IsUnusableCompanyDisplayText(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return true;
        }

        var text = value.Trim();
        // The "---" placeholder, the no-company text and any text containing 加载 (loading) all
        // count as unusable.
        if (text is "---" or "暂无管理公司" || text.StartsWith("正在加载", StringComparison.Ordinal)
            || text.Contains("加载", StringComparison.Ordinal))
        {
            return true;
        }

        // Non-placeholder text is still unusable when it is an organisation form rather than a
        // company name.
        return IsLikelyFundOrganizationForm(text);
    }

    /// <summary>将已知基金公司全称/简称规范为全局简称。</summary>
    public static bool TryGetShortName(
        string? companyText,
        IReadOnlyList<FundCompanyOption>? companies,
        out string shortName)
    {
        shortName = string.Empty;
        // Unusable text, a null list or an empty list return false with shortName left empty.
        if (IsUnusableCompanyDisplayText(companyText) || companies == null || companies.Count == 0)
        {
            return false;
        }

        var trimmed = companyText!.Trim();
        // Short names are checked across every company before any full name, so a short-name hit
        // always wins; comparison is exact, case-sensitive and strips no suffix.
        foreach (var company in companies)
        {
            if (!string.IsNullOrWhiteSpace(company.ShortName)
                && string.Equals(company.ShortName.Trim(), trimmed, StringComparison.Ordinal))
            {
                shortName = company.ShortName.Trim();
                return true;
            }
        }

        foreach (var company in companies)
        {
            if (!string.IsNullOrWhiteSpace(company.FullName)
                && string.Equals(company.FullName.Trim(), trimmed, StringComparison.Ordinal))
            {
                // A full-name hit returns that company's short name, or the trimmed full name when
                // the short name is blank.
                shortName = string.IsNullOrWhiteSpace(company.ShortName)
                    ? company.FullName.Trim()
                    : company.ShortName.Trim();
                return true;
            }
        }

        return false;
    }

    /// <summary>从基金简称推断基金公司展示名（取匹配到的最长公司名）。</summary>
    public static bool TryResolveFromFundName(
        string? fundName,
        IReadOnlyList<FundCompanyOption>? companies,
        out string displayName)
    {
        displayName = string.Empty;
        if (string.IsNullOrWhiteSpace(fundName) || companies == null || companies.Count == 0)
        {
            return false;
        }

        var matchLength = 0;
        string? bestDisplay = null;
        var normalizedFund = Normalize(fundName);

        foreach (var company in companies)
        {
            string? candidateDisplay = null;
            var candidateLength = 0;

            // Each company's short name is tried first, and its full name is tried only when the
            // short name does not match.
            if (!string.IsNullOrWhiteSpace(company.ShortName)
                && MatchesToken(normalizedFund, company.ShortName))
            {
                candidateDisplay = company.ShortName.Trim();
                candidateLength = candidateDisplay.Length;
            }
            else if (!string.IsNullOrWhiteSpace(company.FullName)
                     && MatchesToken(normalizedFund, company.FullName))
            {
                candidateDisplay = company.FullName.Trim();
                candidateLength = candidateDisplay.Length;
            }

            // The strict comparison keeps the earlier company on a tie. With short names "AB" and
            // "ABC" both inside the fund name "ABC成长", "ABC" wins with length 3. Length is
            // measured on the trimmed display text, not the normalised form.
            if (candidateDisplay != null && candidateLength > matchLength)
            {
                matchLength = candidateLength;
                bestDisplay = candidateDisplay;
            }
        }

        if (string.IsNullOrWhiteSpace(bestDisplay))
        {
            return false;
        }

        displayName = bestDisplay;
        return true;
    }

    private static bool MatchesToken(string normalizedCompany, string? candidate)
    {
        var normalizedCandidate = Normalize(candidate);
        // An empty normalised candidate is rejected here, since every string contains the empty
        // string.
        if (string.IsNullOrWhiteSpace(normalizedCandidate))
        {
            return false;
        }

        // Containment runs both ways, so "X" matches "X成长" and "X成长" also matches "X".
        return normalizedCompany.Contains(normalizedCandidate, StringComparison.OrdinalIgnoreCase)
               || normalizedCandidate.Contains(normalizedCompany, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Trims the value, removes at most one suffix, then trims again, so " X有限公司 " becomes "X";
    /// null becomes empty.
    /// </summary>
    private static string Normalize(string? value)
    {
        var text = (value ?? string.Empty).Trim();
        foreach (var suffix in Suffixes)
        {
            if (text.EndsWith(suffix, StringComparison.Ordinal))
            {
                text = text[..^suffix.Length];
                break;
            }
        }

        return text.Trim();
    }
}
