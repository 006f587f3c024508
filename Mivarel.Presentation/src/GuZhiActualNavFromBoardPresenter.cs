/*
 * Derives the actual net value, and the day's rise when available, for an estimate date from a
 * single NavBoardRow. It tries the latest date first, then the previous date, and builds a
 * Resolved from whichever one CanShowActual accepts. Number texts are parsed with the invariant
 * culture, and "---" or blank becomes null.
 */
using Mivarel.Application;
using Mivarel.Domain;
using System;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// 估值页「实际」列（及「当日净值涨幅」）只从 <see cref="NavBoardRow" /> 解析：
/// <see cref="NavBoardRow.RiseText" /> / <see cref="NavBoardRow.LatestNav" /> + <see cref="NavBoardRow.LatestDate" /> /
/// <see cref="NavBoardRow.PrevNav" /> + <see cref="NavBoardRow.PrevDate" />。
/// </summary>
public static class GuZhiActualNavFromBoardPresenter
{
    /// <param name="Matched">board 行存在且估算日与其某个净值日期对齐</param>
    /// <param name="RiseAvailable">估算日与 LatestDate 对齐时为 true</param>
    /// <param name="ActualNav">与估算日对齐的实际单位净值；都不对齐时为 null</param>
    /// <param name="RiseText">RiseAvailable 时取行上的 RiseText（去空白），否则为 null</param>
    /// <param name="RisePct">RiseAvailable 时由行上的 RisePctText 解析，否则为 null</param>
    public readonly record struct Resolved(
        bool Matched,
        bool RiseAvailable,
        decimal? ActualNav,
        string? RiseText,
        decimal? RisePct);

    /// <summary>
    /// 按 board 行解析「实际」：估算日对齐 LatestDate → LatestNav；对齐 PrevDate → PrevNav；否则为默认值。
    /// RiseText / RisePct 仅在 RiseAvailable 时有值。
    /// </summary>
    public static Resolved Resolve(int guzhiDateYyyymmdd, NavBoardRow? nav)
    {
        // Returning default gives Matched false, RiseAvailable false and all values null. Any date
        // at or below 19_000_101, including zero, is treated as unusable.
        if (nav is null || guzhiDateYyyymmdd <= 19_000_101)
        {
            return default;
        }

        var latestD = FundGuZhiDisplayRules.TryParseYyyymmdd(nav.LatestDate);
        // The latest date is checked first, so when both dates qualify the latest value wins and
        // the rise fields are filled.
        if (FundGuZhiDisplayRules.CanShowActual(guzhiDateYyyymmdd, latestD))
        {
            return new Resolved(
                Matched: true,
                RiseAvailable: true,
                ActualNav: TryParseNav(nav.LatestNav),
                RiseText: string.IsNullOrWhiteSpace(nav.RiseText) ? null : nav.RiseText.Trim(),
                RisePct: TryParsePercent(nav.RisePctText));
        }

        var prevD = FundGuZhiDisplayRules.TryParseYyyymmdd(nav.PrevDate);
        // A previous-date match gives the value but no rise, because RiseText and RisePctText
        // describe the latest value.
        if (FundGuZhiDisplayRules.CanShowActual(guzhiDateYyyymmdd, prevD))
        {
            return new Resolved(
                Matched: true,
                RiseAvailable: false,
                ActualNav: TryParseNav(nav.PrevNav),
                RiseText: null,
                RisePct: null);
        }

        return default;
    }

    private static decimal? TryParseNav(string? text)
    {
        // A "---" anywhere in the text yields null; parsing is culture-invariant, so "1.2345"
        // reads the same under every locale.
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return null;
        }

        return decimal.TryParse(
            text.Trim(),
            System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture,
            out var d)
            ? d
            : null;
    }

    private static decimal? TryParsePercent(string? text)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return null;
        }

        return decimal.TryParse(
            text.Trim().TrimEnd('%'),
            System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture,
            out var d)
            ? d
            : null;
    }
}
