/*
 * Classifies an external index into one category from its asset class, code, name and UI group.
 * The asset class and group are lower-cased, the code is upper-cased, and the name is only
 * trimmed. Resolve tries the crypto, commodity/spot, Hong Kong, US and A-share tests in that
 * order, and the first match wins: an asset class "us_gold" becomes CommoditySpot, not US.
 * Anything unmatched ends as NonUS. SupportsShort and the two public code predicates are thin
 * helpers over the same rules.
 */
using System;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// 外部指数分类解析。
/// 品种目录优先：<c>assetClass</c> → <c>code</c> → 名称关键词 → <c>uiGroup</c> → 兜底。
/// 图表展示方式与快捷交互由分类决定（见 <see cref="SupportsShort"/>）。
/// </summary>
public static class IndexMarketCategoryResolver
{
    /// <summary>A 股：最近 10 天及表格统计（默认）；其它：全年最大最小及表格统计。</summary>
    /// <remarks>
    /// 兼容旧签名；类型优先用 <see cref="Resolve"/>。
    /// </remarks>
    public static bool SupportsShort(
        string code,
        string? name = null,
        string? uiGroup = null,
        string? assetClass = null)
    {
        // The parameter order differs from Resolve. Every category other than AShare returns true.
        var category = Resolve(assetClass, code, name, uiGroup);
        return category != IndexMarketCategory.AShare;
    }

    /// <summary>A 股指数代码（1A / 1B 前缀或六位数字）。</summary>
    public static bool IsKnownAshareIndexCode(string? code)
    {
        // Examples: "1A0001" and " 000300 " are accepted, but "00030" (five digits) is not. A 1A
        // or 1B prefix passes whatever its length or the characters after it.
        var c = (code ?? string.Empty).Trim().ToUpperInvariant();
        if (string.IsNullOrEmpty(c))
            return false;

        if (c.StartsWith("1A", StringComparison.Ordinal) || c.StartsWith("1B", StringComparison.Ordinal))
            return true;

        if (c.Length == 6)
            return c.All(ch => ch is >= '0' and <= '9');

        return false;
    }

    /// <summary>东方财富行业板块（BK0123 等）。</summary>
    public static bool IsEmIndustryBoardCode(string? code)
    {
        var c = (code ?? string.Empty).Trim().ToUpperInvariant();
        // Needs the BK prefix plus at least four more characters, all ASCII digits. "bk0475"
        // passes after upper-casing; "BK12" and "BK12A4" do not.
        if (c.Length < 6 || !c.StartsWith("BK", StringComparison.Ordinal))
            return false;

        return c.Skip(2).All(ch => ch is >= '0' and <= '9');
    }

    /// <summary>解析外部指数分类；顺序：assetClass → code → 标签语义，最后兜底。</summary>
    public static IndexMarketCategory Resolve(
        string? assetClass,
        string? code,
        string? name,
        string? uiGroup)
    {
        var ac = (assetClass ?? string.Empty).Trim().ToLowerInvariant();
        var c = (code ?? string.Empty).Trim().ToUpperInvariant();
        var n = (name ?? string.Empty).Trim();
        var g = (uiGroup ?? string.Empty).Trim().ToLowerInvariant();

        if (IsCrypto(ac, c, n))
            return IndexMarketCategory.Crypto;
        if (IsCommoditySpot(ac, c, n))
            return IndexMarketCategory.CommoditySpot;
        if (IsHongKong(ac, c, n))
            return IndexMarketCategory.HongKong;
        if (IsUS(ac, c, n))
            return IndexMarketCategory.US;
        // A board code counts as A-share when it is recognised by group, by asset class or by the
        // strict BK-digit pattern.
        if (IsAShare(ac, c, n, g) || IsEmIndustryBoard(ac, c, g))
            return IndexMarketCategory.AShare;

        // Global, European, Japanese and non-US asset classes map explicitly to NonUS before the
        // group check and the final fallback.
        if (g == "global"
            || ac.StartsWith("global", StringComparison.Ordinal)
            || ac.StartsWith("eu_", StringComparison.Ordinal)
            || ac.StartsWith("jp_", StringComparison.Ordinal)
            || ac.StartsWith("non_us", StringComparison.Ordinal)
            || ac.Contains("nonus", StringComparison.Ordinal)
            || ac.Contains("non_us", StringComparison.Ordinal))
        {
            return IndexMarketCategory.NonUS;
        }

        if (g is "board" or "statusbar" or "splice")
            return IndexMarketCategory.AShare;

        return IndexMarketCategory.NonUS;
    }

    private static bool IsCrypto(string ac, string code, string name)
    {
        // These are substring tests, so any asset class containing "btc" or "eth" anywhere counts
        // as crypto.
        if (ac.StartsWith("crypto", StringComparison.Ordinal)
            || ac.Contains("btc", StringComparison.Ordinal)
            || ac.Contains("eth", StringComparison.Ordinal))
        {
            return true;
        }

        if (code is "BTC" or "ETH" or "BTCUSD" or "ETHUSD")
            return true;
        // English names are compared case-insensitively and Chinese names ordinally.
        return name.Contains("比特币", StringComparison.Ordinal)
               || name.Contains("以太", StringComparison.Ordinal)
               || name.Contains("Bitcoin", StringComparison.OrdinalIgnoreCase)
               || name.Contains("Ethereum", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsCommoditySpot(string ac, string code, string name)
    {
        // Besides the keyword substrings, three exact asset classes also mark gold.
        var acMatch = ac.Contains("gold", StringComparison.Ordinal)
                      || ac.Contains("oil", StringComparison.Ordinal)
                      || ac.Contains("soy", StringComparison.Ordinal)
                      || ac.Contains("commodity", StringComparison.Ordinal)
                      || ac.Contains("spot", StringComparison.Ordinal)
                      || ac == "au"
                      || ac == "cm.au"
                      || ac == "xau";

        if (acMatch)
            return true;

        if (code is "AU" or "AG" or "CL" or "SC" or "XAU" or "XAG" or "WTI" or "XAGUSD" or "BRENT" or "SPOTCRUDE")
            return true;

        return name.Contains("黄金", StringComparison.Ordinal)
               || name.Contains("白银", StringComparison.Ordinal)
               || name.Contains("原油", StringComparison.Ordinal);
    }

    private static bool IsHongKong(string ac, string code, string name)
    {
        if (ac.StartsWith("hk", StringComparison.Ordinal)
            || ac.Contains("hongkong", StringComparison.Ordinal)
            || ac.Contains("hong_kong", StringComparison.Ordinal))
        {
            return true;
        }

        if (code is "HSI" or "HSCEI" or "HSTECH")
            return true;
        return name.Contains("恒生", StringComparison.Ordinal)
               || name.Contains("港股", StringComparison.Ordinal);
    }

    private static bool IsUS(string ac, string code, string name)
    {
        if (ac.StartsWith("us", StringComparison.Ordinal)
            || ac.Contains("america", StringComparison.Ordinal))
        {
            return true;
        }

        if (code is "DJI" or "SPX" or "NDX" or "DJIA" or "IXIC" or "NASDAQ" or "US2000" or "SP500")
            return true;
        return name.Contains("道琼斯", StringComparison.Ordinal)
               || name.Contains("纳斯达克", StringComparison.Ordinal)
               || name.Contains("标普", StringComparison.Ordinal)
               || name.Contains("罗素", StringComparison.Ordinal);
    }

    private static bool IsEmIndustryBoard(string ac, string code, string uiGroup)
    {
        var board = uiGroup == "em_board"
                    || ac is "cn_industry" or "em_industry" or "board";

        // && binds tighter than ||. When the group or asset class marks a board, a BK prefix with
        // any suffix is enough; otherwise the code must pass IsEmIndustryBoardCode.
        return board && code.StartsWith("BK", StringComparison.OrdinalIgnoreCase)
            || IsEmIndustryBoardCode(code);
    }

    private static bool IsAShare(string ac, string code, string name, string uiGroup)
    {
        if (ac.StartsWith("cn_", StringComparison.Ordinal)
            || ac is "cn" or "a_share" or "ashare")
        {
            return true;
        }

        // The board, statusbar and splice groups count as A-share regardless of code or name.
        if (uiGroup is "board" or "statusbar" or "splice")
            return true;

        // The code must be at least six uppercase letters or ASCII digits, and it must either
        // start with 1A or 1B or be exactly six digits. "1A0001" passes; "1A-01" does not.
        if (code.Length >= 6 && code.All(ch => char.IsAsciiDigit(ch) || ch is >= 'A' and <= 'Z')
            && (code.StartsWith("1A", StringComparison.Ordinal)
                || code.StartsWith("1B", StringComparison.Ordinal)
                || (code.Length == 6 && code.All(char.IsAsciiDigit))))
        {
            return true;
        }

        // Last resort: common mainland index name keywords.
        return name.Contains("上证", StringComparison.Ordinal)
               || name.Contains("深证", StringComparison.Ordinal)
               || name.Contains("沪深", StringComparison.Ordinal)
               || name.Contains("中证", StringComparison.Ordinal)
               || name.Contains("创业板", StringComparison.Ordinal)
               || name.Contains("科创", StringComparison.Ordinal)
               || name.Contains("北证", StringComparison.Ordinal)
               || name.Contains("中小", StringComparison.Ordinal);
    }
}
