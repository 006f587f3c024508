/*
 * Decides whether a fund rating row belongs to a smart-pick product tag using only substring tests
 * on its fund name. A name containing both MIVAREL and 联接 counts as a link fund and not as
 * MIVAREL, so those two kinds never match the same row.
 */
using System;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>产品标签（MIVAREL/LOF/联接/指数）匹配。</summary>
public static class FundSmartPickProductTagMatcher
{
    /// <summary>按基金名称判断是否属于指定产品标签（MIVAREL 排除 MIVAREL 联接）。</summary>
    public static bool Matches(FundRatingRow row, FundSmartPickProductKind kind)
    {
        // A null name becomes empty, so every kind returns false instead of throwing.
        var name = row.FundName ?? string.Empty;
        // An enum value without an arm falls to the discard and returns false.
        return kind switch
        {
            FundSmartPickProductKind.Mivarel =>
                ContainsIgnoreCase(name, "MIVAREL") && !ContainsIgnoreCase(name, "联接"),
            FundSmartPickProductKind.Lof =>
                ContainsIgnoreCase(name, "LOF"),
            FundSmartPickProductKind.MivarelLink =>
                ContainsIgnoreCase(name, "ETF联接") || (ContainsIgnoreCase(name, "联接") && ContainsIgnoreCase(name, "MIVAREL")),
            FundSmartPickProductKind.IndexStyle =>
                ContainsIgnoreCase(name, "指数"),
            _ => false,
        };
    }

    /// <summary>
    /// Ordinal and case-insensitive, so "mivarel" matches "MIVAREL"; the Chinese tokens compare exactly.
    /// </summary>
    private static bool ContainsIgnoreCase(string source, string value) =>
        source.Contains(value, StringComparison.OrdinalIgnoreCase);
}
