/*
 * Stores account-grid column widths in one flat map whose keys join a surface key and a column id
 * with a colon. Each width that is kept or resolved is clamped between the column's minimum from
 * AccountTableColumnMinWidthPresenter and MaxWidth. Non-finite saved values are dropped.
 * NormalizeMap cleans a loaded map. ResolveWidths turns saved entries and column defaults into one
 * width per column. UpsertSurface replaces one surface's entries and keeps the others.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>账户面板表格列宽持久化键与解析（纯展示层）。</summary>
public static class AccountTableColumnWidthPersistPresenter
{
    public const string TradeFlow = "tradeFlow";
    public const string CashFlow = "cashFlow";
    public const string ValuationFixed = "valuationFixed";
    public const string ValuationScroll = "valuationScroll";
    public const string FundIntervalFixed = "fundIntervalFixed";
    public const string FundIntervalScroll = "fundIntervalScroll";
    public const string Period = "period";
    public const double MaxWidth = 720;

    public static string BuildKey(string surfaceKey, string columnId) => $"{surfaceKey}:{columnId}";

    public static bool TryParseKey(string? key, out string surfaceKey, out string columnId)
    {
        surfaceKey = string.Empty;
        columnId = string.Empty;
        if (string.IsNullOrWhiteSpace(key)) return false;
        var idx = key.IndexOf(':');
        // IndexOf finds the first colon, so the surface part holds no colon while the column id
        // may. For example, "a:b:c" splits into a and b:c. A key with a leading or trailing colon
        // fails.
        if (idx <= 0 || idx >= key.Length - 1) return false;
        surfaceKey = key[..idx];
        columnId = key[(idx + 1)..];
        return surfaceKey.Length > 0 && columnId.Length > 0;
    }

    public static Dictionary<string, double>? NormalizeMap(IReadOnlyDictionary<string, double>? raw)
    {
        if (raw == null || raw.Count == 0) return null;
        var d = new Dictionary<string, double>(StringComparer.Ordinal);
        foreach (var (k, w) in raw)
        {
            if (!TryParseKey(k, out var sk, out var cid)) continue;
            if (!double.IsFinite(w)) continue;
            var min = AccountTableColumnMinWidthPresenter.Resolve(cid);
            // For example, a saved width of 30 for name rises to 80, and 900 falls to 720.
            var v = Math.Clamp(w, min, MaxWidth);
            d[BuildKey(sk, cid)] = v;
        }

        // A map with no usable entries returns null, just like null or empty input, so callers see
        // one form for nothing saved.
        return d.Count == 0 ? null : d;
    }

    public static bool SurfaceHasSaved(IReadOnlyDictionary<string, double>? saved, string surfaceKey)
    {
        if (saved == null || saved.Count == 0 || string.IsNullOrWhiteSpace(surfaceKey))
            return false;
        var prefix = surfaceKey + ":";
        foreach (var k in saved.Keys)
        {
            if (k.StartsWith(prefix, StringComparison.Ordinal)) return true;
        }

        return false;
    }

    public static double[] ResolveWidths(string surfaceKey, IReadOnlyList<AccountGridColumnDef> columns, IReadOnlyDictionary<string, double>? saved)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(surfaceKey);
        ArgumentNullException.ThrowIfNull(columns);

        var w = new double[columns.Count];
        for (var i = 0; i < columns.Count; i++)
        {
            var c = columns[i];
            var min = AccountTableColumnMinWidthPresenter.Resolve(c.Id);
            // The column's own width is first raised to its minimum. For example, a remark column
            // defined as 40 wide falls back to 120.
            var fallback = Math.Max(c.Width, min);
            var key = BuildKey(surfaceKey, c.Id);
            if (saved != null && saved.TryGetValue(key, out var sw) && double.IsFinite(sw))
                w[i] = Math.Clamp(sw, min, MaxWidth);
            else
                w[i] = Math.Clamp(fallback, min, MaxWidth);
        }

        return w;
    }

    public static Dictionary<string, double> UpsertSurface(
        IReadOnlyDictionary<string, double>? existing,
        string surfaceKey,
        IReadOnlyList<AccountGridColumnDef> columns,
        IReadOnlyList<double> widths)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(surfaceKey);
        ArgumentNullException.ThrowIfNull(columns);
        ArgumentNullException.ThrowIfNull(widths);

        var next = new Dictionary<string, double>(StringComparer.Ordinal);
        if (existing != null)
        {
            var prefix = surfaceKey + ":";
            foreach (var (k, v) in existing)
            {
                // All old entries for this surface are dropped, so a column missing from columns
                // loses its saved width. Malformed keys and non-finite values from other surfaces
                // are discarded as well.
                if (k.StartsWith(prefix, StringComparison.Ordinal)) continue;
                if (!TryParseKey(k, out _, out var cid)) continue;
                if (!double.IsFinite(v)) continue;
                var min = AccountTableColumnMinWidthPresenter.Resolve(cid);
                next[k] = Math.Clamp(v, min, MaxWidth);
            }
        }

        // Columns or widths beyond the shorter list are ignored. A non-finite width leaves its
        // column without an entry.
        var n = Math.Min(columns.Count, widths.Count);
        for (var i = 0; i < n; i++)
        {
            var c = columns[i];
            var cid = c.Id;
            var min = AccountTableColumnMinWidthPresenter.Resolve(cid);
            if (!double.IsFinite(widths[i])) continue;
            next[BuildKey(surfaceKey, cid)] = Math.Clamp(widths[i], min, MaxWidth);
        }

        return next;
    }
}
