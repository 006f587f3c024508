/*
 * Reads the raw trade day from a snapshot's quote_summary section without formatting it.
 * TryExtract returns null when the section is absent, when the payload is invalid JSON or has a
 * non-object root, or when it has no tradeDay or trade_day property, matched case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Mivarel.Presentation;

/// <summary>
/// Tolerant tradeDay extraction from quote_summary JSON.
/// </summary>
public static class HomeSnapshotTradeDayParser
{
    public static string? TryExtract(IReadOnlyDictionary<string, string> sections)
    {
        // A null dictionary throws instead of returning null.
        ArgumentNullException.ThrowIfNull(sections);
        if (!sections.TryGetValue("quote_summary", out var quote))
        {
            return null;
        }

        try
        {
            using var doc = JsonDocument.Parse(quote);
            var root = doc.RootElement;
            if (root.ValueKind != JsonValueKind.Object)
            {
                return null;
            }

            foreach (var property in root.EnumerateObject())
            {
                if (string.Equals(property.Name, "tradeDay", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(property.Name, "trade_day", StringComparison.OrdinalIgnoreCase))
                {
                    // The first matching property in document order wins. A string comes back
                    // unquoted and any other kind as raw JSON text, so a JSON null becomes the
                    // text "null".
                    return property.Value.ValueKind == JsonValueKind.String
                        ? property.Value.GetString()
                        : property.Value.GetRawText();
                }
            }
        }
        catch
        {
            return null;
        }

        return null;
    }
}
