/*
 * Turns a snapshot version and its section payloads into a title, a summary line and at most three
 * hot items. Build reads only the quote_summary and hot_list sections, parses each as JSON, and
 * silently skips a payload that fails to parse or has the wrong root kind. When no summary
 * fragment results, the summary falls back to a cached-section count.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Mivarel.Presentation;

/// <summary>
/// Defines HomeSnapshotContentState.
/// </summary>
public sealed record HomeSnapshotContentState(
    string TitleText,
    string SummaryText,
    IReadOnlyList<HomeSnapshotHotItem> HotItems);

/// <summary>
/// Defines HomeSnapshotHotItem.
/// </summary>
public sealed record HomeSnapshotHotItem(string Code, string Name, string DisplayText);

/// <summary>
/// Defines HomeSnapshotContentPresenter.
/// </summary>
public sealed class HomeSnapshotContentPresenter
{
    /// <summary>
    /// Invokes the Build operation.
    /// </summary>
    /// <param name="snapshotVersion">The snapshotVersion value.</param>
    /// <param name="sections">The sections value.</param>
    public HomeSnapshotContentState Build(string snapshotVersion, IReadOnlyDictionary<string, string> sections)
    {
        // A blank or whitespace version becomes "unknown", so the title never carries an empty
        // version.
        var normalizedVersion = string.IsNullOrWhiteSpace(snapshotVersion) ? "unknown" : snapshotVersion.Trim();
        var summaryParts = new List<string>();
        var hotItems = new List<HomeSnapshotHotItem>();

        if (sections.TryGetValue("quote_summary", out var quoteSummaryPayload))
        {
            TryAppendQuoteSummary(summaryParts, quoteSummaryPayload);
        }

        if (sections.TryGetValue("hot_list", out var hotListPayload))
        {
            TryAppendHotList(hotItems, hotListPayload);
        }

        // Example: a trade day and a market phase give two fragments joined as "A | B". A
        // quote_summary that is missing, malformed or lacks both fields gives the cached-sections
        // text instead. That text uses sections.Count, which counts every key, not only the two
        // read here.
        var summaryText = summaryParts.Count > 0
            ? string.Join(" | ", summaryParts)
            : HomeSnapshotContentCopyPresenter.FormatCachedSections(sections.Count);

        return new HomeSnapshotContentState(
            HomeSnapshotContentCopyPresenter.FormatSnapshotTitle(normalizedVersion),
            summaryText,
            hotItems);
    }

    private static void TryAppendQuoteSummary(List<string> summaryParts, string payload)
    {
        // Only an object root is accepted; an array, a scalar or invalid JSON leaves summaryParts
        // untouched.
        if (!TryParseJson(payload, out var root) || root.ValueKind != JsonValueKind.Object)
        {
            return;
        }

        var tradeDay = TryGetString(root, "tradeDay", "trade_day");
        var marketPhase = TryGetString(root, "marketPhase", "market_phase");

        if (!string.IsNullOrWhiteSpace(tradeDay))
        {
            summaryParts.Add(HomeSnapshotContentCopyPresenter.FormatTradeDay(tradeDay));
        }

        if (!string.IsNullOrWhiteSpace(marketPhase))
        {
            summaryParts.Add(HomeSnapshotContentCopyPresenter.FormatMarketPhase(marketPhase));
        }
    }

    private static void TryAppendHotList(List<HomeSnapshotHotItem> hotItems, string payload)
    {
        if (!TryParseJson(payload, out var root) || root.ValueKind != JsonValueKind.Array)
        {
            return;
        }

        // Codes are deduplicated case-insensitively after trimming, so "abc" after "ABC" is
        // skipped and the first spelling is kept.
        var dedupe = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in root.EnumerateArray())
        {
            if (item.ValueKind != JsonValueKind.Object)
            {
                continue;
            }

            var code = TryGetString(item, "code").Trim();
            var name = TryGetString(item, "name").Trim();
            if (string.IsNullOrWhiteSpace(code) || !dedupe.Add(code))
            {
                continue;
            }

            // A blank name shows the code alone; otherwise the code and name are joined by a
            // space.
            var displayText = string.IsNullOrWhiteSpace(name)
                ? code
                : $"{code} {name}".Trim();
            hotItems.Add(new HomeSnapshotHotItem(code, name, displayText));
            // Entries that are skipped do not count toward the limit of three.
            if (hotItems.Count == 3)
            {
                break;
            }
        }
    }

    private static bool TryParseJson(string payload, out JsonElement root)
    {
        try
        {
            using var document = JsonDocument.Parse(payload);
            // Clone detaches the element from the document, which is disposed when this scope
            // ends; without it the returned element would depend on a disposed document.
            root = document.RootElement.Clone();
            return true;
        }
        catch
        {
            // A default element has ValueKind Undefined, so the callers' kind checks reject it as
            // well.
            root = default;
            return false;
        }
    }

    private static string TryGetString(JsonElement element, params string[] names)
    {
        foreach (var name in names)
        {
            // The outer loop walks the requested names in order, so an earlier name wins
            // regardless of where properties sit in the JSON.
            foreach (var property in element.EnumerateObject())
            {
                if (!string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // A match whose value is neither a string nor a number returns empty at once,
                // without trying the remaining names.
                return property.Value.ValueKind switch
                {
                    JsonValueKind.String => property.Value.GetString() ?? string.Empty,
                    JsonValueKind.Number => property.Value.GetRawText(),
                    _ => string.Empty
                };
            }
        }

        return string.Empty;
    }
}
