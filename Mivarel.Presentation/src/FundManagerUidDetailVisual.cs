/*
 * Immutable display records for a fund manager detail view. The detail record holds the headline,
 * subtitle and manager card, plus two titled lists: active funds and past tenures. Each row
 * carries preformatted text and a colour value.
 */
using System.Collections.Generic;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// Text fields default to three dashes and the brush to an opaque grey ARGB hex, so rows without
/// performance data still hold display values.
/// </summary>
public sealed record FundManagerUidActiveFundVisual(
    string FundCode,
    string FundName,
    string FundType,
    string ReturnText = "---",
    string ReturnBrushHex = "#FFA0A0A0",
    string PeerText = "---",
    string StarText = "---",
    IReadOnlyList<string>? FundTypeTags = null)
{
    /// <summary>
    /// Recomputed on every read from the optional tags and the fund type; nothing is cached.
    /// </summary>
    public IReadOnlyList<string> ResolvedFundTypeTags => FundTypeTagResolver.Resolve(FundTypeTags, FundType);
}

/// <summary>
/// Unlike the active-fund row, FundType is optional here, and its three-dash default is what
/// reaches the resolver.
/// </summary>
public sealed record FundManagerUidTenureVisual(
    string FundCode,
    string FundName,
    string TenureRangeText,
    string StatusText,
    string ReturnText = "---",
    string ReturnBrushHex = "#FFA0A0A0",
    string PeerText = "---",
    string StarText = "---",
    IReadOnlyList<string>? FundTypeTags = null,
    string FundType = "---")
{
    public IReadOnlyList<string> ResolvedFundTypeTags => FundTypeTagResolver.Resolve(FundTypeTags, FundType);
}

public sealed record FundManagerUidDetailVisual(
    string HeadlineText,
    string SubtitleText,
    FundDetailBottomInfoContent ManagerCardContent,
    IReadOnlyList<FundManagerUidActiveFundVisual> ActiveFunds,
    string ActiveFundsTitle,
    IReadOnlyList<FundManagerUidTenureVisual> Tenures,
    string TenuresTitle);
