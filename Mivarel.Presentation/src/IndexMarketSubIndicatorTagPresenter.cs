/*
 * Turns a case-insensitive tag string into a sub-indicator kind; blank input gives false with kind
 * left as Volume, and Enum.TryParse also accepts numeric strings.
 */
using System;

namespace Mivarel.Presentation;

public static class IndexMarketSubIndicatorTagPresenter
{
    public static bool TryParse(string? tag, out IndexMarketSubIndicatorKind kind)
    {
        kind = IndexMarketSubIndicatorKind.Volume;
        if (string.IsNullOrWhiteSpace(tag))
        {
            return false;
        }

        return Enum.TryParse(tag, ignoreCase: true, out kind);
    }
}
