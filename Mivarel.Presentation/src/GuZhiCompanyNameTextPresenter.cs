/*
 * Returns the fund-company column text. A usable stored company name is shortened when a short
 * name is found among the company options. Otherwise the company is inferred from the fund name,
 * and failing that the text is "---".
 */
using System.Collections.Generic;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>校准表「基金公司」列与工具提示共用的展示文案</summary>
public static class GuZhiCompanyNameTextPresenter
{
    /// <summary>
    /// 优先基金表 CompanyName（有简称时返回简称）；缺失时从基金名称推断公司并返回简称（与 <see cref="FundCompanyNameMatcher.TryResolveFromFundName"/> 一致）。
    /// </summary>
    public static string Resolve(FundCatalogProfile profile, IReadOnlyList<FundCompanyOption> companies, string? fundName = null)
    {
        var raw = profile.CompanyName;
        if (!FundCompanyNameMatcher.IsUnusableCompanyDisplayText(raw))
        {
            if (FundCompanyNameMatcher.TryGetShortName(raw, companies, out var shortName))
            {
                return shortName;
            }

            // No short name was found, so the stored name is shown trimmed.
            return raw.Trim();
        }

        if (FundCompanyNameMatcher.TryResolveFromFundName(fundName ?? string.Empty, companies, out var resolved))
        {
            return resolved;
        }

        return "---";
    }
}
