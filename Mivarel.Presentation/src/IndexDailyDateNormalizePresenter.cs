/*
 * Normalizes a raw trade_date string to a date string, trying a compact form first and then
 * general date parsing.
 */
using System;
using System.Globalization;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

/// <summary>日线 trade_date 文案规范化。</summary>
public static class IndexDailyDateNormalizePresenter
{
    public static string Normalize(string? raw)
    {
        var t = (raw ?? string.Empty).Trim();
        // Needs exactly eight characters that NumberStyles.None accepts, which means digits only
        // with no sign or spaces, in yyyyMMdd form.
        if (t.Length == 8
            && long.TryParse(t, NumberStyles.None, CultureInfo.InvariantCulture, out var ymd))
        {
            return IndexDailyCacheMerger.FromYmdInt((int)ymd);
        }

        // Any other text that parses as a date becomes yyyy-MM-dd, and its time part is dropped.
        if (DateTime.TryParse(
                t,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var dt))
        {
            return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // Unparseable input comes back trimmed, and null comes back as an empty string.
        return t;
    }
}
