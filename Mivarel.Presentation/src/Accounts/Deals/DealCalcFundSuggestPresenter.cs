/*
 * Turns fund-code suggestion text into six-digit codes, and formats and parses net values.
 * NormalizeSuggestQuery cleans the text before it is used. ResolveSubmittedQuery then tries three
 * sources in order: an exact catalog hit through the caller's delegate, a keypad-entry lookup, and
 * finally the first word of the text. The class keeps no state, so every result depends only on
 * the arguments and on what the delegate returns.
 */
using System.Globalization;

namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>交易计算中基金代码输入建议的纯文本转换，以及净值的格式化与解析。</summary>
public static class DealCalcFundSuggestPresenter
{
    /// <summary>规范化建议查询：去除首尾空白与单引号（含中文单引号）。</summary>
    public static string NormalizeSuggestQuery(string raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
            return string.Empty;
        // Trim runs before the quotes are removed, so spaces inside quotes survive. For example, "
        // '  000001' " becomes "  000001".
        return raw.Trim()
            .Replace("'", string.Empty, StringComparison.Ordinal)
            .Replace("’", string.Empty, StringComparison.Ordinal)
            .Replace("‘", string.Empty, StringComparison.Ordinal);
    }

    /// <summary>是否为恰好 6 位的十进制数字代码。</summary>
    public static bool IsCompleteSixDigitCode(string text)
    {
        if (string.IsNullOrEmpty(text) || text.Length != 6)
            return false;
        foreach (char c in text)
        {
            // Only ASCII '0'..'9' pass, so full-width digits are rejected.
            if (c is < '0' or > '9')
                return false;
        }

        return true;
    }

    /// <summary>
    /// 规范化建议文本后，取首个空格前的部分作为代码
    ///（例：<c>"000001  基金"</c> => <c>"000001"</c>）。长度不为 6 时返回 <c>null</c>。
    /// </summary>
    public static string? TryParseCodeFromSuggestText(string? text)
    {
        var q = NormalizeSuggestQuery(text ?? string.Empty);
        if (q.Length == 0)
            return null;
        int sp = q.IndexOf(' ');
        // When the space is at index 0 (possible after quote removal), the whole string is kept
        // and usually fails the length test. Only the length is tested, so any six-character head
        // passes.
        var head = sp > 0 ? q[..sp].Trim() : q;
        if (head.Length != 6)
            return null;
        return head;
    }

    /// <summary>长度为 6 且能解析到基金名称时视为精确命中。</summary>
    /// <param name="text">已由 <see cref="NormalizeSuggestQuery"/> 规范化的查询文本，不可为 <c>null</c>。</param>
    public static bool IsExactCatalogHit(string text, Func<string, (string Name, bool FromTag)> resolveFundMeta)
        => text.Length == 6 && resolveFundMeta is not null && !string.IsNullOrEmpty(resolveFundMeta(text).Name);

    /// <summary>
    /// 所选条目为 <see cref="FundKeypadEntry"/> 时直接取其代码；
    /// 否则从条目文本（无条目时用输入框文本）中解析代码。
    /// </summary>
    public static string? TryResolveChosenSuggestion(object? selectedItem, string? boxText)
    {
        if (selectedItem is FundKeypadEntry kb)
            return kb.Code;
        var label = selectedItem?.ToString() ?? boxText;
        return TryParseCodeFromSuggestText(label);
    }

    /// <summary>
    /// 回车提交时解析查询：优先精确命中目录，其次按键盘条目解析代码，最后从文本中解析代码。
    /// </summary>
    public static string? ResolveSubmittedQuery(
        string? queryText,
        string? boxText,
        IReadOnlyList<FundKeypadEntry>? keypadEntries,
        Func<string, (string Name, bool FromTag)>? resolveFundMeta)
    {
        var raw = queryText ?? boxText ?? string.Empty;
        var q = NormalizeSuggestQuery(raw);
        if (q.Length == 0)
            return null;
        // The null-forgiving operator is harmless because IsExactCatalogHit itself returns false
        // for a null delegate.
        if (IsExactCatalogHit(q, resolveFundMeta!))
            return q;
        var digits = FundSpliceSelectTreePresenter.ResolveKeypadCode(q, keypadEntries);
        // A blank keypad result falls through to plain text parsing.
        if (!string.IsNullOrWhiteSpace(digits))
            return digits;
        return TryParseCodeFromSuggestText(q);
    }

    /// <summary>净值显示：非正数或非有限值显示为空，否则最多保留 4 位小数。</summary>
    public static string FormatNetNavDisplay(double nav)
    {
        // NaN already fails nav > 0, and IsInfinity is what rejects positive infinity. For
        // example, 1.23456 displays as "1.2346" and 1.5 as "1.5".
        if (!(nav > 0) || double.IsNaN(nav) || double.IsInfinity(nav))
            return string.Empty;
        return nav.ToString("0.####", CultureInfo.InvariantCulture);
    }

    /// <summary>按固定区域格式解析净值；空文本或解析失败时返回 NaN。</summary>
    public static double ParseNetNav(string? text)
    {
        var s = (text ?? string.Empty).Trim();
        if (s.Length == 0)
            return double.NaN;
        // Float style with the invariant culture accepts a sign, a '.' decimal point and an
        // exponent such as "1e-3". Thousands separators like "1,234" and a ',' decimal point fail
        // and give NaN.
        return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)
            ? v
            : double.NaN;
    }
}
