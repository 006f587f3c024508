/*
 * Turns precomputed tip fields into NavBoardRow objects, either one at a time or as a lookup keyed
 * by code built from a sequence of tuples.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// 精简校准表（左跟踪指数 / 右基金）点选后的 tip 轻量数据复刻。
/// 保持相同的字段切分与空值规整边界，不自行拆分 DB 数据。
/// </summary>
public static class GuZhiNavLookupSlimRowPresenter
{
    /// <summary>
    /// 从已计算好的 tip 字段构建 <see cref="NavBoardRow"/>。
    /// 空白/空值统一规整为 <c>"---"</c>。
    /// </summary>
    public static NavBoardRow FromTipFields(
        string? code,
        string? latestDate,
        string? latestNav,
        string? riseText,
        string? risePctText,
        string? prevDate,
        string? prevNav)
    {
        // Only the previous date and previous NAV become "---" when null or whitespace. The other
        // fields only map null to empty, so whitespace values pass through unchanged.
        return new NavBoardRow
        {
            Code = code ?? string.Empty,
            LatestDate = latestDate ?? string.Empty,
            LatestNav = latestNav ?? string.Empty,
            RiseText = riseText ?? string.Empty,
            RisePctText = risePctText ?? string.Empty,
            PrevDate = string.IsNullOrWhiteSpace(prevDate) ? "---" : prevDate!,
            PrevNav = string.IsNullOrWhiteSpace(prevNav) ? "---" : prevNav!,
        };
    }

    /// <summary>
    /// 从一组已计算字段构建代码 → <see cref="NavBoardRow"/> 查找表（OrdinalIgnoreCase）。
    /// 仅保留首次出现的代码键，忽略空白/空代码。
    /// </summary>
    public static Dictionary<string, NavBoardRow> BuildLookup(
        IEnumerable<(string Code, string? LatestDate, string? LatestNav, string? RiseText, string? RisePctText, string? PrevDate, string? PrevNav)> rows)
    {
        // Throws on a null sequence. Null or blank codes inside the sequence are skipped instead.
        ArgumentNullException.ThrowIfNull(rows);
        var result = new Dictionary<string, NavBoardRow>(StringComparer.OrdinalIgnoreCase);
        foreach (var (code, latestDate, latestNav, riseText, risePctText, prevDate, prevNav) in rows)
        {
            // The first occurrence wins, ignoring case: rows ("abc", …) then ("ABC", …) keep only
            // the first row, stored under "abc".
            if (!string.IsNullOrWhiteSpace(code) && !result.ContainsKey(code))
            {
                result[code] = FromTipFields(code, latestDate, latestNav, riseText, risePctText, prevDate, prevNav);
            }
        }

        return result;
    }
}
