/*
 * Parses trade-date text with the invariant culture and prunes a list in place, so only rows on
 * the latest calendar day remain. PruneKeepingMaxDate parses each distinct string once and gathers
 * rows with a valid date. It then keeps the rows whose day equals the maximum; rows with empty or
 * unparsable text are dropped as well. It returns the number of rows removed.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Board display prune gate: keep per-code rows on the global max latest NAV date (not per-code older).
/// </summary>
public static class BoardTradeDatePrunePresenter
{
    public static bool TryParseTradeDate(string? text, out DateTime date)
    {
        date = default;
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        return DateTime.TryParse(
            text,
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out date);
    }

    /// <summary>
    /// Single-pass prune: find max parsed date, cache parses per unique string, then remove non-max rows.
    /// Drop latestDateIso empty or unparsable.
    /// </summary>
    public static int PruneKeepingMaxDate<T>(List<T> source, Func<T, string> getLatestDate)
    {
        if (source.Count == 0)
        {
            return 0;
        }

        var maxDate = DateTime.MinValue;
        var parsedByText = new Dictionary<string, DateTime>(StringComparer.Ordinal);
        var candidates = new List<(T Item, DateTime DateOnly)>(source.Count);

        foreach (var item in source)
        {
            var text = getLatestDate(item) ?? string.Empty;
            if (!parsedByText.TryGetValue(text, out var parsed))
            {
                if (!TryParseTradeDate(text, out parsed))
                {
                    // MinValue marks a failed parse, so repeated bad strings are skipped later
                    // without being parsed again.
                    parsedByText[text] = DateTime.MinValue;
                    continue;
                }

                parsedByText[text] = parsed;
            }
            else if (parsed == DateTime.MinValue)
            {
                continue;
            }

            // The time of day is dropped, so two timestamps on the same day compare equal and are
            // both kept.
            var dateOnly = parsed.Date;
            candidates.Add((item, dateOnly));
            if (dateOnly > maxDate)
            {
                maxDate = dateOnly;
            }
        }

        // When no row parses, the list is left untouched and 0 is returned, so unparsable rows
        // remain in that case.
        if (maxDate == DateTime.MinValue || candidates.Count == 0)
        {
            return 0;
        }

        // For example, days 10, 12, unparsable, 12 give a max of 12; both day-12 rows are kept and
        // the method returns 2. Membership uses T's default equality.
        var keep = new HashSet<T>();
        foreach (var (item, dateOnly) in candidates)
        {
            if (dateOnly == maxDate)
            {
                keep.Add(item);
            }
        }

        var removed = source.Count;
        source.RemoveAll(item => !keep.Contains(item));
        return removed - source.Count;
    }
}
