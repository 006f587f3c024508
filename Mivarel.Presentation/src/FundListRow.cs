/*
 * Immutable display rows for a manager's active funds and past tenures, each exposing type tags
 * derived from explicit tags plus fund type.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

public sealed record FundDetailManagerActiveFundRow(
    string FundCode,
    string FundName,
    string FundType,
    string ReturnText = "---",
    string ReturnBrushHex = "#FFA0A0A0",
    string PeerText = "---",
    string StarText = "---",
    IReadOnlyList<string> FundTypeTags = null)
{
    /// <summary>
    /// Recomputed on every read from the optional explicit tags and FundType; nothing is cached.
    /// </summary>
    public IReadOnlyList<string> ResolvedFundTypeTags => FundTypeTagResolver.Resolve(FundTypeTags, FundType);
}

public sealed record FundDetailManagerTenureRow(
    string FundCode,
    string FundName,
    string TenureRangeText,
    string StatusText,
    string ReturnText = "---",
    string ReturnBrushHex = "#FFA0A0A0",
    string PeerText = "---",
    string StarText = "---",
    IReadOnlyList<string> FundTypeTags = null,
    string FundType = "---")
{
    /// <summary>
    /// FundType defaults to "---" here, unlike the active-fund row where it is required.
    /// </summary>
    public IReadOnlyList<string> ResolvedFundTypeTags => FundTypeTagResolver.Resolve(FundTypeTags, FundType);
}
