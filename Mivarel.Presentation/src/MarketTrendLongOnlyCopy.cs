/*
 * Rewrites presenter text so that no listed phrase survives. Each forbidden substring becomes one
 * fixed word, then runs of spaces collapse and the ends are trimmed. SanitizeReadoutStrip applies
 * this to a strip's text fields and light values and returns a copy. ContainsForbidden makes the
 * same ordinal check without changing anything.
 */
namespace Mivarel.Presentation;

/// <summary>Post-process presenter output so paper UI never shows sell / hedge language.</summary>
public static class MarketTrendLongOnlyCopy
{
    /// <summary>
    /// Longer phrases come before the shorter substrings they contain, so a whole phrase is
    /// replaced in one piece and leaves no fragment behind.
    /// </summary>
    public static readonly string[] ForbiddenSubstrings =
    [
        "逢高做空",
        "减仓避险",
        "离场观望",
        "开空",
        "做空",
        "对冲",
        "融券",
        "防守",
    ];

    private const string Replacement = "观望";

    public static string Sanitize(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            // Blank input is returned as is, without trimming, and null becomes empty.
            return text ?? string.Empty;
        }

        var result = text;
        foreach (var bad in ForbiddenSubstrings)
        {
            if (result.Contains(bad, StringComparison.Ordinal))
            {
                result = result.Replace(bad, Replacement, StringComparison.Ordinal);
            }
        }

        // One Replace pass only halves a run of spaces, so it loops: four spaces become two, then
        // one.
        while (result.Contains("  ", StringComparison.Ordinal))
        {
            result = result.Replace("  ", " ", StringComparison.Ordinal);
        }

        return result.Trim();
    }

    public static ChartReadoutStrip SanitizeReadoutStrip(ChartReadoutStrip strip)
    {
        var lights = strip.Lights.Count == 0
            ? Array.Empty<ChartReadoutLight>()
            : strip.Lights
                .Select(l => new ChartReadoutLight(l.Title, Sanitize(l.Value), l.Tone))
                .ToArray();

        return strip with
        {
            StructureLabel = Sanitize(strip.StructureLabel),
            ActionAdvice = Sanitize(strip.ActionAdvice),
            ScenarioCaption = Sanitize(strip.ScenarioCaption),
            QuantVerdict = Sanitize(strip.QuantVerdict),
            ThemeNote = Sanitize(strip.ThemeNote),
            ThemeFrameNote = Sanitize(strip.ThemeFrameNote),
            StatsDateText = Sanitize(strip.StatsDateText),
            Lights = lights,
        };
    }

    public static bool ContainsForbidden(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        return ForbiddenSubstrings.Any(f => text.Contains(f, StringComparison.Ordinal));
    }
}
