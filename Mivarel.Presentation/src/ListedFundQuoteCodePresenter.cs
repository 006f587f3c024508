/*
 * Normalizes a quote code by trimming it and upper-casing it, then dropping a leading SH, SZ or
 * BJ. For example, "sh510005" becomes "510005".
 */
using System;

namespace Mivarel.Presentation;

/// <summary>挂牌基金行情用证券代码规范化(与东财分段请求对齐)。</summary>
public static class ListedFundQuoteCodePresenter
{
    /// <summary>去掉 sh510005 / sz159901 等交易所前缀,统一纯 6 位码。</summary>
    public static string StripExchangePrefix(string? raw)
    {
        var text = (raw ?? string.Empty).Trim().ToUpperInvariant();
        // The length check keeps a bare "SH" unchanged rather than reducing it to an empty string.
        // Codes without a prefix are still returned upper-cased.
        if (text.Length > 2 &&
            (text.StartsWith("SH", StringComparison.Ordinal) ||
             text.StartsWith("SZ", StringComparison.Ordinal) ||
             text.StartsWith("BJ", StringComparison.Ordinal)))
        {
            return text[2..];
        }

        return text;
    }
}
