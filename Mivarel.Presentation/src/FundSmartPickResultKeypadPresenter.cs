/*
 * Narrows keypad search hits to funds already in the current smart-pick results. The general
 * keypad filter runs first, then each hit is kept only if its normalized six-digit code is in the
 * result set, stopping at the visible cap.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>智能选基结果区键盘宝：在当前入选结果池内缩窄候选（OR 过滤之上再并）。</summary>
public static class FundSmartPickResultKeypadPresenter
{
    public const int MaxVisibleCandidates = 8;

    /// <summary>与 <see cref="FundKeypadFilterPresenter.Filter"/> 取交集：仅保留当前结果区中的基金。</summary>
    public static IReadOnlyList<FundKeypadEntry> FilterInResults(
        IReadOnlyList<FundKeypadEntry> keypadIndex,
        string query,
        IReadOnlySet<string> resultCodes,
        int maxVisible = MaxVisibleCandidates)
    {
        // An empty index, an empty result set or a non-positive cap returns an empty list before
        // any filtering runs.
        if (keypadIndex.Count == 0 || resultCodes.Count == 0 || maxVisible <= 0)
            return Array.Empty<FundKeypadEntry>();

        var q = (query ?? string.Empty).Trim();
        // A blank query yields nothing rather than the whole result pool.
        if (q.Length == 0)
            return Array.Empty<FundKeypadEntry>();

        var matched = FundKeypadFilterPresenter.Filter(keypadIndex, q);
        if (matched.Count == 0)
            return Array.Empty<FundKeypadEntry>();

        var visible = new List<FundKeypadEntry>(Math.Min(matched.Count, maxVisible));
        // The keypad filter's order is kept; for example, with a cap of 8 and 20 hits, scanning
        // stops once 8 in-result hits are found.
        for (var i = 0; i < matched.Count && visible.Count < maxVisible; i++)
        {
            // Codes that normalize to empty are skipped.
            var code = NormalizeCode(matched[i].Code);
            if (code.Length > 0 && resultCodes.Contains(code))
                visible.Add(matched[i]);
        }

        return visible;
    }

    public static string NormalizeCode(string? code) =>
        FundCodeNormalizer.NormalizeSixDigit(code);
}
