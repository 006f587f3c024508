/*
 * Splits a rank string on spaces into a type rank and an overall rank, with "---" filling any
 * missing part; null or blank input gives both parts as "---".
 */
using Mivarel.Application;

namespace Mivarel.Application;

public static class NavBoardRankTextParser
{
    public static NavBoardRankParts Parse(string rankText)
    {
        if (string.IsNullOrWhiteSpace(rankText))
        {
            return NavBoardRankParts.Empty;
        }

        var parts = rankText.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // Tokens after the second are dropped, and a single token becomes the type rank unless it
        // is itself "---".
        return parts.Length switch
        {
            >= 2 => new NavBoardRankParts(parts[0], parts[1]),
            1 when parts[0] == "---" => NavBoardRankParts.Empty,
            1 => new NavBoardRankParts(parts[0], "---"),
            _ => NavBoardRankParts.Empty
        };
    }
}

public readonly record struct NavBoardRankParts(string TypeRankText, string AllRankText)
{
    public static NavBoardRankParts Empty { get; } = new("---", "---");
}
