/*
 * Maps a fund's invest-type and invest-style text to a risk bucket, an equity-ratio range and a
 * source tag. Both fields are trimmed, joined with a space and matched by case-insensitive
 * substring against keyword groups in a fixed order, so the first matching group wins. Missing,
 * placeholder or unmatched text yields Unknown with the range 0 to 1.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Application.Accounts;

/// <summary>
/// Equity bounds are fractions of one in every profile built here, and Source names the rule that
/// matched.
/// </summary>
public readonly record struct AccountRiskProfile(
    AccountRiskBucket Bucket,
    decimal EquityMinRatio,
    decimal EquityMaxRatio,
    string Source)
{
    /// <summary>true = 已识别类型（非 Unknown）</summary>
    public bool IsClassified => Bucket is not AccountRiskBucket.Unknown;
}

public static class AccountRiskClassifier
{
    /// <summary>
    /// Delegates to the string overload, which treats null fields as empty.
    /// </summary>
    public static AccountRiskProfile Classify(FundCatalogMeta meta)
    {
        return Classify(meta.InvestType, meta.InvestStyle);
    }

    public static AccountRiskProfile Classify(string investType, string investStyle)
    {
        var type = (investType ?? string.Empty).Trim();
        var style = (investStyle ?? string.Empty).Trim();
        var combined = $"{type} {style}".Trim();
        if (combined.Length == 0)
        {
            return Unknown("missing-meta");
        }

        // Any placeholder part makes the result Unknown even when the other field is recognizable,
        // e.g. type 其他 with style 偏股 gives generic-meta.
        if (IsGenericUnknown(type) || IsGenericUnknown(style) || IsGenericUnknown(combined))
        {
            return Unknown("generic-meta");
        }

        if (Has(combined, "货币"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Money, 0m, 0m, "type-money");
        }

        if (Has(combined, "REIT"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Reits, 0m, 0m, "type-reits");
        }

        if (Has(combined, "QDII", "海外", "全球"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Qdii, 0m, 1m, "type-qdii");
        }

        if (Has(combined, "黄金", "白银", "原油", "豆粕", "商品", "有色", "资源"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Commodity, 0m, 0m, "type-commodity");
        }

        if (Has(combined, "FOF", "基金中基金", "另类", "套利", "对冲", "QDLP"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Other, 0m, 1m, "type-other");
        }

        // Style words refine the later 混合 default of 0.30–0.80: type 混合型 with style 偏债 misses 偏股
        // and 平衡, hits 偏债 and gets 0.05–0.30.
        if (Has(combined, "偏股", "激进配置"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Hybrid, 0.60m, 0.95m, "style-equity-tilt");
        }

        if (Has(combined, "平衡"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Hybrid, 0.40m, 0.70m, "style-balanced");
        }

        if (Has(combined, "偏债", "保守配置"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Hybrid, 0.05m, 0.30m, "style-bond-tilt");
        }

        if (Has(combined, "混合", "灵活配置"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Hybrid, 0.30m, 0.80m, "type-hybrid-default");
        }

        // Tested before the bare 债券 token, so 债券型 with style 二级债 becomes BondPlus 0.10–0.40 rather
        // than PureBond.
        if (Has(combined, "可转债", "固收+", "二级债"))
        {
            return new AccountRiskProfile(AccountRiskBucket.BondPlus, 0.10m, 0.40m, "type-bond-plus");
        }

        if (Has(combined, "纯债", "短债", "利率债", "信用债", "中长期债", "债券"))
        {
            return new AccountRiskProfile(AccountRiskBucket.PureBond, 0m, 0.10m, "type-bond");
        }

        // Equity comes last, so an index or MIVAREL name with a bond, commodity or overseas token is
        // bucketed by that token instead.
        if (Has(combined, "股票", "指数", "MIVAREL", "联接"))
        {
            return new AccountRiskProfile(AccountRiskBucket.Equity, 0.80m, 1.00m, "type-equity");
        }

        return Unknown("unrecognized-meta");
    }

    private static bool IsGenericUnknown(string? value)
    {
        // Blank parts are not placeholders; an all-blank input is caught earlier as missing-meta.
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        var normalized = value.Trim();
        return normalized.Equals("其他", StringComparison.OrdinalIgnoreCase)
            || normalized.Equals("None", StringComparison.OrdinalIgnoreCase)
            || normalized.Equals("私募基金", StringComparison.OrdinalIgnoreCase)
            || normalized.Equals("保本型", StringComparison.OrdinalIgnoreCase)
            || normalized.Equals("契约型开放式", StringComparison.OrdinalIgnoreCase);
    }

    private static bool Has(string text, params string[] tokens)
    {
        // One token found anywhere is enough, and ignoring case lets lower-case reit or qdii
        // match.
        return tokens.Any(t => text.Contains(t, StringComparison.OrdinalIgnoreCase));
    }

    private static AccountRiskProfile Unknown(string source)
    {
        // Unknown profiles leave the equity range fully open.
        return new AccountRiskProfile(AccountRiskBucket.Unknown, 0m, 1m, source);
    }
}
