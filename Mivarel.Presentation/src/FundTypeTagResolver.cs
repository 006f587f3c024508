using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// Tags are optional on quote feeds; when absent, split the type string on spaces.
/// </summary>
public static class FundTypeTagResolver
{
    public static IReadOnlyList<string> Resolve(IReadOnlyList<string>? tags, string fundType)
    {
        // Non-empty tags are returned as-is and override fundType entirely.
        if (tags is not null && tags.Count > 0)
        {
            return tags;
        }

        // "---" is the placeholder for no type and yields no tags.
        if (string.IsNullOrWhiteSpace(fundType) || fundType == "---")
        {
            return Array.Empty<string>();
        }

        return fundType.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }
}
